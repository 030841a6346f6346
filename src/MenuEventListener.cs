/*
 * Runs the main menu scene. Awake wires the buttons to their handlers, copies saved currency, item
 * levels and the spin count from Constants into shared Value holders, and shows the selected plane
 * with its lock state, price and Spine animation. Start subscribes to interstitial ad events
 * (OnDestroy removes them), may show an interstitial or a random promo panel, grants time-window
 * energy and chooses between the main view and the upgrade view. Buying or unlocking a plane goes
 * through BuyPlaneClick to YesBuy, UnlockClick, an in-app purchase or a rewarded video, and
 * CheckLockPlane then refreshes the buttons. Back2Click, also fired by Escape, closes the topmost
 * open panel in a fixed priority order, or opens the quit prompt when nothing is open.
 */
using ALLATRO.Sdk.Ads.Scripts;
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using MIRALIO.Ads;

/// <summary>
/// Other scripts reach this component through the static instance and call its public refresh
/// methods: UpdateText, UpdateTxtCounter, UpdateTextSpin, CheckActive and CheckLockPlane.
/// </summary>
public class MenuEventListener : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened menu replaces any earlier value.
    /// </summary>
    public static MenuEventListener instance;
    public Button fight, buyPlane;
    public Button back;
    public Button coinBtn, crystalBtn, energyBtn;
    public Button btnSetting, btnMoreGame, onlineGift;
    public Button RankingButton;
    public Button ShareButton;
    public Button upgrade, itemShop, archiement, quest;
    public Button restorePurchase;
    public Button hackGold, hackLevel;
    public Button spinWheel;
    /// <summary>
    /// mainSpaceShip, spSpaceShip1 and spSpaceShip2 are indexed by plane number minus one, and
    /// Awake reads 12 entries from each.
    /// </summary>
    public GameObject[] mainUpdate;
    public ShowPlaneAnim[] mainObject;
    public GameObject[] mainSpaceShip, spSpaceShip1;
    public GameObject[] spSpaceShip2;
    /// <summary>
    /// txtCounter shows the energy countdown only while energy is below 100.
    /// </summary>
    public Text txtCoin, txtCrystal, txtEnergy, txtCounter;
    /// <summary>
    /// These sprites also act as state: UnlockClick compares imgUnlock.sprite against btnEnable to
    /// decide whether the unlock is allowed.
    /// </summary>
    public Sprite btnEnable, btnDisable;
    public GameObject upgradeExplosion;
    public Text timeCountVip;
    public GameObject panelMoregame;
    public GameObject NamePlane, LevelPlane;
    private Text txtNamePlane, txtLevelPlane;
    public GameObject showCanvas, itemCanvas, archiementPanel, slideCanvas;
    public GameObject fx;
    public GameObject LastCanvas, LastUpgradeCanvas;
    public GameObject posMainSelected;
    public GameObject canvasTop, spinWheelObject;
    public Button btnInfo;
    public GameObject panelInfo, canvasInfo, panelSetting, panelSkipTime;
    public DailyMission dailyMissionPanel;
    private Animator animTextName;
    /// <summary>
    /// Click counter shared by HackGold and HackLevelFull. Nothing shown here resets it, so clicks
    /// on both buttons add to the same total.
    /// </summary>
    int count;
    /// <summary>
    /// When true, Back2Click calls UIItemControl.GetDefault instead of closing a panel.
    /// </summary>
    public bool isShowPopupItem = false;
    AudioSource audioSource;
    [Header("Plane Item")]
    public GameObject lockPlane;
    public GameObject buyBtn;
    public Text costPlane;
    /// <summary>
    /// Set by ItemClick. Back2Click clears it when it leaves the item shop.
    /// </summary>
    public bool isShopClick = false;
    public GameObject popupUnlockPlane;
    public Text txtContentUnlock, txtDetailUnlock;
    public Button btnUnlock;
    /// <summary>
    /// Cached in Awake from btnUnlock. BuyPlaneClick writes its sprite and UnlockClick reads it.
    /// </summary>
    Image imgUnlock;
    public Button btnClockUnlock;
    public GameObject popupNotiLock;
    public Text txtNotiLock;
    public GameObject popupBuyPlane, popupNotEnoughBuy, popupSuccess10;
    public Text txtPopupNotBuy;
    public GameObject iconCoin, iconCrystal, iconLock, iconVideo;
    public GameObject groupWaitUpgrade;
    int countNotification;
    public GameObject notification;
    public Text indexNotification;
    Color colorUpgrade1, colorUpgrade04;
    Color colorNotiLock1, colorNotiLock2;
    /// <summary>
    /// Records whether the upgrade view was open under the item shop, so Back2Click can return
    /// there instead of to the main view.
    /// </summary>
    bool isUpgradeOpen = false;
    CultureInfo cultures;
    public Image imgUpgrade;
    public GameObject rewardPanelDaily;
    public GameObject quitPanel;
    public Button yesQuit, noQuit;
    public GameObject panelOnlineGift;
    public Text txtTimeGift, txtTimeSpin, txtIndexSpin;
    public GameObject iconTimeSpin, panelQuestDaily;
    public GameObject panelInviteRandom, popupRecommend, popupConfirmSpin;
    public Text txtContentInvite, txtContentVideo;
    public GameObject iconEnergy, panelTurn, luckyWheel;
    public Text txtTurn;
    /// <summary>
    /// Set when a rewarded video is started to unlock a plane. CheckActive and Awake reset it.
    /// </summary>
    public bool isWatchVideo = false;
    /// <summary>
    /// While the spin wheel is shown, ShowRecommend ignores the currency buttons and Back2Click
    /// will not open the quit prompt.
    /// </summary>
    public bool isShowSpin;
    /// <summary>
    /// These animator arrays run parallel to the spaceship object arrays. They are filled once in
    /// Awake so CheckSpaceShip avoids repeated GetComponent calls.
    /// </summary>
    SkeletonAnimator[] skeletonMain;
    SkeletonAnimator[] skeletonSP1;
    SkeletonAnimator[] skeletonSP2;

    StringBuilder strBuilder;
    /// <summary>
    /// Set by FightClick. After that, Escape presses are ignored so the scene change to level
    /// select is not interrupted.
    /// </summary>
    bool isBackClick;
    public GameObject panelUpgradeItem;
    public GameObject popupGetPlane;
    public GameObject popupLoadSaved;
    public Button btnLoadSaved, btnCancelLoad;

    /// <summary>
    /// While true, settings, achievements, leaderboards and CaptureScreen do nothing, and
    /// Back2Click cannot close the spin wheel.
    /// </summary>
    public bool isClick = false;
    public GameObject btnRestorePlane;
    public Text costBuyThunder;
    public GameObject panelFirstIAP;
    public GameObject panelBuyVip;
    /// <summary>
    /// Unity runs every Awake in the scene before any Start, so caching components and publishing
    /// instance here lets other scripts call into the menu from their own Start.
    /// </summary>
    void Awake()
    {
        colorUpgrade1 = new Color(1f, 1f, 1f, 1f);
        colorUpgrade04 = new Color(1f, 1f, 1f, 0.4f);
        colorNotiLock1 = new Color(247f, 255f, 0f, 1f);
        colorNotiLock2 = new Color(255f, 0f, 0f, 1f);
        isClick = false;
        btnLoadSaved.onClick.AddListener(LoadSaved);
        btnCancelLoad.onClick.AddListener(CancelLoad);
        // Reads the localized Thunder price, so InAppPurchaseController.instance must already
        // exist when the menu wakes.
        costBuyThunder.text = InAppPurchaseController.instance.textThunder;
        isWatchVideo = false;
        // Audio is unpaused only when the stored "sound" setting is 1, so a player who muted the
        // game stays muted.
        if (AudioListener.pause && PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }

        imgUnlock = btnUnlock.GetComponent<Image>();

        strBuilder = new StringBuilder();
        // The menu assumes exactly 12 planes. Each spaceship array must hold at least 12 objects,
        // or this loop throws.
        skeletonMain = new SkeletonAnimator[12];
        skeletonSP1 = new SkeletonAnimator[12];
        skeletonSP2 = new SkeletonAnimator[12];
        for(int i = 0; i < 12; i++)
        {
            skeletonMain[i]= mainSpaceShip[i].GetComponent<SkeletonAnimator>();
            skeletonSP1[i] = spSpaceShip1[i].GetComponent<SkeletonAnimator>();
            skeletonSP2[i] = spSpaceShip2[i].GetComponent<SkeletonAnimator>();
        }

        

        cultures = CultureInfo.CreateSpecificCulture("el-GR");
        slideCanvas.SetActive(true);
        instance = this;
        fight.onClick.AddListener(FightClick);
        buyPlane.onClick.AddListener(BuyPlaneClick);
        back.onClick.AddListener(Back2Click);
        upgrade.onClick.AddListener(UpgradeClick);
        btnInfo.onClick.AddListener(ShowInfo);
        itemShop.onClick.AddListener(ItemClick);
        archiement.onClick.AddListener(ArchiementClick);
        spinWheel.onClick.AddListener(ShowSpinWheel);
        // Each lambda passes its reward type, so one ShowRecommend handler serves the energy, gold
        // and crystal buttons.
        energyBtn.onClick.AddListener(() => ShowRecommend(RewardedAdsType.ENERGY));
        coinBtn.onClick.AddListener(() => ShowRecommend(RewardedAdsType.GOLD));
        crystalBtn.onClick.AddListener(() => ShowRecommend(RewardedAdsType.CRYSTAL));
        hackGold.onClick.AddListener(HackGold);
        hackLevel.onClick.AddListener(HackLevelFull);

        btnSetting.onClick.AddListener(ShowSetting);

        btnClockUnlock.onClick.AddListener(ClosePopupUnlock);
        btnUnlock.onClick.AddListener(UnlockClick);

        yesQuit.onClick.AddListener(YesClick);
        noQuit.onClick.AddListener(NoClick);


        // The saved values are copied into the shared Value holders first, because UpdateText
        // below reads the holders and not the saved data.
        Constants.lastCoin.Value = Constants.GetGold();
        Constants.lastCrystal.Value = Constants.GetCrystal();
        Constants.energyToPlay.Value = Constants.GetEnergy();
        Constants.levelMissile.Value = Constants.GetLevelMissile();
        Constants.levelSupport.Value = Constants.GetLevelSupport();
        Constants.levelShield.Value = Constants.GetLevelShield();
        Constants.countSpin = Constants.GetCountSpin();
        Constants.totalRocketClick.Value = Constants.GetRocket();
        Constants.totalSupportClick.Value = Constants.GetSupport();
        Constants.totalShieldClick.Value = Constants.GetShield();
        txtNamePlane = NamePlane.GetComponent<Text>();
        txtLevelPlane = LevelPlane.GetComponent<Text>();

        UpdateText();
        // Shows a counter of 0 while energy is below 100, until the energy timer calls
        // UpdateTxtCounter with a real time.
        UpdateTxtCounter(0);
        UpdateTextSpin();

        // When the PlaneFull flag is set, all 12 plane slots (indices 0 to 11) are marked
        // unlocked.
        if (Constants.PlaneFull)
        {
            for (int i = 0; i < 12; i++)
            {
                Constants.SetLockPlane(i, 1);
            }
        }
        // The quest button is hidden once today's mission reward has been collected.
        if (Constants.getTodayMissionReward == 1)
        {
            quest.gameObject.SetActive(false);
        }

        // The restore-purchases button appears only on the iOS player.
        restorePurchase.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
    }

    /// <summary>
    /// Removes the three ad handlers added in Start, so AdManager holds no delegates to this
    /// destroyed menu. It also turns the scene-gift check off.
    /// </summary>
    private void OnDestroy()
    {
        SocialController.instance.checkActiveSceneGift = false;
        AdManager.Instance.onAdInterstitialOpening -= OnAdOpening;
        AdManager.Instance.onAdInterstitialClosed -= OnAdClosed;
        AdManager.Instance.onAdInterstitialReward -= OnAdRewarded;
    }

    /// <summary>
    /// The interstitial reward amount is added as gold, saved at once, and the labels are
    /// refreshed.
    /// </summary>
    void OnAdRewarded(int rewards)
    {
        Constants.AddCoin(rewards);
        Constants.SaveCoin();
        UpdateText();
    }

    /// <summary>
    /// The banner is hidden while an interstitial is open (OnAdOpening) and shown again when it
    /// closes.
    /// </summary>
    void OnAdClosed()
    {
        AdmobController.instance.ShowBanner();
    }

    void OnAdOpening()
    {
        AdmobController.instance.HideBanner();
    }
    /// <summary>
    /// id is the 1-based plane number, and the LoadJsonUpgrade arrays are 0-based, so they are read
    /// at id - 1. Plane 1 (id below 2) is always usable. From id 2 on, detail picks the price icon
    /// and label, and GetLockPlane(id - 1) == 0 means locked. Example: id 3 with detail[2] "gold"
    /// shows the coin icon and cost[2]; if still locked, the buy button replaces fight and the
    /// upgrade image drops to 40% opacity.
    /// </summary>
    public void CheckLockPlane(int id)
    {
        // Hidden first, then set again by whichever branch below applies.
        lockPlane.SetActive(false);
        if (id >= 2)
        {
            if (LoadJsonUpgrade.instance.detail[id - 1] == "gold")
            {
                iconCoin.SetActive(true);
                iconLock.SetActive(false);
                iconCrystal.SetActive(false);
                iconVideo.SetActive(false);
                costPlane.text = LoadJsonUpgrade.instance.cost[id - 1].ToString();

            }
            else if (LoadJsonUpgrade.instance.detail[id - 1] == "crystal")
            {
                iconCrystal.SetActive(true);
                iconLock.SetActive(false);
                iconCoin.SetActive(false);
                iconVideo.SetActive(false);
                costPlane.text = LoadJsonUpgrade.instance.cost[id - 1].ToString();
            }
            else if (LoadJsonUpgrade.instance.detail[id - 1] == "star+level")
            {
                iconCoin.SetActive(false);
                iconCrystal.SetActive(false);
                iconLock.SetActive(true);
                iconVideo.SetActive(false);
                costPlane.text = "LOCKED";
            }
            else if (LoadJsonUpgrade.instance.detail[id - 1] == "reward video")
            {
                iconCoin.SetActive(false);
                iconCrystal.SetActive(false);
                iconLock.SetActive(false);
                iconVideo.SetActive(true);
                costPlane.text = "VIDEO";
            }
            else if (LoadJsonUpgrade.instance.detail[id - 1] == "iap")
            {
                iconCoin.SetActive(false);
                iconCrystal.SetActive(false);
                iconLock.SetActive(false);
                iconVideo.SetActive(false);
                // Only ids 11 and 12 get a price label here; for any other "iap" id, costPlane
                // keeps the text it already had.
                if (id == 11)
                {
                    costPlane.text = InAppPurchaseController.instance.textPhoenixPlane;
                }
                else if (id == 12)
                {
                    costPlane.text = InAppPurchaseController.instance.textDarkBusterPlane;
                }
            }
            if (Constants.GetLockPlane(id - 1) == 0)
            {
                lockPlane.SetActive(true);
                buyPlane.gameObject.SetActive(true);
                buyBtn.SetActive(true);
                fight.gameObject.SetActive(false);
                LevelPlane.SetActive(false);
                // The dimmed image is only a visual cue. UpgradeClick does its own lock check.
                imgUpgrade.color = colorUpgrade04;
            }
            else
            {
                lockPlane.SetActive(false);
                buyPlane.gameObject.SetActive(false);
                buyBtn.SetActive(false);
                fight.gameObject.SetActive(true);
                LevelPlane.SetActive(true);
                imgUpgrade.color = colorUpgrade1;
            }
        }
        else if (id < 2)
        {
            lockPlane.SetActive(false);
            buyPlane.gameObject.SetActive(false);
            buyBtn.SetActive(false);
            fight.gameObject.SetActive(true);
            LevelPlane.SetActive(true);
            imgUpgrade.color = colorUpgrade1;
        }
    }
    /// <summary>
    /// SocialController.instance is checked because this may run before the controller exists. The
    /// flag tells it the menu scene is active for gift handling.
    /// </summary>
    void OnEnable()
    {
        if (SocialController.instance != null)
        {
            SocialController.instance.checkActiveSceneGift = true;
        }
    }

    void OnDisable()
    {
        SocialController.instance.checkActiveSceneGift = false;
    }

    /// <summary>
    /// Waits 2 seconds, then checks the device's local hour. Each window (07:00–09:59 and
    /// 17:00–19:59) grants 50 energy once while its flag is 0, then sets the flag. Example: at
    /// 08:30 with flag 1 at 0, energy rises by 50 and flag 1 becomes 1, so a second visit that
    /// morning grants nothing.
    /// </summary>
    IEnumerator WaitReceiveEnergy()
    {
        yield return new WaitForSeconds(2f);
        if (DateTime.Now.Hour >= 7 && DateTime.Now.Hour < 10)
        {
            if (Constants.GetReceive50Energy1() == 0)
            {
                Constants.AddEnergy(50);
                Constants.SaveEnergy();
                DialogSocial.instance.ShowDialog("[7h-10h] Receiced 50 energies to fight!");
                UpdateText();
                Constants.SetReceive50Energy1(1);
            }
        }
        if (DateTime.Now.Hour >= 17 && DateTime.Now.Hour < 20)
        {
            if (Constants.GetReceive50Energy2() == 0)
            {
                Constants.AddEnergy(50);
                Constants.SaveEnergy();
                DialogSocial.instance.ShowDialog("[17h-20h] Receiced 50 energies to fight!");
                UpdateText();
                Constants.SetReceive50Energy2(1);
            }
        }
    }

    void Start()
    {
        AdManager.Instance.onAdInterstitialOpening += OnAdOpening;
        AdManager.Instance.onAdInterstitialClosed += OnAdClosed;
        AdManager.Instance.onAdInterstitialReward += OnAdRewarded;
        // Promos appear only on visits with no interstitial. Integer Random.Range(0, 3) returns 0,
        // 1 or 2, so each promo has a 1-in-3 chance. The first-IAP panel needs plane index 6 to be
        // locked. The VIP panel needs no VIP and no open first-IAP panel, so at most one promo
        // shows, and an open rate popup blocks both.
        if (!CheckShowInterstitalAds())
        {
            if(Constants.GetLockPlane(6) == 0 && !RateAppControl.instance.popup.activeInHierarchy)
            {
                int i = UnityEngine.Random.Range(0, 3);
                if (i == 1)
                {
                    panelFirstIAP.SetActive(true);
                }
            }
            if(VipController.instance.GetVip() == 0 && !panelFirstIAP.activeInHierarchy && !RateAppControl.instance.popup.activeInHierarchy)
            {
                int i = UnityEngine.Random.Range(0, 3);
                if (i == 1)
                {
                    panelBuyVip.SetActive(true);
                }
            }
        }

        StartCoroutine(WaitReceiveEnergy());
        // Keeps the larger of the local total high score and the SocialController best score. When
        // the local one is larger, it is written back unchanged.
        if (Constants.GetTotalHighScore() > SocialController.instance.GetBestScoreReal())
        {
            Constants.SetTotalHighScore(Constants.GetTotalHighScore());
        }
        else
        {
            Constants.SetTotalHighScore(SocialController.instance.GetBestScoreReal());
        }
        // The gift coroutine is started on this component, so it stops if the menu object is
        // destroyed.
        StartCoroutine(SocialController.instance.SendGiftStart());
        com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("Go Main Menu");
        RankingButton.onClick.AddListener(ShowLeaderboards);
        ShareButton.onClick.AddListener(() =>
        {
            SocialController.instance.ChoseShare();
        });
        count = 0;
        audioSource = GetComponent<AudioSource>();
        isShowPopupItem = false;
        CheckActive();
        // Constants.isShowUpgrade, set before the scene loads, opens the upgrade view directly. It
        // is cleared here so the next visit starts on the main view.
        if (!Constants.isShowUpgrade)
        {
            showCanvas.SetActive(true);
            itemCanvas.SetActive(false);
        }
        else
        {
            com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("Go Upgrade");
            LastUpgradeCanvas.SetActive(true);
            itemCanvas.SetActive(false);
            showCanvas.SetActive(false);
            LastCanvas.SetActive(false);
            UIUpgradeControl.instance.SetAnimationMain();
            IndexPlaneUpdate.instance.SetInfoIndex();
            itemShop.gameObject.SetActive(false);
            isUpgradeOpen = true;
            Constants.isShowUpgrade = false;
        }
        CheckNotifiAchievement();
    }
    /// <summary>
    /// Counts menu visits as a side effect, so it must be called once per scene load. The first
    /// visit never shows an ad. After that, visits where the count modulo 4 is 2 (visits 2, 6, 10
    /// and so on) show an interstitial and return true.
    /// </summary>
    bool CheckShowInterstitalAds()
    {
        Constants.goToMainMenuSceneTime++;
        if (Constants.goToMainMenuSceneTime <= 1)
        {
            return false;
        }
        if (Constants.goToMainMenuSceneTime % 4 == 2)
        {
            AdmobController.instance.ShowInterBannerCount();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Checks 13 achievements. The "claim" PlayerPrefs keys use 1-based numbers, while progress and
    /// data arrays use i - 1. An achievement counts when its progress equals its requirement
    /// exactly and its claim key is 1. Example: if achievements 2 and 5 qualify, the badge shows
    /// "2"; with none, the badge and its number are hidden.
    /// </summary>
    public void CheckNotifiAchievement()
    {
        Constants.countNotifiAchievement = 0;
        for (int i = 1; i <= 13; i++)
        {
            if (Constants.GetAchievementProcess(i - 1) == LoadJsonAchievement.instance.archiement.archiement[i - 1].require
                && PlayerPrefs.GetInt("claim" + i.ToString()) == 1)
            {
                Constants.countNotifiAchievement = Constants.countNotifiAchievement + 1;
            }
        }

        if (Constants.countNotifiAchievement >= 1)
        {
            notification.SetActive(true);
            indexNotification.gameObject.SetActive(true);
            indexNotification.text = Constants.countNotifiAchievement.ToString();
        }
        else
        {
            notification.SetActive(false);
            indexNotification.gameObject.SetActive(false);
        }
    }
    void ShowSetting()
    {
        if (!isClick)
        {
            panelSetting.SetActive(true);
        }
    }
    public void ClickCloseMoregame()
    {
        panelMoregame.SetActive(false);
    }
    void ShowInfo()
    {
        panelInfo.SetActive(true);
    }
    /// <summary>
    /// Works as a toggle. If the wheel is hidden, it opens the wheel and hides the main canvases
    /// and the shop button. If it is already shown, SpinWheel cancels instead.
    /// </summary>
    void ShowSpinWheel()
    {
        if (!spinWheelObject.activeInHierarchy)
        {
            isShowSpin = true;
            luckyWheel.SetActive(true);
            itemShop.gameObject.SetActive(false);
            panelTurn.SetActive(true);
            showCanvas.SetActive(false);
            LastCanvas.SetActive(false);
            spinWheelObject.SetActive(true);
        }
        else
        {
            SpinWheel.instance.SpinCancel();
        }
    }
    /// <summary>
    /// An unauthenticated player is asked to sign in first, and the achievements UI opens only if
    /// sign-in succeeds. The analytics event is logged only on the already-authenticated path.
    /// </summary>
    void ArchiementClick()
    {
        if (!isClick)
        {
            if (Social.localUser.authenticated)
            {
                com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("View Achievement");
                Social.ShowAchievementsUI();
            }
            else
            {
                Social.localUser.Authenticate((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        Social.ShowAchievementsUI();
                    }
                });
            }
        }
    }
    /// <summary>
    /// Same sign-in-then-show flow as ArchiementClick, but for the leaderboard UI.
    /// </summary>
    void ShowLeaderboards()
    {
        if (!isClick)
        {
            if (Social.localUser.authenticated)
            {
                com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("View Leaderboard");
                Social.ShowLeaderboardUI();
            }
            else
            {

                Social.localUser.Authenticate((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        Social.ShowLeaderboardUI();
                    }
                });
            }
        }
    }
    /// <summary>
    /// From the third cumulative click (the counter is shared with HackLevelFull), gold and crystal
    /// are set to 1,000,000 and energy to 1000, and the shared Value holders are resynced. Every
    /// further click repeats this.
    /// </summary>
    void HackGold()
    {
        count++;
        if (count >= 3)
        {
            Constants.SetGold(1000000);
            Constants.lastCoin.Value = Constants.GetGold();
            Constants.SetCrystal(1000000);
            Constants.lastCrystal.Value = Constants.GetCrystal();
            Constants.SetEnergy(1000);
            Constants.energyToPlay.Value = Constants.GetEnergy();
            UpdateText();
        }
    }
    /// <summary>
    /// From the third cumulative click, sets LevelFull, gives all 60 levels three stars, records
    /// level 59 as completed and unlocks all 12 planes. The labels are not refreshed here.
    /// </summary>
    void HackLevelFull()
    {
        count++;
        if (count >= 3)
        {
            Constants.LevelFull = true;
            for (int i = 0; i < 60; i++)
            {
                Constants.SetLevelCompleted(59);
                Constants.SetLevelStar(i, 3);

            }
            for (int i = 0; i < 12; i++)
            {
                Constants.SetLockPlane(i, 1);
            }
        }
    }

    /// <summary>
    /// Refreshes everything shown for Constants.currentPlane: lock and price state, stat bars,
    /// animation and name and level texts. Deactivating NamePlane and reactivating it after the new
    /// text is set makes its components go through OnEnable again.
    /// </summary>
    public void CheckActive()
    {
        isWatchVideo = false;
        CheckLockPlane(Constants.currentPlane.Value);
        IndexPlane.instance.SetInfoIndex();
        NamePlane.SetActive(false);
        CheckSpaceShip((int)Constants.currentPlane);
        CheckItemContent();
        NamePlane.SetActive(true);
        
    }
    /// <summary>
    /// index is the 1-based plane number. All 36 animators are disabled, then the three belonging
    /// to the selected plane are enabled, so only that plane animates. An index of 0 would throw.
    /// </summary>
    void CheckSpaceShip(int index)
    {
        for (int i = 0; i < 12; i++)
        {
            skeletonMain[i].enabled = false;
            skeletonSP1[i].enabled = false;
            skeletonSP2[i].enabled = false;
        }
        skeletonMain[index - 1].enabled = true;
        skeletonSP1[index - 1].enabled = true;
        skeletonSP2[index - 1].enabled = true;
    }

    /// <summary>
    /// Ignored while the spin wheel is shown. Constants.TypeTabTop records which reward was asked
    /// for before the popup opens and RecommendControl checks whether a video can be shown.
    /// iconEnergy is switched on only for the energy case.
    /// </summary>
    void ShowRecommend(RewardedAdsType type)
    {
        if (!isShowSpin)
        {
            switch (type)
            {
                case RewardedAdsType.GOLD:
                    Constants.TypeTabTop = type;
                    txtContentInvite.text = "Receive 500 gold";
                    txtContentVideo.text = "Receive gold";
                    iconEnergy.SetActive(false);
                    break;
                case RewardedAdsType.CRYSTAL:
                    Constants.TypeTabTop = type;
                    txtContentInvite.text = "Receive 5 crystals";
                    txtContentVideo.text = "Receive crystals";
                    iconEnergy.SetActive(false);
                    break;
                case RewardedAdsType.ENERGY:
                    Constants.TypeTabTop = type;
                    txtContentInvite.text = "Receive 5     / friend";
                    txtContentVideo.text = "Receive energies";
                    iconEnergy.SetActive(true);
                    break;
            }
            popupRecommend.SetActive(true);
            RecommendControl.instance.CheckShowVideo();
        }        
    }
    /// <summary>
    /// Each stat bar's fillAmount (0 to 1) is scaled to 0–500 and truncated, so a fill of 0.37
    /// becomes 185. Level select is loaded through SceneFading when it exists, and otherwise
    /// through the Loading scene with LoadingScreen.SCENE as its target.
    /// </summary>
    void FightClick()
    {
        Constants.attackPlane.Value = (int)(IndexPlane.instance.indexCurrent[0].fillAmount * 500f);
        Constants.defendPlane.Value = (int)(IndexPlane.instance.indexCurrent[1].fillAmount * 500f);
        Constants.energyPlane.Value = (int)(IndexPlane.instance.indexCurrent[2].fillAmount * 500f);
        isBackClick = true;
        LoadingScreen.SCENE = "SelectLevel";
        if (SceneFading.Instance != null)
        {
            SceneFading.Instance.LoadLevel("SelectLevel");
        }
        else
        {
            LoadingScreen.SCENE = "SelectLevel";
            SceneManager.LoadScene("Loading");
        }
    }
    /// <summary>
    /// The unlock path depends on the plane's detail string. The gold and crystal branches and the
    /// iap, video and star branches are two separate if chains, but each detail value matches only
    /// one branch. With enough currency the confirm popup opens, and YesBuy then completes the
    /// purchase.
    /// </summary>
    void BuyPlaneClick()
    {
        if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "gold")
        {
            if ((int)Constants.lastCoin >= LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1])
            {
                popupBuyPlane.gameObject.SetActive(true);
            }
            else
            {
                // The shortfall is stored for the recommend panel. Example: a cost of 2000 with
                // 1500 coins sets goldEnough to 500.
                SocialController.instance.goldEnough = LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1] - (int)Constants.lastCoin;
                Constants.TypeTabTop = RewardedAdsType.GOLD_ENOUGH;
                SocialController.instance.SetInfoEnough(Constants.TypeTabTop);
                SocialController.instance.panelEnoughRecommend.SetActive(true);
            }
        }
        else if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "crystal")
        {
            if ((int)Constants.lastCrystal >= LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1])
            {
                popupBuyPlane.gameObject.SetActive(true);
            }
            else
            {
                SocialController.instance.crystalEnough = LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1] - (int)Constants.lastCrystal; 
                Constants.TypeTabTop = RewardedAdsType.CRYSTAL_ENOUGH;
                SocialController.instance.SetInfoEnough(Constants.TypeTabTop);
                SocialController.instance.panelEnoughRecommend.SetActive(true);
            }
        }

        if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "iap")
        {
            if ((int)Constants.currentPlane == 11)
            {
                InAppPurchaseController.instance.BuyPhoenixPlane();
            }
            else
            {
                InAppPurchaseController.instance.BuyDarkBusterPlane();
            }
        }
        else if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "reward video")
        {
            isWatchVideo = true;
            Constants.TypeTabTop = RewardedAdsType.SPACE;
            // isWatchVideo marks that the video was started from a plane unlock, and TypeTabTop is
            // set to SPACE for this case.
            Singleton<GoogleMobileAdsDemoScript>.Instance.ShowRewardBasedVideo();
        }
        else if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "star+level")
        {
            // Plane 4 needs level 45, plane 5 needs 90 stars and plane 9 needs level 35. Plane 6
            // is always enabled and shows the Thunder in-app price. costBuyThunder doubles as the
            // popup's button label, and imgUnlock's sprite records whether UnlockClick may
            // proceed.
            popupUnlockPlane.SetActive(true);
            if ((int)Constants.currentPlane == 4)
            {
                txtContentUnlock.text = "Unlock at level 45";
                txtDetailUnlock.text = "Your current level is " + Constants.GetLevelCompleted();
                costBuyThunder.text = "UNLOCK";
                if (Constants.GetLevelCompleted() >= 45)
                {
                    imgUnlock.sprite = btnEnable;
                }
                else
                {
                    imgUnlock.sprite = btnDisable;
                }
            }
            if ((int)Constants.currentPlane == 5)
            {
                txtContentUnlock.text = "Unlock with 90 star";
                txtDetailUnlock.text = "You have " + Constants.GetStar() + " star";
                costBuyThunder.text = "UNLOCK";
                if (Constants.GetStar() >= 90)
                {
                    imgUnlock.sprite = btnEnable;
                }
                else
                {
                    imgUnlock.sprite = btnDisable;
                }
            }
            if ((int)Constants.currentPlane == 6)
            {
                txtContentUnlock.text = "Do you want unlock Thunder Storm?";
                txtDetailUnlock.text = "GET IT NOW!";
                imgUnlock.sprite = btnEnable;
                costBuyThunder.text = InAppPurchaseController.instance.textThunder;
            }
            if ((int)Constants.currentPlane == 9)
            {
                txtContentUnlock.text = " Unlock at level 35";
                txtDetailUnlock.text = "Your current level is " + Constants.GetLevelCompleted();
                costBuyThunder.text = "UNLOCK";
                if (Constants.GetLevelCompleted() >= 35)
                {
                    imgUnlock.sprite = btnEnable;
                }
                else
                {
                    imgUnlock.sprite = btnDisable;
                }
            }
        }
    }
    public void CaptureScreen()
    {
        if (!isClick)
        {
            Constants.isShareFromCaptureScreenShot = true;
        }
    }
    
    /// <summary>
    /// Runs from the confirm popup that BuyPlaneClick opened after checking funds. The plane is
    /// unlocked first, then its gold or crystal cost is subtracted and saved. Achievement progress
    /// at indices 7, 8 and 9 advances one step per purchase in that order. Example: a first
    /// purchase with progress 7 at 0 saves achievement 8 only.
    /// </summary>
    public void YesBuy()
    {
        Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
        popupBuyPlane.gameObject.SetActive(false);
        Constants.GetStar();
        if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "gold")
        {
            Constants.AddCoin(-LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1]);
            Constants.SaveCoin();
        }
        else if (LoadJsonUpgrade.instance.detail[(int)Constants.currentPlane - 1] == "crystal")
        {
            Constants.AddCrystal(-LoadJsonUpgrade.instance.cost[(int)Constants.currentPlane - 1]);
            Constants.SaveCrystal();
        }
        UpdateText();
        CheckLockPlane((int)Constants.currentPlane);
        DialogSocial.instance.ShowDialog("UNLOCK SPACESHIP SUCCESSFUL !");
        if (Constants.GetAchievementProcess(7) == 0)
        {
            Constants.SaveAchievement1(8);
        }
        else if (Constants.GetAchievementProcess(7) == 1 && Constants.GetAchievementProcess(8) == 0)
        {
            Constants.SaveAchievement1(9);
        }
        else if (Constants.GetAchievementProcess(8) == 1 && Constants.GetAchievementProcess(9) == 0)
        {
            Constants.SaveAchievement1(10);
        }
    }

    public void NoBuy()
    {
        popupBuyPlane.gameObject.SetActive(false);
    }

    public void NoGoShop()
    {
        popupNotEnoughBuy.SetActive(false);
    }

    /// <summary>
    /// Allowed only when BuyPlaneClick set the enabled sprite. Plane 6 goes to the in-app purchase
    /// instead of unlocking directly. Every other eligible plane is unlocked and refreshed at once.
    /// The unlock popup closes in all cases.
    /// </summary>
    public void UnlockClick()
    {
        if (imgUnlock.sprite == btnEnable)
        {
            if ((int)Constants.currentPlane != 6)
            {
                Constants.SetLockPlane((int)Constants.currentPlane - 1, 1);
                CheckLockPlane((int)Constants.currentPlane);
                popupNotiLock.SetActive(true);
                txtNotiLock.text = "UNLOCK SUCCESSFUL !";
                txtNotiLock.color = colorNotiLock1;
            }
            else
            {
                InAppPurchaseController.instance.BuyPlane();
            }
        }
        else
        {
            popupNotiLock.SetActive(true);
            txtNotiLock.text = "UNLOCK UNSUCCESSFUL !";
            txtNotiLock.color = colorNotiLock2;
        }
        popupUnlockPlane.SetActive(false);
    }

    public void CloseNotiLock()
    {
        popupNotiLock.SetActive(false);
    }


    /// <summary>
    /// Restores the main view with the top bar and hides the item and upgrade canvases.
    /// </summary>
    void BackClick()
    {
        showCanvas.SetActive(true);
        itemCanvas.SetActive(false);
        LastCanvas.SetActive(true);
        LastUpgradeCanvas.SetActive(false);
        canvasTop.SetActive(true);
    }

    /// <summary>
    /// Plays the click sound. If none of the listed panels or popups is open and the spin wheel is
    /// not flagged, it opens the quit prompt. Otherwise it closes only the first open item in the
    /// else-if order below, so repeated presses peel panels off one at a time.
    /// </summary>
    void Back2Click()
    {
        audioSource.Play();
        if (!LastUpgradeCanvas.activeInHierarchy && !itemCanvas.activeInHierarchy && !archiementPanel.activeInHierarchy && !panelInfo.activeInHierarchy
            && !panelSetting.activeInHierarchy && !popupBuyPlane.gameObject.activeInHierarchy &&
            !popupNotEnoughBuy.activeInHierarchy && !SocialController.instance.panelLeaderBoard.activeInHierarchy
            && !panelOnlineGift.activeInHierarchy && !SocialController.instance.panelLoading.activeInHierarchy
            && !SocialController.instance.panelChoseShareFeed.activeInHierarchy && !panelQuestDaily.activeInHierarchy
            && !SocialController.instance.panelShareShootScreen.activeInHierarchy && !SocialController.instance.panelShareTwitter.activeInHierarchy
            && !SocialController.instance.panelInviteFriendsRandom.activeInHierarchy && !popupRecommend.activeInHierarchy 
            && !UIListItem.instance.popupSuccess.activeInHierarchy && !UIListItem.instance.popupNotEnough.activeInHierarchy 
            && !popupUnlockPlane.activeInHierarchy && !popupBuyPlane.activeInHierarchy && !popupNotEnoughBuy.activeInHierarchy && !popupNotiLock.activeInHierarchy
            && !spinWheelObject.activeInHierarchy && !isShowSpin && !popupSuccess10.activeInHierarchy && !panelUpgradeItem.activeInHierarchy && !popupGetPlane.activeInHierarchy
            && !popupConfirmSpin.activeInHierarchy && !panelSkipTime.activeInHierarchy && !SocialController.instance.panelEnoughRecommend.activeInHierarchy && !PopupManager.instance.popup.activeInHierarchy
            && !panelMoregame.activeInHierarchy && !panelFirstIAP.activeInHierarchy && !panelBuyVip.activeInHierarchy && !SocialController.instance.popupReward.activeInHierarchy
            && !RateAppControl.instance.popup.activeInHierarchy)
        {
            quitPanel.SetActive(true);
        }
        else if (panelMoregame.activeInHierarchy)
        {
            panelMoregame.SetActive(false);
        }
        else if (RateAppControl.instance.popup.activeInHierarchy)
        {
            RateAppControl.instance.popup.SetActive(false);
        }
        else if (panelFirstIAP.activeInHierarchy)
        {
            panelFirstIAP.SetActive(false);
        }
        else if (panelBuyVip.activeInHierarchy)
        {
            panelBuyVip.SetActive(false);
        }
        else if (UIListItem.instance.popupSuccess.activeInHierarchy)
        {
            UIListItem.instance.popupSuccess.SetActive(false);
        }
        else if (UIListItem.instance.popupNotEnough.activeInHierarchy)
        {
            UIListItem.instance.popupNotEnough.SetActive(false);
        }
        else if (popupUnlockPlane.activeInHierarchy)
        {
            popupUnlockPlane.SetActive(false);
        }
        else if (SocialController.instance.popupReward.activeInHierarchy)
        {
            SocialController.instance.popupReward.SetActive(false);
        }
        else if (PopupManager.instance.popup.activeInHierarchy)
        {
            PopupManager.instance.popup.SetActive(false);
        }
        else if (SocialController.instance.panelEnoughRecommend.activeInHierarchy)
        {
            SocialController.instance.panelEnoughRecommend.SetActive(false);
        }
        else if (popupConfirmSpin.activeInHierarchy)
        {
            popupConfirmSpin.SetActive(false);
        }
        else if (panelSkipTime.activeInHierarchy)
        {
            panelSkipTime.SetActive(false);
        }
        else if (popupSuccess10.activeInHierarchy)
        {
            popupSuccess10.SetActive(false);
        }
        else if (popupNotiLock.activeInHierarchy)
        {
            popupNotiLock.SetActive(false);
        }
        else if (popupBuyPlane.activeInHierarchy)
        {
            popupBuyPlane.SetActive(false);
        }
        else if (popupNotEnoughBuy.activeInHierarchy)
        {
            popupNotEnoughBuy.SetActive(false);
        }
        else if (popupGetPlane.activeInHierarchy)
        {
            popupGetPlane.SetActive(false);
        }
        else if (panelUpgradeItem.activeInHierarchy)
        {
            // The upgrade-item panel stays open while UIUpgradeItem reports a click in progress.
            if (UIUpgradeItem.instance != null && !UIUpgradeItem.instance.isClick)
            {
                panelUpgradeItem.SetActive(false);
            }
        }
        else if (isShowPopupItem)
        {
            UIItemControl.instance.GetDefault();
        }
        else if (archiementPanel.activeInHierarchy)
        {
            archiementPanel.SetActive(false);
        }
        else if (panelQuestDaily.activeInHierarchy)
        {
            // Closing the daily quest panel while its reward is showing also hides the reward
            // panel and lets DailyMission finish its post-reward cleanup.
            if (DailyMission.instance.missionReward.activeInHierarchy)
            {
                rewardPanelDaily.SetActive(false);
                DailyMission.instance.ClosePanelAfterReceived();
            }
            panelQuestDaily.SetActive(false);
        }
        else if (panelSetting.activeInHierarchy)
        {
            panelSetting.SetActive(false);
        }
        else if (popupRecommend.activeInHierarchy)
        {
            popupRecommend.SetActive(false);
        }
        else if (SocialController.instance.panelInviteFriendsRandom.activeInHierarchy)
        {
            SocialController.instance.InviteRandomClose();
        }
        else if (SocialController.instance.panelLoading.activeInHierarchy)
        {
            SocialController.instance.panelLoading.SetActive(false);
        }
        else if (SocialController.instance.panelChoseShareFeed.activeInHierarchy)
        {
            SocialController.instance.panelChoseShareFeed.SetActive(false);
        }
        else if (SocialController.instance.panelLeaderBoard.activeInHierarchy)
        {
            SocialController.instance.panelLeaderBoard.SetActive(false);
        }
        else if (SocialController.instance.panelShareShootScreen.activeInHierarchy)
        {
            // Clears the screenshot-share flag that CaptureScreen set.
            Constants.isShareFromCaptureScreenShot = false;
            SocialController.instance.panelShareShootScreen.SetActive(false);
        }
        else if (SocialController.instance.panelShareTwitter.activeInHierarchy)
        {
            SocialController.instance.panelShareTwitter.SetActive(false);
        }
        else if (popupBuyPlane.activeInHierarchy)
        {
            popupBuyPlane.SetActive(false);
        }
        else if (popupNotEnoughBuy.activeInHierarchy)
        {
            popupNotEnoughBuy.SetActive(false);
        }
        else if (panelInfo.activeInHierarchy)
        {
            panelInfo.SetActive(false);
        }
        else if (panelOnlineGift.activeInHierarchy)
        {
            panelOnlineGift.SetActive(false);
        }
        else if (LastUpgradeCanvas.activeInHierarchy)
        {
            LastUpgradeCanvas.SetActive(false);
            showCanvas.SetActive(true);
            LastCanvas.SetActive(true);
            itemShop.gameObject.SetActive(true);
            isUpgradeOpen = false;
        }
        else if (spinWheelObject.activeInHierarchy && !isClick)
        {
            panelTurn.SetActive(false);
            spinWheelObject.SetActive(false);
            LastCanvas.SetActive(true);
            showCanvas.SetActive(true);
            luckyWheel.SetActive(false);
            itemShop.gameObject.SetActive(true);
            isShowSpin = false;
        }
        else if (isShopClick && itemCanvas.activeInHierarchy)
        {
            canvasTop.SetActive(true);
            if (!isUpgradeOpen)
            {
                showCanvas.SetActive(true);
                LastCanvas.SetActive(true);
                itemShop.gameObject.SetActive(true);
                itemCanvas.SetActive(false);
                isShopClick = false;
                CheckLockPlane((int)Constants.currentPlane);
                if (PopupManager.instance.isHideUpgradeItem)
                {
                    canvasInfo.SetActive(true);
                    PopupManager.instance.isHideUpgradeItem = false;
                }
            }
            else
            {
                itemCanvas.SetActive(false);
                isShopClick = false;
                LastUpgradeCanvas.SetActive(true);
                UIUpgradeControl.instance.SetAnimationMain();
            }

        }
    }

    /// <summary>
    /// Closes the achievement panel and restores the effects object and the last canvas.
    /// </summary>
    void BackArchiement()
    {
        archiementPanel.SetActive(false);
        fx.SetActive(true);
        LastCanvas.SetActive(true);
    }


    /// <summary>
    /// Works only for an unlocked plane or plane 1. GetNamePlaneUpgrade holds the name of the plane
    /// currently being upgraded, or is empty when none is. The view opens when it is empty or
    /// matches the shown name; otherwise a dialog names the busy plane. The match uses
    /// txtNamePlane.text, so CheckItemContent must have run for the current plane.
    /// </summary>
    void UpgradeClick()
    {
        if (Constants.GetLockPlane((int)Constants.currentPlane - 1) == 1 || Constants.currentPlane.Value == 1)
        {
            if(Constants.GetNamePlaneUpgrade() == string.Empty || Constants.GetNamePlaneUpgrade() == txtNamePlane.text)
            {
                com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("Go Upgrade");
                LastUpgradeCanvas.SetActive(true);
                itemCanvas.SetActive(false);
                showCanvas.SetActive(false);
                LastCanvas.SetActive(false);
                UIUpgradeControl.instance.SetAnimationMain();
                IndexPlaneUpdate.instance.SetInfoIndex();
                itemShop.gameObject.SetActive(false);
                isUpgradeOpen = true;
            }
            else if(Constants.GetNamePlaneUpgrade() != string.Empty && Constants.GetNamePlaneUpgrade() != txtNamePlane.text)
            {
                DialogSocial.instance.ShowDialog("Please wait while '"+Constants.GetNamePlaneUpgrade() + "' upgrade!");
            }
        }
        
    }
    /// <summary>
    /// Switches to the item shop, hides the main canvases and the top bar, and sets isShopClick so
    /// Back2Click knows how to leave.
    /// </summary>
    void ItemClick()
    {
        isShopClick = true;
        com.miralio.sdkminigame.SDKManager.instance.LogScreenGoogleAnalytics("Go Item Shop");
        showCanvas.SetActive(false);
        LastCanvas.SetActive(false);
        itemCanvas.SetActive(true);
        canvasTop.SetActive(false);
    }
    /// <summary>
    /// Sets the level label from the 0-based saved plane level and the name from
    /// LoadJsonUpgrade.namePlane. It also sets Constants.isShowAnim.
    /// </summary>
    public void CheckItemContent()
    {
        Constants.isShowAnim = true;
        txtLevelPlane.text = "LEVEL " + Constants.GetLevelPlane((int)Constants.currentPlane - 1);
        txtNamePlane.text = LoadJsonUpgrade.instance.namePlane[Constants.currentPlane.Value - 1];
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back button as Escape, so the device back key and the keyboard
        // key both go through Back2Click.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isBackClick)
            {
                Back2Click();
            }
        }
    }
    /// <summary>
    /// A count of 0 hides the spin badge. A count of -1 is shown as "1", and any other value is
    /// shown as-is.
    /// </summary>
    public void UpdateTextSpin()
    {
        if (Constants.countSpin == 0)
        {
            iconTimeSpin.SetActive(false);
        }
        else
        {
            iconTimeSpin.SetActive(true);
            if (Constants.countSpin == -1)
            {
                txtIndexSpin.text = "1";
            }
            else
            {
                txtIndexSpin.text = Constants.countSpin.ToString();
            }
        }
    }

    /// <summary>
    /// Reads the shared Value holders, so the saved totals must be copied into them first. At 100
    /// or more energy it hides the countdown, and only UpdateTxtCounter shows it again.
    /// </summary>
    public void UpdateText()
    {
        txtCoin.text = Constants.lastCoin.Value.ToString();
        txtCrystal.text = Constants.lastCrystal.Value.ToString();
        txtEnergy.text = Constants.energyToPlay.Value.ToString();
        if (Constants.GetEnergy() >= 100)
        {
            txtCounter.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// time is supplied by the caller. The countdown is visible only while energy is below 100.
    /// </summary>
    public void UpdateTxtCounter(int time)
    {
        if(Constants.energyToPlay.Value < 100)
        {
            txtCounter.gameObject.SetActive(true);
            txtCounter.text = time.ToString();
        }
        else if(Constants.energyToPlay.Value >= 100)
        {
            txtCounter.gameObject.SetActive(false);
        }    
    }

    public void ClosePopupUnlock()
    {
        popupUnlockPlane.SetActive(false);
    }
    /// <summary>
    /// Application.Quit ends the player on devices; it has no effect in the editor.
    /// </summary>
    public void YesClick()
    {
        quitPanel.SetActive(false);
        Application.Quit();
    }
    public void NoClick()
    {
        quitPanel.SetActive(false);
    }

    public void RestorePurchase()
    {
        InAppPurchaseController.instance.RestorePurchases();
    }

    /// <summary>
    /// Closes the load prompt and opens SocialController's loading panel.
    /// </summary>
    void LoadSaved()
    {
        popupLoadSaved.SetActive(false);
        SocialController.instance.OpenPanelLoading();
    }

    void CancelLoad()
    {
        popupLoadSaved.SetActive(false);
    }

    /// <summary>
    /// The caller must start this with StartCoroutine. It hides the upgrade explosion effect after
    /// 3 seconds.
    /// </summary>
    public IEnumerator WaitHideEff()
    {
        yield return new WaitForSeconds(3f);
        upgradeExplosion.SetActive(false);
    }
}
