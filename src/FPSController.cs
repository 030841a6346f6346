/*
 * Shows a smoothed frame time and frame rate as a label in the top-left corner.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
	private float deltaTime;

	private void Update()
	{
		// Moves the average 10% toward the latest frame time. An average of 0.020 and a 0.030
		// frame give 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		GUIStyle style = new GUIStyle();
		Rect position = new Rect(0f, 0f, width, height * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// The font is 4% of the screen height, so a 1080-pixel screen gives 43.
		style.fontSize = height * 4 / 100;
		style.normal.textColor = new Color(255f, 239f, 0f, 255f);
		float msec = deltaTime * 1000f;
		float fps = 1f / deltaTime;
		string text = $"{msec:0.0} ms ({fps:0.} fps)";
		GUI.Label(position, text, style);
	}
}
