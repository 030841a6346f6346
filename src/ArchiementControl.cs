/*
 * Fills an achievement popup and handles reward claims. Each time the popup is enabled, OnEnable
 * writes every row's name, reward and progress from the loaded achievement list and counters in
 * Constants. It then sets the row's buttons from a PlayerPrefs state under the key "claim" plus a
 * 1-based row number. ClickClaim moves a row to the claimed state, adds its crystal reward and
 * updates daily mission and notification counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArchiementControl : MonoBehaviour
{
	public static ArchiementControl instance;

	public GameObject[] complete;

	public Text[] txtContent;

	public Text[] txtProgress;

	public Text[] txtReward;

	public GameObject[] claim;

	private ArchievementList data;

	public Button btnClose;

	public Text txtCrystal;

	public GameObject fxGold;

	public GameObject fxCrystal;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		btnClose.onClick.AddListener(delegate
		{
			ClosePopup();
		});
	}

	private void OnEnable()
	{
		// ClickClaim reuses this cached list, so it only works after the popup has been enabled at
		// least once.
		data = LoadJsonAchievement.instance.archiement;
		// With an empty list, every row keeps whatever text it already had.
		if (data.archiement.Count == 0)
		{
			return;
		}
		for (int i = 0; i < data.archiement.Count; i++)
		{
			txtContent[i].text = data.archiement[i].name;
			txtReward[i].text = "Reward: " + data.archiement[i].reward.ToString();
			// With require 10, a progress of 4 shows "4/10", and a progress of 12 is capped to
			// "10/10".
			if (Constants.GetAchievementProcess(i) < data.archiement[i].require)
			{
				txtProgress[i].text = Constants.GetAchievementProcess(i) + "/" + data.archiement[i].require;
				continue;
			}
			txtProgress[i].text = data.archiement[i].require + "/" + data.archiement[i].require;
			// State 1 shows the claim button and state 2 shows the completed mark. The default 0
			// leaves the row's objects as they are.
			if (PlayerPrefs.GetInt("claim" + (i + 1), 0) == 1)
			{
				claim[i].SetActive(value: true);
			}
			else if (PlayerPrefs.GetInt("claim" + (i + 1), 0) == 2)
			{
				txtProgress[i].gameObject.SetActive(value: false);
				claim[i].SetActive(value: false);
				complete[i].SetActive(value: true);
			}
		}
	}

	private void ClosePopup()
	{
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// id is 1-based to match the PlayerPrefs key, so every array here is indexed with id - 1.
	/// </summary>
	public void ClickClaim(int id)
	{
		Constants.achievementRewardGetToday++;
		if (DailyMissionController.instance != null)
		{
			DailyMissionController.instance.UpdateMissionProgress();
			DailyMissionController.instance.UpdateNotification();
		}
		fxCrystal.SetActive(value: true);
		PlayerPrefs.SetInt("claim" + id, 2);
		complete[id - 1].SetActive(value: true);
		claim[id - 1].SetActive(value: false);
		txtProgress[id - 1].gameObject.SetActive(value: false);
		Constants.lastCrystal.Value += data.archiement[id - 1].reward;
		Constants.SaveCrystal();
		if (txtCrystal != null)
		{
			txtCrystal.text = Constants.lastCrystal.Value.ToString();
		}
		Constants.countNotifiAchievement--;
		MenuEventListener.instance.CheckNotifiAchievement();
	}
}
