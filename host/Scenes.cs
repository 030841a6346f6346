/*
 * Builds each scene in code instead of loading it. Register pairs scene names with the methods
 * that fill them and adds the two sub-boss prefabs; Start then loads Boot and runs the engine.
 * BuildBoot creates the boot-time objects: a sound controller with its audio sources, the fade
 * overlay, one root per listed manager type, the social dialog, the SDK and ad managers with their
 * settings, and the ad popups with their buttons. Splash, SelectLevel and Loading each build their
 * own scene, and SelectLevel ties sixty level buttons to their locks by index.
 */
using System;
using System.Linq;
using ALLATRO.Sdk.Ads.Scripts;
using ALLATRO.Sdk.Ads.Scripts.AdMob;
using ALLATRO.Sdk.Ads.Scripts.MoreGame;
using ALLATRO.Sdk.Ads.Scripts.Popup;
using ALLATRO.Sdk.Ads.Scripts.UnityAds;
using ALLATRO.Sdk.ServiceAuthentication;
using com.miralio.sdkminigame;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The scenes Unity would load, built in code. Tests: Scenes.Register(); Scenes.Start(); (boot → SplashScreen → Lobby).
public static partial class Scenes
{
	public const string Boot = "Boot";

	public static void Register()
	{
		Scene(Boot, BuildBoot);
		Scene("SplashScreen", Splash);
		Scene("Lobby", Lobby);
		Scene("SelectLevel", SelectLevel);
		Scene("Loading", Loading);
		// Each foreach pass has its own t, so the first prefab builds SubBoss1 and the second
		// builds SubBoss2.
		foreach (SubBossType t in new[] { SubBossType.SubBoss1, SubBossType.SubBoss2 }) Prefab(t.ToString(), () => SubBoss(t));
		RegisterGame();
	}

	public static GameObject SubBoss(SubBossType type)
	{
		GameObject g = Go(type.ToString());
		Add<SpriteRenderer>(g);
		Add<CircleCollider2D>(g).enabled = false;
		NPCMain1Controll n = Add<NPCMain1Controll>(g);
		// type is set before Fill runs on the controller.
		n.type = type;
		Fill(n, g);
		return g;
	}

	public static void Start(float seconds = 3f)
	{
		Engine.LoadScene(Boot);
		Engine.Run(seconds);
	}

	static GameObject Root(string name, params Type[] types)
	{
		GameObject go = Go(name);
		// Components are added in the order the types are passed.
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	public static void BuildBoot()
	{
		Add<MiralioStudioSplashScript>("MiralioStudioSplash");
		GameObject sound = Go("SoundController");
		// Ten AudioSources, sound0 to sound9, each on its own child; listSound holds their
		// GameObjects in that order.
		Add<SoundController>(sound).listSound = Enumerable.Range(0, 10).Select(i => Add<AudioSource>("sound" + i, sound, false).gameObject).ToArray();
		SceneFading fade = Add<SceneFading>("SceneFading");
		fade.blackScene = Add<Image>("blackScene", fade.gameObject, false);
		// Alpha 0, so the overlay starts fully transparent.
		fade.blackScene.color = new Color(0, 0, 0, 0);
		Cover(fade.blackScene.gameObject); // over everything while shown
		// Each type gets its own root object, named after the type.
		foreach (Type t in new[] { typeof(InAppPurchaseController), typeof(DataSocial),
			typeof(PlayGameServiceManager), typeof(PlayerPrefController), typeof(LoadJsonAchievement), typeof(LoadJsonQuest),
			typeof(LoadJsonUpgradeItem), typeof(LoadJsonUpgrade), typeof(ServiceAuthenController) })
			Root(t.Name, t);
		// One object carries both language components.
		Root("LoadJsonLanguage", typeof(StringLanguage), typeof(LoadJsonLanguage));
		DialogSocial d = Add<DialogSocial>("DialogSocial");
		d.panelDialog = Go("panelDialog", d.gameObject, false);
		d.btnOk = Btn("btnOk", d.panelDialog);
		d.txtContent = Add<Text>("txtContent", d.panelDialog);
		// One AdsInfo per RewardedAdsType value, with the same id on both platforms: "rewarded-"
		// followed by the enum name.
		Add<GoogleMobileAdsDemoScript>(Root("AdmobController", typeof(AdmobController))).adsInfoList = Enum.GetValues(typeof(RewardedAdsType)).Cast<RewardedAdsType>()
			.Select(t => new AdsInfo { type = t, androidId = "rewarded-" + t, iOSId = "rewarded-" + t }).ToList();
		GameObject sdk = Root("SDKManager", typeof(SDKManager), typeof(FacebookManager), typeof(AdsManager), typeof(CareManager),
			typeof(ConnectionManager), typeof(ConfigLoader), typeof(TwitterManager), typeof(SupportManager));
		// The inner assignment makes the new object AdsManager's panel and also hands it to Btn
		// for the close button.
		Btn("CloseAds", sdk.GetComponent<AdsManager>().panel = Go("panel", sdk, false), sdk.GetComponent<AdsManager>().CloseAds);
		Set(Set(sdk.GetComponent<ConfigLoader>(), "password", "SpaceShooterSDK"), "saltKey", "miralio.sdkminigame");
		Set(Set(sdk.GetComponent<TwitterManager>(), "CONSUMER_KEY", "twitter-consumer-key"), "CONSUMER_SECRET", "twitter-consumer-secret");
		sdk.GetComponent<SDKManager>().nameGame = "Space Shooter";
		// The default avatar uses the whole blank 70×70 texture, with its pivot at the bottom-left
		// corner.
		sdk.GetComponent<FacebookManager>().avatarDefault = Sprite.Create(new Texture2D(70, 70), new Rect(0, 0, 70, 70), Vector2.zero);
		GameObject ads = Root("AdManager", typeof(AdManager), typeof(AdMobController), typeof(UnityAdsController), typeof(ImageLoader));
		FullPopupController full = Add<FullPopupController>("fullAd", ads);
		full.panelAd = Go("panelAd", full.gameObject, false);
		full.listSlideItem = Enumerable.Range(1, 3).Select(i => Add<SlideItem>("slide" + i, full.panelAd)).ToList();
		Btn("CloseFullAd", full.panelAd, full.CloseAds);
		NotFullPopupController notFull = Add<NotFullPopupController>("notFullAd", ads);
		notFull.panelAd = Go("panelAd", notFull.gameObject, false);
		notFull.popupItem = Add<NotFullPopupItem>("popupItem", notFull.panelAd);
		Btn("OpenNotFullAd", notFull.panelAd, notFull.popupItem.OpenGame);
		Btn("CloseNotFullAd", notFull.panelAd, notFull.popupItem.Close);
		MoreGameController more = Add<MoreGameController>("MoreGameController", ads);
		more.panelAd = Go("panelAd", more.gameObject, false);
		more.listAdItem = Enumerable.Range(1, 4).Select(i => Add<MoreGameItem>("moreGame" + i, more.panelAd)).ToList();
		// btPlay1 goes on item 0 and opens that item's game, and so on up to btPlay4 on item 3.
		for (int i = 0; i < 4; i++) more.listAdItem[i].btPlay = Btn("btPlay" + (i + 1), more.listAdItem[i].gameObject, more.listAdItem[i].OpenGame);
		Btn("CloseMoreGames", more.panelAd, more.CloseAd);
		// The game wires no caller to these SDK entry points; they stand for the buttons a screen would give them.
		Btn("ShowMoreGames", ads, () => more.ShowAd());
		// id copies i on each pass; capturing i itself would make every button call
		// ShowInterstitialAd(7), the value i holds once the loop ends.
		for (int i = 1; i <= 6; i++) { int id = i; Btn("ShowPopupAd" + id, ads, () => AdManager.Instance.ShowInterstitialAd(id)); }
	}

	public static void Splash()
	{
		SplashScreen s = Add<SplashScreen>("SplashScreen");
		s.spineLoading = Go("spineLoading", s.gameObject);
		Add<Animator>(s.spineLoading);
		UnityEngine.Object.DontDestroyOnLoad(s.gameObject); // kept over the async load of Lobby: it then hides its own canvas
		Add<FadeImage>("FadeImage").duration = 1f;
	}

	public static void SelectLevel()
	{
		GameObject root = Go("SelectLevel");
		SelectLevelControl sl = Add<SelectLevelControl>(root);
		sl.btnBack = Btn("btnBack", root);
		LevelManager lm = Add<LevelManager>(root);
		// i is the lambda's own parameter, so button levelN calls PlayLevel(N), and lm.level[N-1]
		// holds that button.
		lm.level = Enumerable.Range(1, 60).Select(i => Btn("level" + i, root, () => sl.PlayLevel(i)).gameObject).ToArray();
		// lockN is made on levelN's button, so both arrays share the 0-based index N-1.
		lm.lockLevel = Enumerable.Range(1, 60).Select(i => Go("lock" + i, lm.level[i - 1])).ToArray();
	}

	public static void Loading()
	{
		Add<LoadingScreen>("LoadingScreen");
	}
}
