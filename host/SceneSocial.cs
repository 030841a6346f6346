/*
 * Builds the social UI: the SocialController object and, as its children, each share, leaderboard,
 * invite, energy-offer, reward and loading panel. Panel makes one child per panel, passes it to
 * Set under the panel's field name and adds its buttons. Social then puts components on those
 * children and fills in the references of the controller and of those components. Leaderboard rows
 * and invite items come in runs of ten, and the last three panels get no buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

// SocialController (comes with the first Lobby, then persists; later copies destroy themselves) with its share/leaderboard/invite/offer panels and their buttons.
public static partial class Scenes
{
	/// <summary>
	/// Buttons are made on the new panel in the order given; the panel is returned so the caller
	/// can put components on it.
	/// </summary>
	static GameObject Panel(object owner, GameObject parent, string field, params (string name, UnityAction click)[] buttons)
	{
		GameObject p = Go(field, parent, false);
		Set(owner, field, p);
		foreach (var b in buttons) Btn(b.name, p, b.click);
		return p;
	}

	static void Social()
	{
		SocialController s = Add<SocialController>("SocialController");
		GameObject r = s.gameObject;
		Add<PanelChoseShare>(Panel(s, r, "panelChoseShareFeed", ("btShare", s.btShare), ("btnTwitterShare", () => s.TwitterLogin(1)),
			("btnCapture", () => { if (MenuEventListener.instance != null) MenuEventListener.instance.CaptureScreen(); s.ScreenShot(); }),
			("ClosePanelChoseShare", s.ClosePanelChoseShare)));
		GameObject shot = Panel(s, r, "panelShareShootScreen", ("shareScreenShootFB", s.shareScreenShootFB),
			("TweetWithImageByAPI", s.TweetWithImageByAPI), ("ClosePanelShareShootScreen", s.ClosePanelShareShootScreen));
		Add<PanelShareImage>(shot);
		// The chained assignment gives ResetText and the controller the same InputField.
		Add<ResetText>(shot).inputText = s.textInputShareImg = Add<InputField>("textInputShareImg", shot);
		GameObject tweet = Panel(s, r, "panelShareTwitter", ("TweetByAPI", s.TweetByAPI), ("ClosePanelTwitterShareFedd", s.ClosePanelTwitterShareFedd));
		Add<ResetText>(tweet).inputText = s.textInputShareTwitter = Add<InputField>("textInputShareTwitter", tweet);
		HandlePanelLeaderBoard lb = Add<HandlePanelLeaderBoard>(Panel(s, r, "panelLeaderBoard", ("GetleaderBoardSpecial", s.GetleaderBoardSpecial),
			("ClosePanelLeadboard", s.ClosePanelLeadboard)));
		lb.rows = Many("rank", 10, lb.gameObject, false);
		// Select keeps row order, so txtName[i], txtScore[i] and imgAvatar[i] all come from
		// rows[i].
		lb.txtName = lb.rows.Select(g => Add<Text>("txtName", g)).ToArray();
		lb.txtScore = lb.rows.Select(g => Add<Text>("txtScore", g)).ToArray();
		lb.imgAvatar = lb.rows.Select(g => Add<Image>("imgAvatar", g)).ToArray();
		GameObject invite = Panel(s, r, "panelInviteFriendsRandom", ("InviteRandom", s.InviteRandom), ("AddAllInviteRandom", s.AddAllInviteRandom),
			("InviteRandomClose", s.InviteRandomClose));
		s.ScoreScrollListInviteRandom = Go("ScoreScrollListInviteRandom", invite);
		// Items are named friend1 to friend10 and are made on the scroll list object rather than
		// on the panel.
		s._listObjItemInvite = Enumerable.Range(1, 10).Select(i => Add<ItemInviteRandom>("friend" + i, s.ScoreScrollListInviteRandom, false).gameObject).ToArray();
		GameObject enough = Panel(s, r, "panelEnoughRecommend", ("ClosePanelGetFullEnergy", s.ClosePanelGetFullEnergy));
		s.btnVideo = Btn("btnVideo", enough, s.ClickBuyVideo).gameObject;
		s.btnInApp = Btn("btnInApp", enough, s.ClickBuyInApp).gameObject;
		PopupRewardEnough reward = Add<PopupRewardEnough>(Panel(s, r, "popupReward"));
		Btn("btnOkReward", reward.gameObject, reward.ClickOk);
		Add<LoadingSocial>(Panel(s, r, "panelLoading"));
		foreach (string p in new[] { "panelQRcode", "panelShareScore", "panelShareImage" }) Panel(s, r, p);
	}
}
