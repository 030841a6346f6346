/*
 * Keeps the screen from sleeping and, after a 0.1 second wait, loads the scene named by
 * nextSceneName.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.SceneManagement;

public class MiralioStudioSplashScript : MonoBehaviour
{
	public string nextSceneName = "SplashScreen";

	// Use this for initialization
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartCoroutine(PlaySplash());
	}

	IEnumerator PlaySplash()
	{
		yield return new WaitForSeconds(0.1f);
		

		SceneManager.LoadScene(nextSceneName);
	}
}
