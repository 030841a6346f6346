/*
 * Shows the wallet labels and starts levels. PlayLevel ignores locked levels. Otherwise it either
 * opens the energy offer or spends and saves five energy, counts it toward today's use, stores the
 * level and goes to the Loading scene with GamePlay as its target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Level map: wallet labels; playing an open level costs energy and goes through the Loading scene.
public class SelectLevelControl : MonoBehaviour
{
	public static SelectLevelControl instance;
	public Text txtCoin, txtCrystal, txtEnergy;
	public Button btnBack;
	public const string GAME_SCENE = "GamePlay";
	const int ENERGY_PLAY = 5;

	void Awake()
	{
		instance = this;
		btnBack.onClick.AddListener(() => LoadScene("Lobby"));
		// The labels are filled once here; later wallet changes show only when UpdateText runs
		// again.
		UpdateText();
	}

	public void UpdateText()
	{
		txtCoin.text = Constants.lastCoin.Value.ToString();
		txtCrystal.text = Constants.lastCrystal.Value.ToString();
		txtEnergy.text = Constants.energyToPlay.Value.ToString();
	}

	// level is 1-based (button i of LevelManager.level). Short of energy, the shortfall offer opens.
	public void PlayLevel(int level)
	{
		// Level 1 checks lockLevel[0]; an active lock makes the press do nothing.
		if (LevelManager.instance.lockLevel[level - 1].activeSelf)
		{
			return;
		}
		if (Constants.energyToPlay.Value < ENERGY_PLAY)
		{
			// With 3 energy, energyEnough becomes 2.
			SocialController.instance.energyEnough = ENERGY_PLAY - Constants.energyToPlay.Value;
			Constants.TypeTabTop = RewardedAdsType.ENERGY_ENOUGH;
			SocialController.instance.SetInfoEnough(Constants.TypeTabTop);
			SocialController.instance.panelEnoughRecommend.SetActive(true);
			return;
		}
		Constants.AddEnergy(-ENERGY_PLAY);
		Constants.SaveEnergy();
		Constants.energyUsedToday += ENERGY_PLAY;
		Constants.currentLevel.Value = level;
		// Must be set before Loading loads, since LoadingScreen reads SCENE in its Start.
		LoadingScreen.SCENE = GAME_SCENE;
		LoadScene("Loading");
	}

	void LoadScene(string scene)
	{
		// Without a SceneFading instance, the scene switches at once, with no fade.
		if (SceneFading.Instance != null)
		{
			SceneFading.Instance.LoadLevel(scene);
		}
		else
		{
			SceneManager.LoadScene(scene);
		}
	}
}
