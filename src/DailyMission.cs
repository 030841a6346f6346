/*
 * Drives the daily-mission panel: it fills row widgets from the shared list of today's missions in
 * Constants, shows the claim button once every mission is done and the reward is not yet taken,
 * and pays out the reward tier chosen from the mission count. ClaimReward pays the reward and
 * ClosePanelAfterReceived then marks it as taken, which keeps the button hidden on later
 * refreshes.
 */
using UnityEngine;

public class DailyMission : MonoBehaviour {
	//instance
	public static DailyMission instance;
	public DailyMissionItem[] missionItemList;
	public GameObject missionReward;
	public GameObject claimButton;
	DailyMissionRewardTempalte template;
	int hasTodayMission;
	private void Awake() {
		instance = this;
	}
	void OnEnable () {
		if (!MenuEventListener.instance.isClick) {
			ShowMissionToPanel ();
		}
	}
	void Start() {
		// The tier follows the mission count: 2 or fewer uses entry 0, 3 uses entry 1, 4 uses
		// entry 2 and 5 uses entry 3.
		if (Constants.todayMissions.Length <= 2) {
			template = Constants.dailyMissionRewardTempList [0];
		} else if (Constants.todayMissions.Length <= 3) {
			template = Constants.dailyMissionRewardTempList [1];
		} else if (Constants.todayMissions.Length <= 4) {
			template = Constants.dailyMissionRewardTempList [2];
		} else if (Constants.todayMissions.Length <= 5) {
			template = Constants.dailyMissionRewardTempList [3];
		}
	}
	public void ShowMissionToPanel() {
		bool isCompleted = true;
		for (int i = 0; i < Constants.todayMissions.Length; i++) {
			missionItemList [i].SetInfo (Constants.todayMissions [i]);
			if (!Constants.todayMissions [i].isCompleted ()) {
				isCompleted = false;
			}
		}
		// Rows beyond today's mission count are hidden; for example, 3 missions on 5 rows hides
		// rows 3 and 4.
		if (Constants.todayMissions.Length < missionItemList.Length) {
			for (int i = Constants.todayMissions.Length; i < missionItemList.Length; i++) {
				missionItemList [i].gameObject.SetActive (false);
			}
		}
		claimButton.SetActive (isCompleted && Constants.getTodayMissionReward == 0);
	}
	public void ClaimReward() {
		Constants.AddCoin (template.gold);
		Constants.AddCrystal(template.crystal);
		Constants.SaveCoin ();
		Constants.SaveCrystal ();
		MenuEventListener.instance.UpdateText ();
		missionReward.SetActive (true);
	}
	public void ClosePanelAfterReceived() {
		this.gameObject.SetActive (false);
		MenuEventListener.instance.quest.gameObject.SetActive (false);
		Constants.getTodayMissionReward = 1;
	}
	private void OnApplicationQuit()
	{
		PlayerPrefController.Instance.SaveMissionToPlayerPrefs ();
	}
	void OnApplicationPause( bool pauseStatus )
	{
		PlayerPrefController.Instance.SaveMissionToPlayerPrefs ();
	}
}
