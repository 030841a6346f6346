using UnityEngine;

// Persistent social data: the player's avatar, the last packed social score and the remove-ads flag.
public class DataSocial : MonoBehaviour
{
	public static DataSocial instance;
	public Texture2D avatarPlayer;

	void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetScoreSocial(int score)
	{
		PlayerPrefs.SetInt("ScoreSocial", score);
	}

	public void SetIsRemoveAds(int value)
	{
		PlayerPrefs.SetInt("IsRemoveAds", value);
		PlayerPrefs.Save();
	}

	public int GetIsRemoveAds()
	{
		return PlayerPrefs.GetInt("IsRemoveAds", 0);
	}
}
