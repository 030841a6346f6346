using UnityEngine;

// Win popup: records the level and its best score, pays the run's coins and crystals.
public class WinControl : MonoBehaviour
{
	public static WinControl instance;
	public GameObject Add2Crystal;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		int level = (int)Constants.currentLevel;
		if (level > Constants.GetLevelCompleted())
		{
			Constants.SetLevelCompleted(level);
		}
		// The total high score is the sum of the levels' best scores.
		int gain = Constants.currentScore - Constants.GetHighScore(level - 1);
		if (gain > 0)
		{
			Constants.SetHighScore(level - 1, Constants.currentScore);
			Constants.SetTotalHighScore(Constants.GetTotalHighScore() + gain);
		}
		Constants.levelCompleteToday++;
		Constants.AddCoin((int)Constants.currentCoin);
		Constants.SaveCoin();
		Constants.AddCrystal((int)Constants.currentCrystal);
		Constants.SaveCrystal();
		Add2Crystal.SetActive(!Constants.isX2Reward);
		SocialController.instance.SetScore(Constants.currentScore, Constants.currentPlane, level);
	}
}
