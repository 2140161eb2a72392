/*
 * Flies its object to the station dock once CoDockStation is called, moving at most speed ×
 * deltaTime a frame until the positions compare equal. Scene 0's 100 units take 10 s at speed 10.
 */
using System.Collections;
using UnityEngine;

public class Shuttle : MonoBehaviour {

	public Transform stationdock;
	public float speed = 10f;

	public static Shuttle instance = null;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	public void CoDockStation ()
	{
		StartCoroutine (DockStation ());
	}

	IEnumerator DockStation ()
	{
		while (transform.position != stationdock.position) {
			transform.position = Vector3.MoveTowards (transform.position, stationdock.position, speed * Time.deltaTime);
			yield return null;
		}
	}
}
