using UnityEngine;

// On the top-bar offer popup: the video button shows only while a rewarded video is loaded.
public class RecommendControl : MonoBehaviour
{
	public static RecommendControl instance;
	public GameObject btnVideo;

	void Awake()
	{
		instance = this;
	}

	public void CheckShowVideo()
	{
		GoogleMobileAdsDemoScript ads = Singleton<GoogleMobileAdsDemoScript>.Instance;
		ShowVideoButton(ads.rewardedAds != null && ads.rewardedAds.IsLoaded());
	}

	public void ShowVideoButton(bool isShow)
	{
		btnVideo.SetActive(isShow);
	}
}
