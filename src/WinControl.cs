using UnityEngine;

/// <summary>
/// Win popup: on opening, records the level as completed and pays the run's coins and crystals.
/// </summary>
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
		Constants.levelCompleteToday++;
		Constants.AddCoin((int)Constants.currentCoin);
		Constants.SaveCoin();
		Constants.AddCrystal((int)Constants.currentCrystal);
		Constants.SaveCrystal();
		Add2Crystal.SetActive(!Constants.isX2Reward);
	}
}
