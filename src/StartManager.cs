/*
 * Moves the game between phases by swapping cameras and showing or hiding UI groups. Start runs
 * the station shuttle intro, StartGame hands control to the player at the shuttle dock, and
 * AllRepairsCompleted or TryAgain end play. Each change stops coroutines on the scripts that drove
 * the previous phase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartManager : MonoBehaviour {
	
	public GameObject mainCamera;
	public GameObject stationshuttleCamera;
	/// <summary>
	/// These are the in-game HUD objects: Awake hides them, and only StartGame shows them.
	/// </summary>
	public GameObject[] textandbuttons;
	public GameObject startgame;
	public GameObject player;
	public Transform shuttleplayerdock;
	public GameObject instructionsButton;
	public GameObject instructionsWindow;
	public GameObject retryButton;
	public GameObject rateStartButton;
	
	public static StartManager instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		foreach (GameObject textandbutton in textandbuttons) {
			textandbutton.gameObject.SetActive (false);
		}

		retryButton.gameObject.SetActive (false);
	}

	void Start ()
	{
		mainCamera.gameObject.SetActive (false);
		stationshuttleCamera.gameObject.SetActive (true);
		rateStartButton.gameObject.SetActive (true);
		// Starts the shuttle docking sequence while the station camera is active.
		Shuttle.instance.CoDockStation ();
	}

	public void StartGame ()
	{
		// Halts any intro coroutines still running on the shuttle and player-start scripts before
		// control passes to the player.
		Shuttle.instance.StopAllCoroutines ();
		MovePlayerStart.instance.StopAllCoroutines ();
		instructionsButton.gameObject.SetActive (false);
		instructionsWindow.gameObject.SetActive (false);
		stationshuttleCamera.gameObject.SetActive (false);
		mainCamera.gameObject.SetActive (true);
		foreach (GameObject textandbutton in textandbuttons) {
			textandbutton.gameObject.SetActive (true);
		}
		startgame.gameObject.SetActive (false);
		rateStartButton.gameObject.SetActive (false);
		// Both position and rotation are copied, so the player starts in the dock's exact pose.
		player.transform.position = shuttleplayerdock.position;
		player.transform.rotation = shuttleplayerdock.rotation;
	}

	public void AllRepairsCompleted ()
	{
		foreach (GameObject textandbutton in textandbuttons) {
			textandbutton.gameObject.SetActive (false);
		}

		PlayerMove.instance.StopAllCoroutines ();
		GameManager.instance.StopAllCoroutines ();
		player.gameObject.SetActive (false);
		mainCamera.gameObject.SetActive (false);
		stationshuttleCamera.gameObject.SetActive (true);
		instructionsButton.gameObject.SetActive (false);
		instructionsWindow.gameObject.SetActive (false);
		ShuttleEarth.instance.CoShuttleEarth ();
	}

	public void TryAgain ()
	{
		PlayerMove.instance.StopAllCoroutines ();
		GameManager.instance.StopAllCoroutines ();
		foreach (GameObject textandbutton in textandbuttons) {
			textandbutton.gameObject.SetActive (false);
		}
		instructionsButton.gameObject.SetActive (false);
		instructionsWindow.gameObject.SetActive (false);
		// Only the retry button is shown, and the camera and player are left as they were.
		retryButton.gameObject.SetActive (true);
	}
}
