/*
 * Shows the tool objects and repair particles while a collider tagged Player is inside this
 * trigger, and hides them on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerRepairArea : MonoBehaviour {

	public GameObject repairtool;
	public GameObject tool;
	public GameObject repairparticles;

	void Awake ()
	{
		// These start hidden, so the tool appears only once the player reaches the area.
		repairtool.gameObject.SetActive (false);
		tool.gameObject.SetActive (false);
		repairparticles.gameObject.SetActive (false);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			
			repairtool.gameObject.SetActive (true);
			tool.gameObject.SetActive (true);
			repairparticles.gameObject.SetActive (true);
			Debug.Log ("Player tool activated");
			
		}
	}

	void OnTriggerStay (Collider other)
	{
		// Repeats the enter logic on each physics step while the player stays, so the log line
		// prints every step.
		if (other.gameObject.tag == "Player") {
			
			repairtool.gameObject.SetActive (true);
			tool.gameObject.SetActive (true);
			repairparticles.gameObject.SetActive (true);
			Debug.Log ("Player tool activated");
			
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") {

			repairtool.gameObject.SetActive (false);
			tool.gameObject.SetActive (false);
			repairparticles.gameObject.SetActive (false);
			Debug.Log ("Player tool deactivated");
			
		}
	}
}
