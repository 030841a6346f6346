/*
 * Fades a full-screen Image to black, loads the named scene, then fades back to clear once that
 * scene reports it has loaded. One persistent instance is kept in Instance. LoadLevel or
 * LoadLevelAsync set the target and enable the component, Update moves the alpha each frame, and
 * OnLevelWasLoaded starts the fade back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneFading : MonoBehaviour
{
	public Image blackScene;

	bool isFadeToBlack = false;
	bool isFadeToClear = false;

	[Range (1, 16)]
	public float fadingSpeed = 8f;
	string nextLevelName = string.Empty;

	bool isAsync = false;

	public static SceneFading Instance { set; get; }

	/// <summary>
	/// Only the first instance becomes Instance; later ones remove their object.
	/// </summary>
	void Awake ()
	{
		DontDestroyOnLoad (this);
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		// Stays disabled, so Update does nothing until a load call turns it on.
		enabled = false;
	}

	void Update ()
	{
		if (isFadeToBlack) {
			Color color_1 = blackScene.color;
			// Lerp moves alpha a fraction of the way to 1 each frame. At speed 8 and 0.016 s
			// frames, 0 becomes 0.128, then about 0.24. Alpha snaps to 1 at 0.96, because with t
			// below 1 it only approaches 1.
			color_1.a = Mathf.Lerp (color_1.a, 1, fadingSpeed * Time.deltaTime);

			if (color_1.a >= 0.96f) {
				color_1.a = 1;
				isFadeToBlack = false;
				if (!isAsync) {
					SceneManager.LoadScene (nextLevelName);
				} else {
					SceneManager.LoadSceneAsync (nextLevelName);
				}
				isAsync = false;
			}
			blackScene.color = color_1;
		}

		if (isFadeToClear) {
			Color color_2 = blackScene.color;
			color_2.a = Mathf.Lerp (color_2.a, 0, fadingSpeed * Time.deltaTime);

			if (color_2.a <= 0.04f) {
				color_2.a = 0;
				isFadeToClear = false;
				blackScene.gameObject.SetActive (false);
				nextLevelName = string.Empty;
				enabled = false;
			}
			blackScene.color = color_2;
		}
	}
	void OnLevelWasLoaded (int level)
	{
		if (Application.loadedLevelName.Equals (nextLevelName)) {
			isFadeToClear = true;
		}
	}

	public void LoadLevel (string levelName)
	{
		isFadeToBlack = true;
		nextLevelName = levelName;
		blackScene.gameObject.SetActive (true);
		enabled = true;
	}

	public void LoadLevelAsync (string levelName)
	{
		isAsync = true;
		isFadeToBlack = true;
		nextLevelName = levelName;
		blackScene.gameObject.SetActive (true);
		enabled = true;
	}

}
