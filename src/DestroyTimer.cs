using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
    void Start()
    {
        // Destroys the whole object, not just this component.
        Destroy(gameObject, 1.5f); //effects after 1.5s
    }
}
