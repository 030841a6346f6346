/*
 * Maps Unity's runtime platform and current screen orientation onto small byte enums, collapsing
 * related values. Windows Phone and all three Metro players count as WINDOWS_PHONE, both portrait
 * orientations become PORTRAIT, and both landscape orientations become LANDSCAPE.
 */
namespace com.miralio.sdkminigame
{
	using UnityEngine;	

	public class UtilSDK : MonoBehaviour
	{
		/// <summary>
		/// OTHER is 0, so it is also the enum's default value.
		/// </summary>
		public enum OS_TYPE : byte
		{
			OTHER = 0,
			ANDROID = 1,
			IOS = 2,
			WINDOWS_PHONE = 3
		}

		public enum ORIENTATION : byte
		{
			OTHER = 0,
			PORTRAIT = 1,
			LANDSCAPE = 2
		}

		public static OS_TYPE CheckOS()
		{
			OS_TYPE os = OS_TYPE.OTHER;
			switch(Application.platform)
			{
			case RuntimePlatform.Android:
				os = OS_TYPE.ANDROID;
				break;
			case RuntimePlatform.IPhonePlayer:
				os = OS_TYPE.IOS;
				break;
			case RuntimePlatform.WP8Player:
				os = OS_TYPE.WINDOWS_PHONE;
				break;
			case RuntimePlatform.MetroPlayerX86:
				os = OS_TYPE.WINDOWS_PHONE;
				break;
			case RuntimePlatform.MetroPlayerX64:
				os = OS_TYPE.WINDOWS_PHONE;
				break;
			case RuntimePlatform.MetroPlayerARM:
				os = OS_TYPE.WINDOWS_PHONE;
				break;
			// The editor, desktop players and any other platform fall to OTHER.
			default:
				os = OS_TYPE.OTHER;
				break;
			}

			return os;
		}

		public static ORIENTATION CheckOrientation()
		{
			ORIENTATION orien = ORIENTATION.OTHER;
			switch(Screen.orientation)
			{
			case ScreenOrientation.Portrait:
				orien = ORIENTATION.PORTRAIT;
				break;
			case ScreenOrientation.PortraitUpsideDown:
				orien = ORIENTATION.PORTRAIT;
				break;
			case ScreenOrientation.LandscapeLeft:
				orien = ORIENTATION.LANDSCAPE;
				break;
			case ScreenOrientation.LandscapeRight:
				orien = ORIENTATION.LANDSCAPE;
				break;
			// Any other orientation value, such as AutoRotation, gives OTHER.
			default:
				orien = ORIENTATION.OTHER;
				break;
			}

			return orien;
		}
	}
}
