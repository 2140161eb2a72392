/*
 * Flies its object toward Earth once CoShuttleEarth is called, moving at most speed × deltaTime a
 * frame until the positions compare equal, which Vector3 == takes as within 1e-5.
 */
using System.Collections;
using UnityEngine;

public class ShuttleEarth : MonoBehaviour {

	public Transform earth;
	public float speed = 20f;

	public static ShuttleEarth instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	public void CoShuttleEarth ()
	{
		StartCoroutine (FlyToEarth ());
	}

	IEnumerator FlyToEarth ()
	{
		while (transform.position != earth.position) {
			transform.position = Vector3.MoveTowards (transform.position, earth.position, speed * Time.deltaTime);
			yield return null;
		}
	}
}
