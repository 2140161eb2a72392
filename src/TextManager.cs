/*
 * Shows one of three timed status messages and hides all three five seconds after the most recent
 * one was shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

	public GameObject textRepairSuccessful;
	public GameObject textAllRepairsCompleted;
	public GameObject textPlayerCollision;

	public static TextManager instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		textRepairSuccessful.gameObject.SetActive (false);
		textAllRepairsCompleted.gameObject.SetActive (false);
		textPlayerCollision.gameObject.SetActive (false);
	}

	public void RepairSuccessfulOn ()
	{
		textRepairSuccessful.gameObject.SetActive (true);
		// Cancelling every pending Invoke restarts the timer, so messages stay up five seconds
		// past the latest call; for example, a repair at 0 s and a collision at 3 s are both
		// hidden at 8 s.
		CancelInvoke ();
		Invoke ("TurnTextOff", 5.0f);
	}

	public void AllRepairsCompletedOn ()
	{
		textAllRepairsCompleted.gameObject.SetActive (true);
		CancelInvoke ();
		Invoke ("TurnTextOff", 5.0f);
	}

	public void PlayerCollisionOn ()
	{
		textPlayerCollision.gameObject.SetActive (true);		
		CancelInvoke ();
		Invoke ("TurnTextOff", 5.0f);
	}

	void TurnTextOff ()
	{
		textRepairSuccessful.gameObject.SetActive (false);
		textAllRepairsCompleted.gameObject.SetActive (false);
		textPlayerCollision.gameObject.SetActive (false);
	}
}
