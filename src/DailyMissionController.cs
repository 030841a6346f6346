/*
 * Builds or restores the day's missions once per run into Constants.todayMissions, then refreshes
 * their progress and a badge that counts the completed ones. Awake does this setup only while
 * Constants.isMissionLoaded is false. A stored hasTodayMission flag of 0 makes it roll fresh
 * random missions, sized by the player's level progress; any other value makes it read template
 * indices and done counts back from PlayerPrefs. Start must run after Awake, because the progress
 * and badge code reads the list that Awake filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionController : MonoBehaviour {
	//instance
	public static DailyMissionController instance;
	public GameObject notificationBG;
	public Text notiText;
	[HideInInspector]
	public int completedMissionNo;
	// Use this for initialization
	void Awake () {
	instance = this;
	if(!Constants.isMissionLoaded) {
		int hasTodayMission = PlayerPrefs.GetInt ("hasTodayMission", 0);

		int missionNo = GetMissionNumber ();
		// New missions are saved and flagged at once, so a later start reloads them instead of
		// rolling new ones.
		if (hasTodayMission == 0) {

				GenerateNewMissions (missionNo);
				PlayerPrefs.SetInt("hasTodayMission", 1);
				PlayerPrefController.Instance.SaveMissionData();

		} else {
				
				LoadMissionFromPlayerPrefs();
			
		}
		Constants.isMissionLoaded = true;
	}
	}
	void Start () {
		UpdateMissionProgress ();
		completedMissionNo = GetCompletedMissionToday ();
		ShowNotification (completedMissionNo);
	}
	public void UpdateMissionProgress() {
		for (int i = 0; i < Constants.todayMissions.Length; i++) {
			Constants.todayMissions [i].UpdateProgress ();
		}
	}
	public void UpdateNotification() {
		 ShowNotification (GetCompletedMissionToday ());
	}
	/// <summary>
	/// The badge shows only for a positive count; a count of zero hides it.
	/// </summary>
	public void ShowNotification(int completedMissionNum) {
		if (completedMissionNum > 0) {
			notificationBG.SetActive (true);
			notiText.text = completedMissionNum.ToString ();
		} else {
			notificationBG.SetActive (false);
		}
	}
	int GetCompletedMissionToday() {
		int count = 0;
		for (int i = 0; i < Constants.todayMissions.Length; i++) {
			if (Constants.todayMissions [i].isCompleted ()) {
				count++;
			}
		}
		return count;
	}
	int GetMissionNumber() {
		int missionNo = 0;
		// For example, 20 completed levels gives 3 missions, and anything above 53 gives 5.
		if (Constants.GetLevelCompleted () <= 8) {
			missionNo = 2;
		} else if (Constants.GetLevelCompleted () <= 38) {
			missionNo = 3;
		} else if (Constants.GetLevelCompleted () <= 53) {
			missionNo = 4;
		} else {
			missionNo = 5;
		}
		return missionNo;
	}
	public void GenerateNewMissions(int missionNum) {
		Constants.todayMissions = new DailyMissionInfo[missionNum];
		int missionCount = 0;
		System.Collections.Generic.List<int> templateIndexList = new System.Collections.Generic.List<int> ();
		// Draws random template indices until missionNum are accepted, rejecting a repeated index
		// or a repeated mission type, so the template list needs at least missionNum distinct
		// types for the loop to end.
		while (missionCount < missionNum) {
			int templateIndex = Random.Range (0, Constants.dailyMissionTempList.Length);
			if (!templateIndexList.Contains (templateIndex)
				&& !CheckMissionTypeDuplicate (Constants.dailyMissionTempList [templateIndex], templateIndexList)) {
				templateIndexList.Add (templateIndex);
				Constants.todayMissions [missionCount] = new DailyMissionInfo (Constants.dailyMissionTempList [templateIndex], templateIndex);
				missionCount++;
			}
		}
	}
	bool CheckMissionTypeDuplicate(DailyMissionTemplate mission, System.Collections.Generic.List<int> currentList) {
		bool isDuplicate = false;
		for (int i = 0; i < currentList.Count; i++) {
			if(mission.type == Constants.dailyMissionTempList[currentList[i]].type) {
				isDuplicate = true;
				break;
			}
		}
		return isDuplicate;
	}
	public void LoadMissionFromPlayerPrefs() {
		int dailyMissionNo = PlayerPrefs.GetInt ("dailymissionNo", 0);
		Constants.todayMissions = new DailyMissionInfo[dailyMissionNo];
		for (int i = 0; i < Constants.todayMissions.Length; i++) {
			Constants.todayMissions [i] = new DailyMissionInfo ();
			// Keys are built per slot; for example, slot 0 reads dailymissionList0TemplateIndex,
			// and a missing key reads as 0.
			int templateIndex = PlayerPrefs.GetInt ("dailymissionList" + i + "TemplateIndex");
			Constants.todayMissions [i].templateIndex = templateIndex; 
			Constants.todayMissions [i].missionTemplate = Constants.dailyMissionTempList [templateIndex];
			Constants.todayMissions [i].doneCount = PlayerPrefs.GetInt ("dailymissionList" + i + "DoneCount");
		}
	}
}
