using UnityEngine;

// Gameplay-scene UI: resets the run (rocket and support damage from the item tables at the saved item levels), opens the win or lose popup, revives on resume.
public class GamePlayEventListener : MonoBehaviour
{
	public static GamePlayEventListener instance;
	public float indexHard = 1f;
	public GameObject[] supportPlane;
	public GameObject winPopup, losePopup;
	private bool isEnd;

	void Awake()
	{
		instance = this;
		Constants.won = false;
		Constants.lose = false;
		Constants.isX2Reward = false;
		Constants.isGamePaused = false;
		Constants.countBoss = 0;
		Constants.countMiniBoss = 0;
		Constants.boss3State = 0;
		Constants.boss4State = 0;
		Constants.currentScore.Value = 0;
		Constants.currentCoin.Value = 0;
		Constants.currentCrystal.Value = 0;
		Constants.dmgRocket.Value = LoadJsonUpgradeItem.instance.upgradeMissile.upgrade[Constants.GetLevelMissile() - 1].attack;
		Constants.dmgSupport.Value = LoadJsonUpgradeItem.instance.upgradeSupport.upgrade[Constants.GetLevelSupport() - 1].attack;
	}

	void Update()
	{
		Constants.isRestartFire = false;
		if (isEnd && Constants.lose && !losePopup.activeSelf)
		{
			// SaveMeDone.ClickResume closed the popup: play on with full energy, sub-bosses fire again.
			Constants.lose = false;
			Constants.isRestartFire = true;
			MyPlaneController.instance.energy = Constants.energyPlane.Value;
			MyPlaneController.instance.colliderPlayer.enabled = true;
			isEnd = false;
		}
		if (isEnd)
		{
			return;
		}
		if (Constants.won)
		{
			winPopup.SetActive(true);
			isEnd = true;
		}
		else if (Constants.lose)
		{
			// Paused until SaveMeDone.ClickResume.
			Constants.isGamePaused = true;
			losePopup.SetActive(true);
			isEnd = true;
		}
	}
}
