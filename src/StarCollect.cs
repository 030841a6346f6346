/*
 * When enabled, briefly sets the referenced camera's orthographic size to 3.9 and restores it to 4
 * after a quarter second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarCollect : MonoBehaviour {

	public GameObject cameraObject;
	private Camera cameraX;

	void Awake()
	{
		cameraX = cameraObject.GetComponent<Camera> ();
	}

	void OnEnable()
	{
		StartCoroutine (Wait ());
	}

	IEnumerator Wait()
	{
		cameraX.orthographicSize = 3.9f;
		yield return new WaitForSeconds (0.25f);
		cameraX.orthographicSize = 4;
	}
}
