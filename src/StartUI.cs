/*
 * Handles the button actions for rating, quitting, toggling an instructions window, toggling a
 * global pause and restarting, with a static instance for other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartUI : MonoBehaviour {

	public GameObject instructionsWindow;
	/// <summary>
	/// Tracks whether the instructions window is open; it starts false, which matches Awake hiding
	/// the window.
	/// </summary>
	private bool instructionsbutton;
	public Text instructionsbuttonText;
	
	public GameObject pauseImage;
	public Text pausebuttonText;

	public static StartUI instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		instructionsWindow.gameObject.SetActive (false);
		pauseImage.gameObject.SetActive (false);
	}

	public void rate ()
	{
		Application.OpenURL("market://details?id=com.example.spaceshuttlemmusimulator");
	}

	public void Quit ()
	{
		Application.Quit ();
	}

	public void Instructions ()
	{
		if (instructionsbutton == false) {
			
			instructionsbutton = true;
			instructionsWindow.gameObject.SetActive (true);
			instructionsbuttonText.color = Color.red;
			
		}
		else {
			
			instructionsbutton = false;
			instructionsWindow.gameObject.SetActive (false);
			instructionsbuttonText.color = Color.white;
			
		}
	}

	public void Play ()
	{
		// Clears all saved preferences and restores normal time before loading scene index 0,
		// since a time scale of zero would otherwise carry over into the loaded scene.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (0);
	}

	public void Pause ()
	{
		// Only exact values of 1 and 0 toggle; any other time scale leaves both branches untaken.
		if (Time.timeScale == 1.0f) {
			
			Time.timeScale = 0.0f;
			pausebuttonText.color = Color.red;
			pauseImage.gameObject.SetActive (true);
			
		}
		else if (Time.timeScale == 0.0f) {
			
			Time.timeScale = 1.0f;
			pausebuttonText.color = Color.white;
			pauseImage.gameObject.SetActive (false);
			
		}
	}

}
