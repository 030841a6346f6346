/*
 * Shows the gold and crystal amounts of the reward tier that matches today's mission count, using
 * the same thresholds as the panel: up to 2 missions picks entry 0 and up to 5 picks entry 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionReward : MonoBehaviour {
	public Text goldText;
	public Text crystalText;
	DailyMissionRewardTempalte template;
	// Use this for initialization
	void Start () {
		if (Constants.todayMissions.Length <= 2) {
			template = Constants.dailyMissionRewardTempList [0];
		} else if (Constants.todayMissions.Length <= 3) {
			template = Constants.dailyMissionRewardTempList [1];
		} else if (Constants.todayMissions.Length <= 4) {
			template = Constants.dailyMissionRewardTempList [2];
		} else if (Constants.todayMissions.Length <= 5) {
			template = Constants.dailyMissionRewardTempList [3];
		}
		goldText.text = template.gold.ToString();
		crystalText.text = template.crystal.ToString ();
	}
}
