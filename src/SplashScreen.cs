/*
 * Shows a loading canvas, camera and Spine animation while the "Lobby" scene loads asynchronously.
 * Start kicks off the load, and Update polls its progress each frame. When loading finishes,
 * Update sets the animator's completion flag once, and one second later Wait hides the canvas and
 * camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

public class SplashScreen : MonoBehaviour {

	private AsyncOperation async;
	public GameObject spineLoading;
	private Animator anim;
	public GameObject cameraA;
	public GameObject canvasLoad;
	public Text progress;

	private bool isActiveAnim;
	private int random;
	string SCENE = "Lobby";

	WaitForSeconds waitStart;

	void Start () {
		waitStart = new WaitForSeconds (1f);
		isActiveAnim = false;
		progress.text = "LOADING";
		anim = spineLoading.GetComponent<Animator> ();
		canvasLoad.SetActive (true);
		cameraA.SetActive (true);
		spineLoading.SetActive (true);
		// StartCoroutine runs Loading up to its first yield at once, so async is assigned before
		// the first Update reads it.
		StartCoroutine (Loading ());
	}

	IEnumerator Loading()
	{
		async = SceneManager.LoadSceneAsync (SCENE);
		yield return async;
	}

	void Update () {
		if (async.progress >= 1) {
			// isActiveAnim makes the animator trigger and Wait start only once.
			if (!isActiveAnim) {
				anim.SetBool ("isLoadCompleted", true);
				StartCoroutine (Wait ());
				isActiveAnim = true;
			}
			return;
		}
	}

	IEnumerator Wait()
	{
		yield return waitStart;
		canvasLoad.SetActive (false);
		cameraA.SetActive (false);
	}
}
