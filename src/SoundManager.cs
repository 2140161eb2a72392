/*
 * Plays the start, movement and repair clips for other scripts through the static instance. It
 * also toggles a global pause of all audio, with the mute button's text colour showing that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	public AudioSource start;
	public AudioSource move;
	public AudioSource repair;
	public Text mutebuttonText;

	public static SoundManager instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		
		AudioListener.volume = 0.5f;
	}
	
	public void StartGame ()
	{
		start.Play ();
	}

	public void MovePlay ()
	{
		move.Play ();
	}

	public void MoveStop ()
	{
		move.Stop ();
	}

	public void Repair ()
	{
		repair.Play ();
	}

	public void MuteSound ()
	{
		// Red text means audio is paused, and white means it is playing.
		if (AudioListener.pause == true) {

			AudioListener.pause = false;
			mutebuttonText.color = Color.white;
			
		}
		else if (AudioListener.pause == false) {
			
			AudioListener.pause = true;
			mutebuttonText.color = Color.red;
		}
	}

}
