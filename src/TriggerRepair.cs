/*
 * Completes one repair when a collider tagged Tool enters this trigger: it adds one to the score,
 * hides the tool, repair objects and area, and plays the repair sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerRepair : MonoBehaviour {

	public GameObject repairTool;
	public GameObject tool;
	public GameObject triggerRepairArea;
	public GameObject repair;
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Tool") {
			
			GameManager.instance.RepairScore (1);
			repairTool.gameObject.SetActive (false);
			tool.gameObject.SetActive (false);
			triggerRepairArea.gameObject.SetActive (false);
			repair.gameObject.SetActive (false);
			SoundManager.instance.Repair ();
			Debug.Log ("Player triggered repair collider, destroyed repair tool area, turned off tool");
			
		}
	}
}
