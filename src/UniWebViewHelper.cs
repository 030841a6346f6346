/*
 * Reports the screen size from Unity's Screen with a fixed scale of 1, and builds file URLs under
 * the Android packaged asset root.
 */
using UnityEngine;
using com.miralio.sdkminigame;

public class UniWebViewHelper
{
	public static int screenHeight {
		get {
			return Screen.height;
		}
	}

	public static int screenWidth {
		get {
			return Screen.width;
		}
	}

	public static int screenScale {
		get {
			return 1;
		}
	}

	// Get the absolute path in Android.
	public static string streamingAssetURLForPath(string path)
	{
		return "file:///android_asset/" + path;
	}
}
