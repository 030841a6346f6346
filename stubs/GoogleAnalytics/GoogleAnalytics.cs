// Stand-in for the Google Analytics plugin: LogScreen logs the screen name.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public void LogScreen(string title) { Debug.Log("GoogleAnalytics LogScreen: " + title); }
}
