/*
 * Reacts to collisions with objects tagged Spacestation or Shuttle. Entering contact shows a
 * message through TextManager and takes 10 health through GameManager, while stay and exit only
 * log.
 */
using UnityEngine;

public class PlayerCollide : MonoBehaviour
{
    //Player collisions
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Spacestation" || other.gameObject.tag == "Shuttle")
        {
            Debug.Log("Collision enter");
            TextManager.instance.PlayerCollisionOn(); //calling PlayerCollision method from TextManager
            // Damage is applied once when contact begins, because OnCollisionStay only logs while
            // contact lasts.
            GameManager.instance.PlayerHealth(10); //10 health damage
        }
    }
    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "Spacestation" || other.gameObject.tag == "Shuttle")
        {
            Debug.Log("Collision stay");
        }
    }
    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Spacestation" || other.gameObject.tag == "Shuttle")
        {
            Debug.Log("Collision exit");
        }
    }
}
