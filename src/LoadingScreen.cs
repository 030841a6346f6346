using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Loading scene: loads the scene named in SCENE.
public class LoadingScreen : MonoBehaviour
{
	public static string SCENE = "Lobby";

	void Start()
	{
		StartCoroutine(Loading());
	}

	IEnumerator Loading()
	{
		yield return SceneManager.LoadSceneAsync(SCENE);
	}
}
