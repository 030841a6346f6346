/*
 * Shows the ad banner while enabled, and on disable hides it only when no menu listener exists.
 */
using UnityEngine;

public class BannerShow : MonoBehaviour
{
	private void OnEnable()
	{
		AdmobController.instance.ShowBanner();
	}

	private void OnDisable()
	{
		if (MenuEventListener.instance == null)
		{
			AdmobController.instance.HideBanner();
		}
	}
}
