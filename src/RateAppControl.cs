using UnityEngine;
using UnityEngine.UI;

// Rate-us popup: offered on entering the menu until the player rates, once some levels are done.
public class RateAppControl : MonoBehaviour
{
	public static RateAppControl instance;
	public GameObject popup;
	public Button btnRate, btnLater;
	const int LEVEL_TO_ASK = 5;

	void Awake()
	{
		instance = this;
		btnRate.onClick.AddListener(RateClick);
		btnLater.onClick.AddListener(() => popup.SetActive(false));
		popup.SetActive(PlayerPrefs.GetInt("RateApp", 0) == 0 && Constants.GetLevelCompleted() >= LEVEL_TO_ASK);
	}

	void RateClick()
	{
		PlayerPrefs.SetInt("RateApp", 1);
		popup.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
}
