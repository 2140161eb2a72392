/*
 * Every frame, snaps this object to shuttledock's position and rotation so it follows it.
 */
using UnityEngine;

public class MoveToUpdate : MonoBehaviour
{
    public Transform shuttledock;
    
    void Update()
    {
        transform.position = shuttledock.position;
        transform.rotation = shuttledock.rotation;
    }
}
