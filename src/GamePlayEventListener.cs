using UnityEngine;

/// <summary>
/// Gameplay-scene UI controller: resets the run's state and opens the win or lose popup. instance
/// is null outside the gameplay scene.
/// </summary>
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
	}

	void Update()
	{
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
			losePopup.SetActive(true);
			isEnd = true;
		}
	}
}
