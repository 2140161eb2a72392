/*
 * Pins its object to a dock transform. Start runs an endless coroutine that copies the dock's
 * position and rotation each frame, and Awake keeps one instance in the static field.
 */
using System.Collections;
using UnityEngine;

public class MovePlayerStart : MonoBehaviour {

	public Transform shuttleplayerdock;

	public static MovePlayerStart instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	void Start ()
	{
		StartCoroutine (HoldInShuttle ());
	}

	IEnumerator HoldInShuttle ()
	{
		while (true) {
			transform.position = shuttleplayerdock.position;
			transform.rotation = shuttleplayerdock.rotation;
			yield return null;
		}
	}
}
