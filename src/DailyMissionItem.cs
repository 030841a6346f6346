/*
 * Fills one mission row with its description and either a completion mark or a done/target counter
 * such as 2/5, then re-activates the row in case it was hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionItem : MonoBehaviour {
	public Image icon;
	public Text name;
	public Text progress;
	public Image Complete;
	public void SetInfo(DailyMissionInfo newInfo) {
		name.text = newInfo.missionTemplate.description;
		if (newInfo.isCompleted ()) {
			Complete.gameObject.SetActive (true);
			progress.gameObject.SetActive (false);
		} else {
			progress.text = newInfo.doneCount + "/" + newInfo.missionTemplate.number;
			progress.gameObject.SetActive (true);
			Complete.gameObject.SetActive (false);
		}
		this.gameObject.SetActive (true);
	}
}
