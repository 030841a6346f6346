/*
 * Builds the menu scene around one MenuEventListener, assigning most of its fields by name through
 * the G, T and B helpers, which create a child and store it with Build.Set's reflection. Canvases
 * come first, then the plane rows, buttons and popups. Several later steps read listener fields
 * (archiement, onlineGift, quest, btnMoreGame) that an earlier B loop filled, so that order has to
 * hold. Hidden objects whose names contain "popup" or "panel" become PopupLayer covers when Go
 * creates them. Whatever stays unset is filled by Build's FillAll after Lobby returns.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

// The menu scene: MenuEventListener, its canvases, twelve planes, shop, popups and panels.
public static partial class Scenes
{
	/// <summary>
	/// The object is named after the field unless a name is given. Set throws
	/// MissingMemberException if no field or property of that name exists anywhere in the type's
	/// base chain.
	/// </summary>
	static GameObject G(object o, string field, GameObject parent, bool active = true, string name = null)
	{
		GameObject g = Go(name ?? field, parent, active);
		Set(o, field, g);
		return g;
	}

	static Text T(object o, string field, GameObject parent, string name = null)
	{
		Text t = Add<Text>(name ?? field, parent);
		Set(o, field, t);
		return t;
	}

	static Button B(object o, string field, GameObject parent, UnityAction click = null, string name = null)
	{
		Button b = Btn(name ?? field, parent, click);
		Set(o, field, b);
		return b;
	}

	/// <summary>
	/// Names are 1-based (prefix1..prefixN) while the array is 0-based, so element i is
	/// prefix(i+1).
	/// </summary>
	static GameObject[] Many(string prefix, int n, GameObject parent, bool active = true) =>
		Enumerable.Range(1, n).Select(i => Go(prefix + i, parent, active)).ToArray();

	/// <summary>
	/// Activating a cover runs PopupLayer.OnEnable, which stamps it above every cover shown before
	/// it.
	/// </summary>
	static void Show(GameObject go) => go.SetActive(true);

	static void Buttons(GameObject parent, params (string name, UnityAction click)[] buttons)
	{
		foreach (var b in buttons) Btn(b.name, parent, b.click);
	}

	public static void Lobby()
	{
		// VipController's countdown reads the Lobby's PanelInfo: it comes with the first Lobby, then persists.
		if (VipController.instance == null) Root("VipController", typeof(VipController));
		GameObject root = Go("Menu");
		MenuEventListener m = Add<MenuEventListener>(root);
		Add<AudioSource>(root);
		Social();
		// showCanvas and LastUpgradeCanvas start hidden, but their names hold neither "popup" nor
		// "panel", so they get no cover.
		GameObject top = G(m, "canvasTop", root), show = G(m, "showCanvas", root, false), last = G(m, "LastCanvas", root),
			upg = G(m, "LastUpgradeCanvas", root, false), item = G(m, "itemCanvas", root);
		Add<ShowCanvas>(show);
		Add<BannerShow>(last);
		foreach (string f in new[] { "coinBtn", "crystalBtn", "energyBtn" }) B(m, f, top);
		foreach (string f in new[] { "txtCoin", "txtCrystal", "txtEnergy", "txtCounter" }) T(m, f, top);
		foreach (string f in new[] { "fight", "buyPlane", "upgrade" }) B(m, f, show);
		foreach (string f in new[] { "NamePlane", "LevelPlane", "costPlane" }) T(m, f, show);
		foreach (string f in new[] { "lockPlane", "buyBtn", "iconCoin", "iconCrystal", "iconLock", "iconVideo" }) G(m, f, show);
		m.imgUpgrade = Add<Image>("imgUpgrade", show);
		m.upgradeExplosion = Go("upgradeExplosion", root, false);
		// Creates indexAttack, indexDefend and indexEnergy, in that order.
		Add<IndexPlane>(root).indexCurrent = Bars("index", root);

		GameObject planes = Go("Planes", root);
		m.mainSpaceShip = Ships("mainSpaceShip", planes);
		m.spSpaceShip1 = Ships("spSpaceShip1_", planes);
		m.spSpaceShip2 = Ships("spSpaceShip2_", planes);
		// Plane i (0-based) gets id i + 1 and the Animators at the same index in all three rows;
		// Ships added one Animator to each.
		m.mainObject = Enumerable.Range(0, 12).Select(i =>
		{
			ShowPlaneAnim a = Add<ShowPlaneAnim>(m.mainSpaceShip[i]);
			a.id = i + 1;
			a.skeleton = m.mainSpaceShip[i].GetComponent<Animator>();
			a.skeleton1 = m.spSpaceShip1[i].GetComponent<Animator>();
			a.skeleton2 = m.spSpaceShip2[i].GetComponent<Animator>();
			return a;
		}).ToArray();
		m.mainUpdate = Many("mainUpdate", 12, upg);
		// The plane slide: its page selects a plane (src has no selector script; this does what its callers expect).
		G(m, "slideCanvas", root);
		// id copies i on each pass. The for variable is a single shared variable, so lambdas
		// reading i directly would all see 13 after the loop.
		for (int i = 1; i <= 12; i++) { int id = i; Btn("plane" + id, m.slideCanvas, () => { Constants.currentPlane.Value = id; m.CheckActive(); }); }

		// These B calls fill m.archiement, m.onlineGift, m.quest and m.btnMoreGame, which later
		// steps parent objects to or add listeners on. They must run before those reads.
		foreach (string f in new[] { "itemShop", "archiement", "quest", "onlineGift", "RankingButton", "ShareButton", "btnInfo", "btnMoreGame" }) B(m, f, last);
		B(m, "restorePurchase", last, m.RestorePurchase);
		// The badge hangs under the achievements button and starts hidden.
		m.notification = Go("notification", m.archiement.gameObject, false);
		m.indexNotification = Add<Text>("indexNotification", m.notification);
		Spin(m, root); // the wheel's button, which also closes it, lies over the wheel
		m.spinWheel = Btn("spinWheel", root);
		m.iconTimeSpin = Go("iconTimeSpin", m.spinWheel.gameObject, false);
		T(m, "txtIndexSpin", m.iconTimeSpin);
		T(m, "txtTimeSpin", m.spinWheel.gameObject);
		T(m, "txtTimeGift", m.onlineGift.gameObject);
		Add<Animator>(m.onlineGift.gameObject);

		// unlock / buy / notice popups
		GameObject unlock = G(m, "popupUnlockPlane", root, false);
		T(m, "txtContentUnlock", unlock); T(m, "txtDetailUnlock", unlock);
		B(m, "btnUnlock", unlock); B(m, "btnClockUnlock", unlock);
		// The unlock price text is a child of the unlock button.
		T(m, "costBuyThunder", m.btnUnlock.gameObject);
		GameObject noti = G(m, "popupNotiLock", root, false);
		T(m, "txtNotiLock", noti);
		Buttons(noti, ("CloseNotiLock", m.CloseNotiLock));
		Buttons(G(m, "popupBuyPlane", root, false), ("YesBuy", m.YesBuy), ("NoBuy", m.NoBuy));
		GameObject notEnough = G(m, "popupNotEnoughBuy", root, false);
		T(m, "txtPopupNotBuy", notEnough);
		Buttons(notEnough, ("NoGoShop", m.NoGoShop));
		GameObject quit = G(m, "quitPanel", root, false);
		B(m, "yesQuit", quit); B(m, "noQuit", quit);
		GameObject load = G(m, "popupLoadSaved", root, false);
		B(m, "btnLoadSaved", load); B(m, "btnCancelLoad", load);
		GameObject moreGames = G(m, "panelMoregame", root, false);
		MoreGame more = Add<MoreGame>(moreGames);
		// Each more-game button passes its own number, 1 to 4.
		Buttons(moreGames, ("morePet", () => more.ClickMore(1)), ("morePanda", () => more.ClickMore(2)), ("moreZombie", () => more.ClickMore(3)),
			("moreDead", () => more.ClickMore(4)), ("ClickCloseMoregame", m.ClickCloseMoregame));
		m.btnMoreGame.onClick.AddListener(() => Show(moreGames));

		// settings, info, offers
		GameObject setting = G(m, "panelSetting", root, false);
		Add<TestLike>(setting);
		ShowWebview faq = Add<ShowWebview>(setting);
		Buttons(setting, ("btnFAQ", faq.Show), ("SaveGame", () => Singleton<PlayGameServiceManager>.Instance.SaveGame()),
			("TwitterLogout", () => SocialController.instance.TwitterLogout()), ("btnCloseSetting", () => setting.SetActive(false)));
		// entry points no game code calls, wired as a scene would: the verified page like, the platform's score (as Constants routes achievements),
		// cloud load and list, the studio channel's subscription check
		Buttons(setting, ("LikeFanPage", () => com.miralio.sdkminigame.SDKManager.instance.facebookManager.LikeFanPage()),
			("SaveHighScore", () => { if (Application.platform == RuntimePlatform.IPhonePlayer) GameCenterManager.Instance.SaveHighScore(Constants.GetTotalHighScore());
				else Singleton<PlayGameServiceManager>.Instance.SaveHighScore(Constants.GetTotalHighScore()); }),
			("LoadGame", () => Singleton<PlayGameServiceManager>.Instance.LoadGame(s => Debug.Log("LoadGame: " + s))),
			("GetAllSavedGames", () => Singleton<PlayGameServiceManager>.Instance.GetAllSavedGames((s, all) => Debug.Log("Saved games: " + string.Join(", ", all.Select(g => g.Filename))))),
			("CheckYoutubeSubscription", () => Singleton<PlayGameServiceManager>.Instance.CheckYoutubeSubscription("UC-studio")));
		// PanelInfo itself is built active, so despite "Panel" in its name it is no cover; the
		// hidden panelInfo child is one.
		PanelInfo info = Add<PanelInfo>("PanelInfo", root);
		GameObject pInfo = G(m, "panelInfo", info.gameObject, false);
		info.vipCard = Go("vipCard", pInfo);
		info.namePlayer = Add<Text>("namePlayer", pInfo);
		info.imgAvatar = Add<Image>("imgAvatar", pInfo);
		// Gives the avatar image a blank 70×70 sprite with its pivot at the lower-left corner.
		info.imgAvatar.sprite = Sprite.Create(new Texture2D(70, 70), new Rect(0, 0, 70, 70), Vector2.zero);
		Buttons(pInfo, ("btnCloseInfo", () => pInfo.SetActive(false)), ("btnFacebook", () => SocialController.instance.LoadTextureInLocalSocial()));
		GameObject firstIap = G(m, "panelFirstIAP", root, false);
		Buttons(firstIap, ("BuyThunder", () => InAppPurchaseController.instance.BuyPlane()), ("ClickCloseFirstIAP", Add<PanelFirstIAP>(firstIap).ClickClose));
		GameObject vip = G(m, "panelBuyVip", root, false);
		Buttons(vip, ("BuyVip", () => InAppPurchaseController.instance.BuyVip()), ("ClickCloseVip", Add<PanelBuyVip>(vip).ClickClose));
		RecommendControl rec = Add<RecommendControl>("RecommendControl", root);
		GameObject recommend = G(m, "popupRecommend", rec.gameObject, false);
		T(m, "txtContentInvite", recommend); T(m, "txtContentVideo", recommend);
		G(m, "iconEnergy", recommend);
		rec.btnVideo = Btn("btnVideo", recommend, () => Singleton<GoogleMobileAdsDemoScript>.Instance.ShowRewardBasedVideo()).gameObject;
		Buttons(recommend, ("btnInvite", () => SocialController.instance.GetListInviteRandom()), ("btnCloseRecommend", () => recommend.SetActive(false)));
		Buttons(last, ("btnLeaderBoard", () => SocialController.instance.GetLeaderBoardNormal()), ("btnInviteFB", () => SocialController.instance.btInviteFB()));
		RateAppControl rate = Add<RateAppControl>("RateAppControl", root);
		// popupRate and popupManager are hidden covers placed under their controllers' objects.
		rate.popup = Go("popupRate", rate.gameObject, false);
		rate.btnRate = Btn("btnRate", rate.popup);
		rate.btnLater = Btn("btnLater", rate.popup);
		PopupManager pm = Add<PopupManager>("PopupManager", root);
		pm.popup = Go("popupManager", pm.gameObject, false);

		// shop
		UIListItem shop = Add<UIListItem>(item);
		string[] imgs = { "buyRocket", "buySupport", "buyShield", "buy40", "buy70", "buy100" };
		for (int i = 0; i < 6; i++)
		{
			// Passes i = 0..2 map to BuyItemClick(1..3) and i = 3..5 to BuyGoldClick(1..3); for
			// example, i = 4 ("buy70") gives id 2. id is declared inside the loop body, so each
			// lambda keeps its own.
			int id = i % 3 + 1;
			Button b = Btn(imgs[i], item, i < 3 ? () => shop.BuyItemClick(id) : () => shop.BuyGoldClick(id));
			// The shop field gets the button's Image, which Btn added.
			Set(shop, imgs[i], b.GetComponent<Image>());
		}
		for (int i = 1; i <= 6; i++)
		{
			int id = i;
			// Crystal and energy packs 1..3 are added only on the first three passes; combos run
			// 1..6.
			if (i <= 3) Buttons(item, ("BuyCrystal" + i, () => shop.BuyCrystalClick(id)), ("BuyEnergy" + i, () => shop.BuyEnergyClick(id)));
			Buttons(item, ("BuyCombo" + i, () => shop.BuyComboClick(id)));
		}
		Buttons(item, ("RemoveAds", shop.RemoveAdsClick));
		shop.popupSuccess = Go("popupSuccess", root, false);
		shop.txtSuccessContent = Add<Text>("txtSuccessContent", shop.popupSuccess);
		shop.okSuccess = Btn("okSuccess", shop.popupSuccess);
		// The same hidden popup is stored in both the listener and the shop.
		shop.popupSuccess10 = G(m, "popupSuccess10", root, false);
		shop.txtSuccessContent10 = Add<Text>("txtSuccessContent10", shop.popupSuccess10);
		shop.okSuccess10 = Btn("okSuccess10", shop.popupSuccess10);
		shop.popupNotEnough = Go("popupNotEnough", root, false);
		shop.okNotEnough = Btn("okNotEnough", shop.popupNotEnough);
		UIItemControl items = Add<UIItemControl>(item);
		items.popupItem = Go("popupItem", item, false);
		items.btnBuyVip = Btn("btnBuyVip", item, () => InAppPurchaseController.instance.BuyVip()).gameObject;
		items.btnRemoveAds = Btn("btnRemoveAds", item, () => InAppPurchaseController.instance.BuyRemoveAds()).gameObject;

		// online gift
		ReceiveEvent gift = Add<ReceiveEvent>("ReceiveEvent", root);
		// Reuses the gift button built among the last canvas's buttons.
		gift.gift = m.onlineGift;
		gift.panelOnlineGift = G(m, "panelOnlineGift", root, false);
		// btGift1..6 are created hidden and call btRcveiveGift with the 0-based index, so btGift1
		// passes 0.
		gift.btGift = Enumerable.Range(0, 6).Select(i => Btn("btGift" + (i + 1), gift.panelOnlineGift, () => gift.btRcveiveGift(i), false).gameObject).ToArray();
		gift.itemGift = Enumerable.Range(1, 6).Select(i => Add<Image>("itemGift" + i, gift.panelOnlineGift).gameObject).ToArray();
		gift.bgReceived = Many("bgReceived", 6, gift.panelOnlineGift, false);
		gift.btnClose = Btn("btnCloseGift", gift.panelOnlineGift);

		// daily missions, achievements, daily bonus
		GameObject quest = G(m, "panelQuestDaily", root, false);
		DailyMission dm = Add<DailyMission>(quest);
		m.dailyMissionPanel = dm;
		// Five mission rows, each with name and progress texts and a hidden completion image.
		dm.missionItemList = Enumerable.Range(1, 5).Select(i =>
		{
			DailyMissionItem d = Add<DailyMissionItem>("mission" + i, quest);
			d.name = Add<Text>("missionName" + i, d.gameObject);
			d.progress = Add<Text>("missionProgress" + i, d.gameObject);
			d.Complete = Add<Image>("missionComplete" + i, d.gameObject, false);
			return d;
		}).ToArray();
		dm.claimButton = Btn("claimButton", quest, dm.ClaimReward, false).gameObject;
		Buttons(quest, ("btnCloseQuest", () => quest.SetActive(false)));
		// rewardPanelDaily sits inside the quest panel and, since it is built hidden, is itself a
		// cover.
		dm.missionReward = G(m, "rewardPanelDaily", quest, false);
		Add<DailyMissionReward>(dm.missionReward);
		Buttons(dm.missionReward, ("btnOkMission", dm.ClosePanelAfterReceived));
		// The quest button built earlier opens this panel.
		m.quest.onClick.AddListener(() => Show(quest));
		DailyMissionController dmc = Add<DailyMissionController>("DailyMissionController", root);
		dmc.notificationBG = Go("notificationBG", m.quest.gameObject, false);
		dmc.notiText = Add<Text>("notiText", dmc.notificationBG);
		GameObject ach = G(m, "archiementPanel", root, false);
		ArchiementControl ac = Add<ArchiementControl>(ach);
		GameObject[] rows = Many("achievement", 15, ach);
		// One completion marker and three texts per achievement row, matched to the rows by
		// position.
		ac.complete = rows.Select((r, i) => Go("complete" + (i + 1), r, false)).ToArray();
		ac.txtContent = rows.Select((r, i) => Add<Text>("txtContent" + (i + 1), r)).ToArray();
		ac.txtProgress = rows.Select((r, i) => Add<Text>("txtProgress" + (i + 1), r)).ToArray();
		ac.txtReward = rows.Select((r, i) => Add<Text>("txtReward" + (i + 1), r)).ToArray();
		// Unlike the gift buttons, claim numbers are 1-based: claim1 calls ClickClaim(1) and sits
		// on rows[0].
		ac.claim = Enumerable.Range(1, 15).Select(i => Btn("claim" + i, rows[i - 1], () => ac.ClickClaim(i), false).gameObject).ToArray();
		ac.btnClose = Btn("btnCloseArchiement", ach);
		// Shares the top bar's crystal text with the listener.
		ac.txtCrystal = m.txtCrystal;
		Buttons(last, ("btnArchiement", () => Show(ach)));
		// Hidden, but its name holds neither "popup" nor "panel", so it is no cover.
		ConfirmDialog confirm = Add<ConfirmDialog>("ConfirmDialog", root, false);
		confirm.itemList = Enumerable.Range(1, 7).Select(i => Add<RewardItem>("reward" + i, confirm.gameObject)).ToArray();
		// Hidden and named as a panel, so Go gives it a cover. AddComponent is enough here because
		// the object is new.
		Go("panelBuyGold", root, false).AddComponent<PanelBuyGold>();

		// upgrade view and lucky wheel
		Upgrade(m, root, upg);
	}

	/// <summary>
	/// Twelve objects per row, each with a SkeletonAnimator and an Animator; Lobby reads the
	/// Animator for ShowPlaneAnim.
	/// </summary>
	static GameObject[] Ships(string prefix, GameObject parent) => Many(prefix, 12, parent).Select(g =>
	{
		Add<SkeletonAnimator>(g);
		Add<Animator>(g);
		return g;
	}).ToArray();

	/// <summary>
	/// Three Images named the prefix plus Attack, Defend and Energy, in that order.
	/// </summary>
	static Image[] Bars(string prefix, GameObject parent) =>
		new[] { "Attack", "Defend", "Energy" }.Select(s => Add<Image>(prefix + s, parent)).ToArray();

	static void Upgrade(MenuEventListener m, GameObject root, GameObject upg)
	{
		UIUpgradeControl u = Add<UIUpgradeControl>(upg);
		IndexPlaneUpdate ipu = Add<IndexPlaneUpdate>(upg);
		ipu.indexCurrent = Bars("current", upg);
		ipu.indexNext = Bars("next", upg);
		// groupWaitUpgrade has no cover name, so showing or hiding it does not affect Press;
		// panelSkipTime does.
		u.groupWaitUpgrade = G(m, "groupWaitUpgrade", upg, false);
		u.txtTimeUpgrade = Add<Text>("txtTimeUpgrade", u.groupWaitUpgrade);
		u.btnUpgrade = Btn("btnUpgrade", upg);
		u.btnSkip = Btn("btnSkip", u.groupWaitUpgrade);
		GameObject skip = G(m, "panelSkipTime", upg, false);
		u.btnSkipVideo = Btn("btnSkipVideo", skip);
		Buttons(skip, ("btnCloseSkip", () => skip.SetActive(false)));
		// panelUpgradeItem hangs off the menu root rather than the upgrade canvas.
		Add<UIUpgradeItem>(G(m, "panelUpgradeItem", root, false));
	}

	static void Spin(MenuEventListener m, GameObject root)
	{
		// luckyWheel and spinWheelObject start hidden, but their names are not cover names; only
		// popupConfirmSpin inside the wheel is a cover.
		G(m, "luckyWheel", root, false);
		GameObject turn = G(m, "panelTurn", root); // the turn count beside the wheel: built shown, so not a popup, then hidden
		T(m, "txtTurn", turn);
		turn.SetActive(false);
		GameObject obj = G(m, "spinWheelObject", root, false);
		SpinWheel s = Add<SpinWheel>(obj);
		s.wheel = Go("wheel", obj).transform;
		s.btnSpin = Btn("btnSpin", obj);
		GameObject confirm = G(m, "popupConfirmSpin", obj, false);
		s.btnVideoSpin = Btn("btnVideoSpin", confirm);
		Buttons(confirm, ("btnCloseConfirmSpin", () => confirm.SetActive(false)));
	}
}
