/*
 * Each direction button starts a Move coroutine that plays the move sound, burns one fuel point
 * through GameManager and slides the object one unit that way at speed units a second, then stops
 * the sound.
 */
using System.Collections;
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	public float speed = 1f;

	public static PlayerMove instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	public void Forward ()
	{
		StartCoroutine (Move (Vector3.forward));
	}

	public void Back ()
	{
		StartCoroutine (Move (Vector3.back));
	}

	public void Up ()
	{
		StartCoroutine (Move (Vector3.up));
	}

	public void Down ()
	{
		StartCoroutine (Move (Vector3.down));
	}

	public void Left ()
	{
		StartCoroutine (Move (Vector3.left));
	}

	public void Right ()
	{
		StartCoroutine (Move (Vector3.right));
	}

	IEnumerator Move (Vector3 direction)
	{
		SoundManager.instance.MovePlay ();
		GameManager.instance.Fuel (1);
		Vector3 moved = new Vector3 ();
		while (moved != direction) {
			Vector3 step = Vector3.MoveTowards (moved, direction, speed * Time.deltaTime);
			// Only this frame's increment is added, so overlapping moves add up. At speed 1 each
			// 0.02 s frame adds 0.02.
			transform.position = transform.position + step - moved;
			moved = step;
			yield return null;
		}
		SoundManager.instance.MoveStop ();
	}
}
