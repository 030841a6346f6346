/*
 * ShowLeaderBoard fills the rows from SocialController's user list. When the special flag is set,
 * it also starts a delayed climb that reorders that same list and fills the rows again.
 */
using System.Collections;
using System.Collections.Generic;
using com.miralio.sdkminigame;
using UnityEngine;
using UnityEngine.UI;

// Friends leaderboard rows; scores are packed (score, 2-digit level, 2-digit plane).
public class HandlePanelLeaderBoard : MonoBehaviour
{
	public static HandlePanelLeaderBoard instance;
	public GameObject[] rows;
	public Text[] txtName, txtScore;
	public Image[] imgAvatar;

	void Awake()
	{
		instance = this;
	}

	public void ShowLeaderBoard()
	{
		FillRows(SocialController.instance.listUser);
		if (ParaSocial.checkLeaderBoardSpecial)
		{
			StartCoroutine(ShowClimb());
		}
	}

	void FillRows(List<UserLeaderBoard> list)
	{
		for (int i = 0; i < rows.Length; i++)
		{
			// Rows past the end of the list are hidden, so three users show rows 0 to 2.
			rows[i].SetActive(i < list.Count);
			if (i >= list.Count)
			{
				continue;
			}
			txtName[i].text = list[i].userName;
			// Dividing drops the four low digits, which hold level and plane: 12340507 shows 1234.
			txtScore[i].text = (list[i].score / 10000).ToString();
			Sprite avatar = list[i].avatar;
			Texture2D avatarPlayer = DataSocial.instance.avatarPlayer;
			// Only the player's own row falls back to the stored avatar texture.
			if (avatar == null && i == ParaSocial.rankNow && avatarPlayer != null)
			{
				avatar = Sprite.Create(avatarPlayer, new Rect(0, 0, avatarPlayer.width, avatarPlayer.height), Vector2.zero);
			}
			if (avatar != null)
			{
				imgAvatar[i].sprite = avatar;
			}
		}
	}

	// Rank climb: a second later the player's row moves from rankNow up to rankTmp.
	IEnumerator ShowClimb()
	{
		yield return new WaitForSeconds(1f);
		List<UserLeaderBoard> list = SocialController.instance.listUser;
		UserLeaderBoard player = list[ParaSocial.rankNow];
		// Removal comes first, so rankTmp is an index in the shortened list. Moving from 5 to 2
		// shifts the users at 2 to 4 down by one.
		list.RemoveAt(ParaSocial.rankNow);
		list.Insert(ParaSocial.rankTmp, player);
		ParaSocial.rankNow = ParaSocial.rankTmp;
		ParaSocial.rankCurrPlayer = ParaSocial.rankTmp;
		ParaSocial.checkLeaderBoardSpecial = false;
		FillRows(list);
	}
}
