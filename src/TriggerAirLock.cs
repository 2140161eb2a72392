/*
 * Shows the dock button only while a collider tagged Player is inside this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerAirLock : MonoBehaviour {

	public GameObject playerdockButton;

	void Awake ()
	{
		playerdockButton.gameObject.SetActive (false);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			
			playerdockButton.gameObject.SetActive (true);
			
		}
	}

	void OnTriggerStay (Collider other)
	{
		// Re-activating on every stay callback brings the button back if something hides it while
		// the player remains inside.
		if (other.gameObject.tag == "Player") {
			
			playerdockButton.gameObject.SetActive (true);
			
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			
			playerdockButton.gameObject.SetActive (false);
			
		}
	}
}
