/*
 * Connects the game's menus to Facebook and Twitter through SDKManager, and runs three countdowns
 * every frame. Start subscribes handlers to the SDK managers' events. Each public button method
 * starts a request, often opening the loading panel, and the matching callback closes that panel,
 * shows a dialog and grants rewards through Constants and PlayerPrefs. Update drives the gift
 * timer, the spin timer and, while a plane upgrade is pending, the upgrade timer, each keeping its
 * elapsed time in static ParaSocial fields. The leaderboard and Twitter flows set a flag before a
 * request and read it in the callback, so the flag must be set before the response arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using com.miralio.sdkminigame;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Other scripts reach this object through the static instance. Any copy created by a later scene
/// load removes itself in Awake, so the SDK event handlers are only subscribed by the first copy.
/// </summary>
public class SocialController : MonoBehaviour
{
    public static SocialController instance;
    /// <summary>
    /// Created as an 80x80 texture in Start. LoadingImg downloads the profile picture into it and
    /// caches it to disk.
    /// </summary>
    public Texture2D avatarFB;
    private bool isGetImage;

    public GameObject panelLeaderBoard;
    public GameObject panelQRcode;
    public GameObject panelShareShootScreen;
    public GameObject panelShareScore;
    public GameObject panelShareImage;
    public Text txtShareScore;
    public Image imageShareFb;
    /// <summary>
    /// Holds the last texture delivered by the screenshot callback. Both the Facebook and the
    /// Twitter image share send this texture, so it stays null until a screenshot has arrived.
    /// </summary>
    private Texture2D screenShotTexture;
    public InputField textInputShareImg;
    public GameObject panelChoseShareFeed;
    public GameObject panelLoading;
    public GameObject panelEnoughRecommend;
    public Text txtTitleEnough;
    public Text txtContentEnough1;
    public Text txtContentEngouh2;
    public Text txtCostInApp;
    public Image imgEnough;
    public Sprite spriteGold;
    public Sprite spriteEnergy;
    public Sprite spriteCrystal;
    public GameObject btnVideo;
    public GameObject btnInApp;
    public GameObject popupReward;

    public GameObject panelShareTwitter;
    public InputField textInputShareTwitter;
    /// <summary>
    /// Tweet text built by TweetWithImageByAPI: the typed text plus linkShare, or linkShare alone
    /// when nothing was typed.
    /// </summary>
    private string strShareTwitter;

    /// <summary>
    /// Replaced with the trimmed and possibly reordered result in CallBackLeaderBoardDone, just
    /// before HandlePanelLeaderBoard.ShowLeaderBoard is called.
    /// </summary>
    public List<UserLeaderBoard> listUser;
    public List<UserLeaderBoard> listUserSpecial;
    /// <summary>
    /// These two flags mark which kind of share the next tweet_done should reward. Both are cleared
    /// when a tweet succeeds or fails, and when a Twitter login fails. If both are set, tweet_done
    /// handles only the feed case.
    /// </summary>
    private bool isTwitterFeed = false;
    private bool isTwitterImage = false;

    /// <summary>
    /// SendGift and SendGiftStart invoke this with the current gift index and no null check, so a
    /// handler must be assigned before the gift timer runs out.
    /// </summary>
    public delegate void GiveGift(int numberGift);

    public GiveGift giveGift;

    /// <summary>
    /// Cached minute and second values, and their zero-padded strings, for the gift countdown
    /// label.
    /// </summary>
    private int minute;
    private int second;
    private string strMinute;
    private string strSecond;

    /// <summary>
    /// The same cached values for the spin countdown label.
    /// </summary>
    private int minuteSpin;
    private int secondSpin;
    private string strMinuteSpin;
    private string strSecondSpin;

    /// <summary>
    /// The same cached values for the upgrade countdown label.
    /// </summary>
    private int minuteUpgrade;
    private int secondUpgrade;
    private string strMinuteUpgrade;
    private string strSecondUpgrade;
    /// <summary>
    /// Total upgrade duration in seconds. It is read once per upgrade when isStartTime is true and
    /// then reused on every frame.
    /// </summary>
    private int startTime;

    /// <summary>
    /// Set by GetLeaderBoardNormal and consumed by CallBackLeaderBoardDone, so the panel only opens
    /// for a request made through that method.
    /// </summary>
    private bool checkLeaderboardNormal;

    public bool checkLeaderboardSpecial;

    /// <summary>
    /// Number of entries asked for in each leaderboard request.
    /// </summary>
    private int limitRank = 10;

    public GameObject panelInviteFriendsRandom;

    public GameObject ScoreScrollListInviteRandom;

    public GameObject[] _listObjItemInvite;
    /// <summary>
    /// Facebook ids of the friends currently ticked in the invite panel. InviteRandom sends this
    /// list, and its count sets the energy reward in invite_random_done.
    /// </summary>
    private List<string> listInviteFriendsRandom = new List<string>();
    /// <summary>
    /// Toggles of the invite items currently shown, used by AddAllInviteRandom and
    /// RemoveAllInviteRandom.
    /// </summary>
    private List<Toggle> listToggleInviteFriendsRandom = new List<Toggle>();
    private List<ItemInviteRandom> _listItemInvite = new List<ItemInviteRandom>();
    
    /// <summary>
    /// Appended to every tweet. It is set once in Awake.
    /// </summary>
    private string linkShare;

    /// <summary>
    /// When false, the gift timer keeps counting but the menu label is not refreshed.
    /// </summary>
    public bool checkActiveSceneGift = true;

    /// <summary>
    /// While true, the next CountDownUpgrade call reads a fresh start time and then clears the
    /// flag.
    /// </summary>
    public bool isStartTime= true;

    /// <summary>
    /// One cached one-second wait, reused by every SendGiftStart run instead of being allocated
    /// each time.
    /// </summary>
    private WaitForSeconds waitSendGift;

    /// <summary>
    /// Shortfall amounts that the caller sets before SetInfoEnough and ClickBuyInApp. Both methods
    /// pick the offered package tier from these values.
    /// </summary>
    public int goldEnough;
    public int energyEnough;
    public int crystalEnough;

    /// <summary>
    /// Because DestroyImmediate runs inside Awake, the duplicate never reaches Start and never
    /// subscribes to events a second time.
    /// </summary>
    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // The share link is always the Android link here, whatever platform the game runs on.
        linkShare = ParaSocial.LINK_ANDROID;
        waitSendGift = new WaitForSeconds(1);
    }

    /// <summary>
    /// Subscribes every SDK callback once. SDKManager.instance and its facebookManager,
    /// supportManager and twitterManager must already exist when this runs.
    /// </summary>
    private void Start()
    {
        avatarFB = new Texture2D(80, 80);
        SDKManager.instance.facebookManager.login_done += CallBackLoginDone;
        SDKManager.instance.facebookManager.login_error += CallBackLoginError;
        SDKManager.instance.facebookManager.login_cancel += CallBackLoginCancel;

        SDKManager.instance.facebookManager.feedshare_done += CallBackFeedShareDone;
        SDKManager.instance.facebookManager.feedshare_cancel += CallBackFeedShareCancel;
        SDKManager.instance.facebookManager.feedshare_error += CallBackFeedShareError;

        SDKManager.instance.facebookManager.invite_done += CallBackInviteDone;
        SDKManager.instance.facebookManager.invite_cancel += CallBackInviteCancel;
        SDKManager.instance.facebookManager.invite_error += CallBackInviteError;

        SDKManager.instance.facebookManager.like_done += CallBackLikeDone;
        SDKManager.instance.facebookManager.like_error += CallBackLikeError;
        SDKManager.instance.facebookManager.like_not_done += CallBackLikeNotDone;

        //random
        SDKManager.instance.facebookManager.invite_random_done += invite_random_done;
        SDKManager.instance.facebookManager.invite_random_cancel += invite_random_cancel;
        SDKManager.instance.facebookManager.invite_random_error += invite_random_error;
        SDKManager.instance.facebookManager.invite_random_return_list_friends_random +=
            invite_random_return_list_friends_random;

        SDKManager.instance.facebookManager.leaderboard_done += CallBackLeaderBoardDone;
        SDKManager.instance.facebookManager.leaderboard_cancel += CallBackLeaderBoardCancel;
        SDKManager.instance.facebookManager.leaderboard_error += CallBackLeaderBoardError;

        SDKManager.instance.facebookManager.shareScreenshot_done += CallBackshareScreenshot_done;
        SDKManager.instance.facebookManager.shareScreenshot_error += CallBackshareScreenshot_error;

        SDKManager.instance.supportManager.shareScreenshot_Texture += CallBackScreenshot_done;

        SDKManager.instance.facebookManager.getBestScore_return += CallBackGetBestScore_done;
        SDKManager.instance.facebookManager.getBestScore_error += CallBackGetBestScore_error;

        SDKManager.instance.twitterManager.login_done += login_twitter_done;
        SDKManager.instance.twitterManager.login_error += login_twitter_error;

        SDKManager.instance.twitterManager.tweet_done += tweet_done;
        SDKManager.instance.twitterManager.tweet_error += tweet_error;
    }

    /// <summary>
    /// The gift and spin timers advance every frame. The upgrade timer only advances while a plane
    /// id is stored, and 0 means no upgrade is pending.
    /// </summary>
    private void Update()
    {
        SendGift();
        SendSpin();
        if (Constants.GetPlaneUpgrading() != 0)
        {
            CountDownUpgrade();
        }
    }

    public void OpenPanelLoading()
    {
        panelLoading.SetActive(true);
    }

    /// <summary>
    /// Only acts when the panel is visible, so callbacks that call this twice, or after it is
    /// already closed, do nothing extra. It also stops the loading animation coroutine when one
    /// exists.
    /// </summary>
    public void ClosePanelLoading()
    {
        if (panelLoading.activeInHierarchy)
        {
            panelLoading.SetActive(false);
            if (LoadingSocial.instance != null)
            {
                LoadingSocial.instance.StopCoroutine();
            }
        }
    }

    public void ClosePanelGetFullEnergy()
    {
            if (panelEnoughRecommend.activeInHierarchy)
            {
                panelEnoughRecommend.SetActive(false);
            }
    }

    /// <summary>
    /// The share chooser opens unless the menu reports a click already in progress. It also opens
    /// when no menu is present in the scene.
    /// </summary>
    public void ChoseShare()
    {
        if (MenuEventListener.instance == null || !MenuEventListener.instance.isClick)
        {
            panelChoseShareFeed.SetActive(true);
        }
    }

    public void ClosePanelChoseShare()
    {
        panelChoseShareFeed.SetActive(false);
    }

    public void GetBestScoreFB()
    {
        SDKManager.instance.facebookManager.GetBestScoreOnFacebook();
    }

    /// <summary>
    /// Keeps the larger of the local best score and the Facebook best score, so a lower server
    /// value never overwrites the local one.
    /// </summary>
    private void CallBackGetBestScore_done(int score)
    {
        if (ParaSocial.highScore < score)
        {
            ParaSocial.highScore = score;
        }
    }

    private void CallBackGetBestScore_error(string error)
    {
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    /// <summary>
    /// After a successful login, pulls the best score and then the player's id and avatar.
    /// </summary>
    private void CallBackLoginDone()
    {
        GetBestScoreFB();
        GetIDSocial();
    }

    private void CallBackLoginError(string error)
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    private void CallBackLoginCancel()
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    public void btShare()
    {
        SDKManager.instance.FeedShareParameter(ParaSocial.LINK_CAPTION, ParaSocial.LINK_DESCRIPTION,
            ParaSocial.URLIMAGE);
    }

    /// <summary>
    /// Applies the 10% discount, counts the share for daily missions and refreshes the currency
    /// text. It gives 2 crystals only when GetShareFb still returns 0. SetShareFb runs after that
    /// check, so the first share marks the flag and later shares only show the once-per-day
    /// message.
    /// </summary>
    private void CallBackFeedShareDone()
    {
        Constants.isReduce10Percent = true;
        if (UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        
        SDKManager.instance.LogScreenGoogleAnalytics("Share facebook link");
        // Incremented before UpdateMissionProgress so the mission check sees the new count.
        Constants.socialShareToday++;
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }

        if (MenuEventListener.instance != null)
        {
            MenuEventListener.instance.UpdateText();
        }

        if (SelectLevelControl.instance != null)
        {
            SelectLevelControl.instance.UpdateText();
        }

        if (Constants.GetShareFb() == 0)
        {
            Constants.AddCrystal(2);
            Constants.SaveCrystal();
            if (MenuEventListener.instance != null)
            {
                MenuEventListener.instance.UpdateText();
            }

            if (SelectLevelControl.instance != null)
            {
                SelectLevelControl.instance.UpdateText();
            }

            DialogSocial.instance.ShowDialog("Successful ! you've just received 2 crystals");
        }
        else
        {
            DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
        }
        Constants.SetShareFb();
        // Stores the share time, taken from DateTimeUtil in milliseconds, under "TimeFb".
        PlayerPrefs.SetFloat("TimeFb",DateTimeUtil.GetNistTimeInMilliseconds());
        ClosePanelLoading();
        panelChoseShareFeed.SetActive(false);
    }

    private void CallBackFeedShareCancel()
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    private void CallBackFeedShareError(string error)
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    public void btInviteFB()
    {
        SDKManager.instance.InviteFriends("Play with me!");
    }

    /// <summary>
    /// A normal invite refreshes the missions but changes no counter or currency here.
    /// </summary>
    private void CallBackInviteDone()
    {
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }

        ClosePanelLoading();

        DialogSocial.instance.ShowDialog("Invite Successful!");
    }

    private void CallBackInviteCancel()
    {
        DialogSocial.instance.ShowDialog("Connection error!");
        ClosePanelLoading();
    }

    private void CallBackInviteError(string error)
    {
        DialogSocial.instance.ShowDialog("Connection error!");
        ClosePanelLoading();
    }

    /// <summary>
    /// Asks for ten random friends. The loading panel stays open until the list callback or the
    /// error callback closes it.
    /// </summary>
    public void GetListInviteRandom()
    {
        SDKManager.instance.GetListInviteFriendsRandom(10);
        OpenPanelLoading();
    }

    /// <summary>
    /// At least one friend must be ticked. The id list is kept after sending because
    /// invite_random_done uses its count to size the energy reward.
    /// </summary>
    public void InviteRandom()
    {
        if (listInviteFriendsRandom.Count < 1)
        {
            DialogSocial.instance.ShowDialog("Please chose friend!");
            return;
        }

        SDKManager.instance.InviteFriendsRandom("play with me", listInviteFriendsRandom);
        panelInviteFriendsRandom.SetActive(false);
    }

    /// <summary>
    /// Unticking fires each toggle's onValueChanged listener, which calls AddToListInviteRandom
    /// with false and removes the ids one by one.
    /// </summary>
    public void InviteRandomClose()
    {
        panelInviteFriendsRandom.SetActive(false);
        RemoveAllInviteRandom();
    }

    /// <summary>
    /// The reward depends on the currently selected top tab, Constants.TypeTabTop. Energy, gold and
    /// crystal each pay only once, tracked by the InviteEnergy, InviteGold and InviteCrystal keys
    /// in PlayerPrefs. If the tab's reward was already paid, no dialog is shown.
    /// </summary>
    private void invite_random_done()
    {
        Constants.isReduce10Percent = true;
        if (UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }
        
        SDKManager.instance.LogScreenGoogleAnalytics("Invite Friends");
        Constants.socialFriendInviteToday++;

        if (Constants.TypeTabTop == RewardedAdsType.ENERGY && Constants.GetInviteEnergy() == 0)
        {
            // Five energy per ticked friend, so three ticked friends give 15 energy.
            int energy = listInviteFriendsRandom.Count * 5;
            Constants.AddEnergy(energy);
            Constants.SaveEnergy();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog(energy.ToString() + " energies received !");
            PlayerPrefs.SetInt("InviteEnergy", 1);
        }
        else if (Constants.TypeTabTop == RewardedAdsType.GOLD && Constants.GetInviteGold() == 0)
        {
            Constants.AddCoin(500);
            Constants.SaveCoin();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("500 gold received !");
            PlayerPrefs.SetInt("InviteGold", 1);
        }
        else if (Constants.TypeTabTop == RewardedAdsType.CRYSTAL && Constants.GetInviteCrystal() == 0)
        {
            Constants.AddCrystal(5);
            Constants.SaveCrystal();
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("5 crystals received !");
            PlayerPrefs.SetInt("InviteCrystal", 1);
        }
    }

    private void invite_random_cancel()
    {
        DialogSocial.instance.ShowDialog("Connect Error!");
        ClosePanelLoading();
    }

    /// <summary>
    /// An error closes both panels without showing a dialog.
    /// </summary>
    private void invite_random_error(string s)
    {
        panelInviteFriendsRandom.SetActive(false);
        ClosePanelLoading();
    }

    /// <summary>
    /// Rebuilds the invite panel from the returned friends. Every child of the scroll list is
    /// hidden first, and then one pooled item is shown per friend. The pool array must hold at
    /// least as many slots as friends returned.
    /// </summary>
    private void invite_random_return_list_friends_random(List<UserLeaderBoard> listUser)
    {
        ClosePanelLoading();
        foreach (Transform child in ScoreScrollListInviteRandom.transform)
        {
            child.gameObject.SetActive(false);
        }

        panelInviteFriendsRandom.SetActive(true);
        // This must run before the toggle list is cleared. It unticks the previous toggles, and
        // their listeners then remove the old ids.
        RemoveAllInviteRandom();
        listInviteFriendsRandom.Clear();
        listToggleInviteFriendsRandom.Clear();

        for (int i = 0; i < listUser.Count; i++)
        {
            _listObjItemInvite[i].SetActive(true);
            ItemInviteRandom itemInviteRandom = _listObjItemInvite[i].GetComponent<ItemInviteRandom>();
            listToggleInviteFriendsRandom.Add(itemInviteRandom.btToggle);
            itemInviteRandom.name.text = listUser[i].userName;
            if (listUser[i].avatar != null)
            {
                itemInviteRandom.avatar.sprite = listUser[i].avatar;
            }

            string id = listUser[i].id;
            // Pooled items are reused, so earlier listeners are dropped before a new one is added.
            // Each pass of the loop declares its own id, so every closure captures its own friend.
            itemInviteRandom.btToggle.onValueChanged.RemoveAllListeners();
            itemInviteRandom.btToggle.onValueChanged.AddListener(delegate(bool on)
            {
                AddToListInviteRandom(id, on);
            });
        }
    }

    /// <summary>
    /// Ticking appends the id. Unticking removes every copy of the id from the list.
    /// </summary>
    public void AddToListInviteRandom(string id, bool status)
    {
        if (status)
        {
            listInviteFriendsRandom.Add(id);
        }
        else
        {
            for (int i = 0; i < listInviteFriendsRandom.Count; i++)
            {
                // The index steps back after RemoveAt, so a duplicate right after a removed match
                // is removed too.
                if (listInviteFriendsRandom[i].Equals(id))
                {
                    listInviteFriendsRandom.RemoveAt(i--);
                }
            }
        }
    }

    /// <summary>
    /// Unity's Toggle raises onValueChanged only when the value actually changes, so toggles that
    /// are already on are not added a second time.
    /// </summary>
    public void AddAllInviteRandom()
    {
        for (int i = 0; i < listToggleInviteFriendsRandom.Count; i++)
        {
            listToggleInviteFriendsRandom[i].isOn = true;
        }
    }

    public void RemoveAllInviteRandom()
    {
        for (int i = 0; i < listToggleInviteFriendsRandom.Count; i++)
        {
            listToggleInviteFriendsRandom[i].isOn = false;
        }
    }

    /// <summary>
    /// Unlike the special leaderboard, this sends the request without checking the network first.
    /// </summary>
    public void GetLeaderBoardNormal()
    {
            checkLeaderboardNormal = true;
            SDKManager.instance.GetLeaderBoard(limitRank, ParaSocial.highScore);
            OpenPanelLoading();
    }

    /// <summary>
    /// This flow uses the static ParaSocial.checkLeaderBoardSpecial flag rather than a field.
    /// Without a network connection nothing happens at all.
    /// </summary>
    public void GetleaderBoardSpecial()
    {
        if (SDKManager.instance.CheckNetwork())
        {
            ParaSocial.checkLeaderBoardSpecial = true;
            SDKManager.instance.GetLeaderBoard(limitRank, ParaSocial.highScore);
            OpenPanelLoading();
        }
    }

    public void ClosePanelLeadboard()
    {
        panelLeaderBoard.SetActive(false);
    }

    /// <summary>
    /// The normal and special flags are handled one after the other, so a response can serve both.
    /// The normal branch records the player's rank in rankCurrPlayer, and a later special request
    /// compares its new rank with that value.
    /// </summary>
    private void CallBackLeaderBoardDone(List<UserLeaderBoard> listUser)
    {
        int count = listUser.Count;
        // When more than ten entries come back, the second-to-last entry is overwritten by the
        // last and the list shrinks by one. The player's rank is taken after this trim, so it
        // indexes the list that is shown.
        if (count > 10)
        {
            listUser[count - 2] = listUser[count - 1];
            listUser.RemoveAt(count - 1);
        }
        // Besides returning the player's index, GetRank sets name_player and starts an avatar
        // download, and it runs again further down in this method.
        ParaSocial.rankNow = GetRank(listUser);

        if (checkLeaderboardNormal)
        {
            checkLeaderboardNormal = false;
            panelLeaderBoard.SetActive(true);
            this.listUser = listUser;
            HandlePanelLeaderBoard.instance.ShowLeaderBoard();
            ClosePanelLoading();
            ParaSocial.rankCurrPlayer = ParaSocial.rankNow;
        }

        if (ParaSocial.checkLeaderBoardSpecial)
        {
            // An empty result ends the special flow with no panel shown.
            if (listUser.Count < 1)
            {
                ParaSocial.checkLeaderBoardSpecial = false;
                ClosePanelLoading();
                return;
            }

            ParaSocial.rankTmp = GetRank(listUser);
            // Reorders only when the player moved up (the new index is lower than the stored one)
            // and a stored rank exists; 99 is treated as no stored rank. Otherwise (or when the
            // player is not in the list) the special flow ends with no panel shown.
            if (ParaSocial.rankNow >= 0 && ParaSocial.rankNow < ParaSocial.rankCurrPlayer && ParaSocial.rankCurrPlayer != 99)
            {
                // The player's new entry is saved, the entries below it move up one place, and the
                // saved entry is placed at the old rank. For example, with rankNow 2 and
                // rankCurrPlayer 5, entries 3 to 5 move to 2 to 4 and the player appears at index
                // 5. For adjacent ranks, such as 2 and 3, the two entries simply swap.
                UserLeaderBoard tmp = listUser[ParaSocial.rankNow];
                if (ParaSocial.rankCurrPlayer - ParaSocial.rankNow == 1)
                {
                    listUser[ParaSocial.rankNow] = listUser[ParaSocial.rankNow + 1];
                    listUser[ParaSocial.rankCurrPlayer] = tmp;
                }
                else
                {
                    for (int i = ParaSocial.rankNow; i < ParaSocial.rankCurrPlayer; i++)
                    {
                        listUser[i] = listUser[i + 1];
                    }
                }

                listUser[ParaSocial.rankCurrPlayer] = tmp;
            }

            

            else
            {
                ParaSocial.checkLeaderBoardSpecial = false;
                ClosePanelLoading();
                return;
            }

            this.listUser = listUser;
            // Recomputed after the reorder, so rankNow now points at the player's shown position,
            // which equals rankCurrPlayer.
            ParaSocial.rankNow = GetRank(listUser);
            panelLeaderBoard.SetActive(true);
            HandlePanelLeaderBoard.instance.ShowLeaderBoard();
            ClosePanelLoading();
        }
    }

    /// <summary>
    /// Both request flags are cleared here, so a later successful response opens no panel.
    /// </summary>
    private void CallBackLeaderBoardCancel()
    {
        ParaSocial.checkLeaderBoardSpecial = false;
        checkLeaderboardNormal = false;
        if (panelLoading.activeInHierarchy)
        {
            ClosePanelLoading();
        }

        DialogSocial.instance.ShowDialog("Connection error!");
    }

    /// <summary>
    /// Same reset as a cancel: both flags are cleared and the loading panel is closed if it is
    /// open.
    /// </summary>
    private void CallBackLeaderBoardError(string error)
    {
        ParaSocial.checkLeaderBoardSpecial = false;
        checkLeaderboardNormal = false;
        if (panelLoading.activeInHierarchy)
        {
            ClosePanelLoading();
        }
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    /// <summary>
    /// During gameplay, the score panel is filled and shown before the capture so the total high
    /// score appears in the image. CallBackScreenshot_done hides it again. The capture request is
    /// skipped while the menu reports a click in progress.
    /// </summary>
    public void ScreenShot()
    {
        if (GamePlayEventListener.instance != null)
        {
            txtShareScore.text = Constants.GetTotalHighScore().ToString();
            panelShareScore.SetActive(true);
        }
        if (MenuEventListener.instance == null || !MenuEventListener.instance.isClick)
        {
            SDKManager.instance.TakeScreenshot();
        }
    }

    /// <summary>
    /// Builds a sprite from the whole texture, with its pivot at the bottom-left corner and one
    /// pixel per unit, then opens the share preview.
    /// </summary>
    private void CallBackScreenshot_done(Texture2D texture)
    {
        screenShotTexture = texture;
        panelShareScore.SetActive(false);
        Rect rect = new Rect(0, 0, texture.width, texture.height);
        imageShareFb.sprite = Sprite.Create(texture, rect, new Vector2(0, 0), 1f);
        panelShareShootScreen.SetActive(true);
    }

    public void shareScreenShootFB()
    {
        // Joining the text to an empty string keeps the caption a non-null string.
        SDKManager.instance.ShareScreenshotWithYourImage("" + textInputShareImg.text, screenShotTexture);
        OpenPanelLoading();
    }

    /// <summary>
    /// Adds the round's currentCoin and currentCrystal a second time, which doubles that round's
    /// reward. For example, 300 coins earned become 600. isX2Reward stops the bonus from being paid
    /// twice. Once it is set, later shares only show the success message.
    /// </summary>
    private void X2Reward()
    {
        PanelShareImage.instance.UpdateText();
        if (!Constants.isX2Reward)
        {
            Constants.AddCoin((int) Constants.currentCoin);
            Constants.SaveCoin();
            Constants.AddCrystal((int) Constants.currentCrystal);
            Constants.SaveCrystal();
            DialogSocial.instance.ShowDialog("Successful ! x2 reward");
            Constants.isX2Reward = true;
            if (WinControl.instance != null)
            {
                WinControl.instance.Add2Crystal.SetActive(false);
            }
        }
        else if (Constants.isX2Reward)
        {
            DialogSocial.instance.ShowDialog("Successful !");
        }
    }

    /// <summary>
    /// A screenshot share counts toward screenshotTakenToday when it came from the capture flow,
    /// and toward socialShareToday otherwise. The 2-crystal daily reward is only checked when a
    /// menu is present. SetShareFbImage runs in every case, including during gameplay when no
    /// crystal is given.
    /// </summary>
    private void CallBackshareScreenshot_done()
    {
        Constants.isReduce10Percent = true;
        if (UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }

        SDKManager.instance.LogScreenGoogleAnalytics("Share facebook screenshot");
        if (GamePlayEventListener.instance != null)
        {
            X2Reward();
        }

        if (!Constants.isShareFromCaptureScreenShot)
        {
            Constants.socialShareToday++;
        }
        else
        {
            Constants.screenshotTakenToday++;
        }

        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }

        ClosePanelLoading();
        PlayerPrefs.SetFloat("TimeFbImage", DateTimeUtil.GetNistTimeInMilliseconds());
        if(panelShareShootScreen.activeInHierarchy) panelShareShootScreen.SetActive(false);
        if (MenuEventListener.instance != null)
        {
            if (Constants.GetShareFbImage() == 0)
            {
                    Constants.AddCrystal(2);
                    Constants.SaveCrystal();
                    if (MenuEventListener.instance != null)
                    {
                        MenuEventListener.instance.UpdateText();
                    }

                    if (SelectLevelControl.instance != null)
                    {
                        SelectLevelControl.instance.UpdateText();
                    }

                    DialogSocial.instance.ShowDialog("Successful ! you've just received 2 crystals");
            }
            else
            {
                DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
            }
        }

        Constants.SetShareFbImage();
    }

    private void CallBackshareScreenshot_error(string error)
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
    }

    /// <summary>
    /// Clears the capture-flow flag so the next screenshot share counts as a social share.
    /// </summary>
    public void ClosePanelShareShootScreen()
    {
        Constants.isShareFromCaptureScreenShot = false;
        panelShareShootScreen.SetActive(false);
    }

    /// <summary>
    /// Packs the score, a two-digit level and a two-digit plane id into one integer. For example,
    /// score 1234, level 5 and plane 12 give "1234"+"05"+"12" = 12340512. Values of 100 or more add
    /// an extra digit. int.Parse throws an OverflowException when the digits exceed int.MaxValue,
    /// which happens for any score of 21475 or more.
    /// </summary>
    public void SetScore(int score, int idPlane, int level)
    {
        int packedScore = 0;

        string _idPlane;
        if (idPlane < 10)
        {
            _idPlane = "0" + idPlane.ToString();
        }
        else _idPlane = idPlane.ToString();

        string _level;
        if (level < 10)
        {
            _level = "0" + level.ToString();
        }
        else _level = level.ToString();

        string strPackedScore = score.ToString() + _level + _idPlane;
        packedScore = int.Parse(strPackedScore);
        DataSocial.instance.SetScoreSocial(packedScore);
        if (SDKManager.instance.CheckIsLoginFacebook())
        {
            SDKManager.instance.UpdateScore(packedScore);
        }
    }

    /// <summary>
    /// Tag 1 is a link share and tag 2 an image share. The flag is set before the login check so
    /// login_twitter_done knows the purpose. When the player is already logged in, tag 2 opens
    /// nothing here.
    /// </summary>
    public void TwitterLogin(int tag)
    {
        if (tag == 1)
        {
            isTwitterFeed = true;
        }

        if (tag == 2)
        {
            isTwitterImage = true;
        }

        if (SDKManager.instance.CheckLoginTwitter())
        {
            if (tag == 1)
            {
                panelShareTwitter.SetActive(true);
                if (panelChoseShareFeed.activeInHierarchy) panelChoseShareFeed.SetActive(false);
            }
        }
        else
        {
            SDKManager.instance.LoginTwitter();
        }
    }

    public void TwitterLogout()
    {
        SDKManager.instance.twitterManager.Logout();
    }

    /// <summary>
    /// After login, only a feed share opens its panel. An image share needs another tap on
    /// TweetWithImageByAPI. A pending follow check runs once and its flag is cleared.
    /// </summary>
    private void login_twitter_done()
    {
        if (isTwitterFeed)
        {
            panelChoseShareFeed.SetActive(false);
            panelShareTwitter.SetActive(true);
        }

        if (Constants.isCheckFollow)
        {
            TwitterManager.instance.CheckFollow();
            Constants.isCheckFollow = false;
        }
    }

    private void login_twitter_error(string s)
    {
        DialogSocial.instance.ShowDialog("Connection error!");
        isTwitterFeed = false;
        isTwitterImage = false;
    }

    /// <summary>
    /// The text limit is applied to the typed text plus the share link. For example, with a
    /// 40-character link, at most 100 typed characters fit within the 140-character limit. Empty
    /// input is rejected before the length check.
    /// </summary>
    public void TweetByAPI()
    {
        isTwitterFeed = true;
        string s = null;
        if (textInputShareTwitter.text.Length > 0)
        {
            s = textInputShareTwitter.text + linkShare;
        }
        else
        {
            DialogSocial.instance.ShowDialog("You need enter text !");
            return;
        }

        if (s.Length > 140)
        {
            DialogSocial.instance.ShowDialog("Your text is too long !");
            return;
        }

        OpenPanelLoading();
        SDKManager.instance.PostTweet(s);
    }

    /// <summary>
    /// Both kinds of tweet apply the discount and count toward socialShareToday. After that, only
    /// the matching branch records its time key and checks its own once-per-day crystal flag. For
    /// an image tweet, the crystal check also needs a menu to be present.
    /// </summary>
    private void tweet_done()
    {
        ClosePanelLoading();
        if(panelShareShootScreen.activeInHierarchy) panelShareShootScreen.SetActive(false);
        if(panelShareTwitter.activeInHierarchy) panelShareTwitter.SetActive(false);
        Constants.isReduce10Percent = true;
        if (UIListItem.instance != null)
        {
            UIListItem.instance.ShowReduce10();
            UIListItem.instance.SetCost();
        }

        Constants.socialShareToday++;
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
        if (isTwitterFeed)
        {
            SDKManager.instance.LogScreenGoogleAnalytics("Share twitter link");
            PlayerPrefs.SetFloat("TimeTwitter", DateTimeUtil.GetNistTimeInMilliseconds());
            if (Constants.GetShareTwitter() == 0)
            {
                Constants.AddCrystal(2);
                Constants.SaveCrystal();
                if (MenuEventListener.instance != null)
                {
                    MenuEventListener.instance.UpdateText();
                }

                if (SelectLevelControl.instance != null)
                {
                    SelectLevelControl.instance.UpdateText();
                }

                DialogSocial.instance.ShowDialog("Successful ! you've just received 2 crystals");
            }
            else
            {
                    DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
            }
            Constants.SetShareTwitter();
        }
        else if (isTwitterImage)
        {
            SDKManager.instance.LogScreenGoogleAnalytics("Share twitter image");
            PlayerPrefs.SetFloat("TimeTwitterImage",DateTimeUtil.GetNistTimeInMilliseconds());
            if (GamePlayEventListener.instance != null)
            {
                X2Reward();
            }

            if (MenuEventListener.instance != null)
            {
                if (Constants.GetShareTwitterImage() == 0)
                {
                    Constants.AddCrystal(2);
                    Constants.SaveCrystal();
                    if (MenuEventListener.instance != null)
                    {
                        MenuEventListener.instance.UpdateText();
                    }

                    if (SelectLevelControl.instance != null)
                    {
                        SelectLevelControl.instance.UpdateText();
                    }

                    DialogSocial.instance.ShowDialog("Successful ! you've just received 2 crystals");
                }
                else
                {
                    DialogSocial.instance.ShowDialog("Successful ! you only get crystal one time per day");
                }
            }

            Constants.SetShareTwitterImage();
        }
        isTwitterFeed = false;
        isTwitterImage = false;
    }

    private void tweet_error(string s)
    {
        ClosePanelLoading();
        DialogSocial.instance.ShowDialog("Connection error!");
        isTwitterFeed = false;
        isTwitterImage = false;
    }

    public void ClosePanelTwitterShareFedd()
    {
        panelShareTwitter.SetActive(false);
    }

    /// <summary>
    /// When the player is logged in, the tweet is posted with the stored screenshot and the image
    /// flag is set for the callback. Otherwise it starts a login with tag 2, and the player must
    /// tap again after logging in.
    /// </summary>
    public void TweetWithImageByAPI()
    {
            if (SDKManager.instance.CheckLoginTwitter())
            {
                OpenPanelLoading();
                if (textInputShareImg.text.Length > 0)
                {
                    strShareTwitter = textInputShareImg.text + linkShare;
                }
                else
                {
                    strShareTwitter = linkShare;
                }

                SDKManager.instance.PostTweetWithYourImage(strShareTwitter, screenShotTexture);
                isTwitterImage = true;
            }
            else
            {
                TwitterLogin(2);
            }
    }

    /// <summary>
    /// While counting, elapsed time is compared with TIME_GIFT for the current gift index. Past
    /// that limit, the timer resets, the gift is offered and counting stops until hasReceiveGift is
    /// set elsewhere. That flag restarts counting and moves the index forward, wrapping from
    /// NUMBER_GIFT back to 0. TIME_GIFT therefore needs NUMBER_GIFT + 1 entries.
    /// </summary>
    private void SendGift()
    {
        if (ParaSocial.processCountTime)
        {
            if (ParaSocial.timeCountNow > ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime])
            {
                ParaSocial.timeCountNow = 0;
                if (ParaSocial.giftNumberOfTime < ParaSocial.NUMBER_GIFT + 1)
                {
                    giveGift(ParaSocial.giftNumberOfTime);
                }

                ParaSocial.processCountTime = false;
                ParaSocial.sendGift = true;
            }
            else
            {
                ParaSocial.timeCountNow += Time.deltaTime;

                if (checkActiveSceneGift)
                {
                    // The remaining time is cast to int before dividing. For example, a limit of
                    // 300 with 125.4 seconds elapsed leaves 174, which shows as "02:54".
                    minute = (int) (ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime] - ParaSocial.timeCountNow) / 60;
                    second = (int) (ParaSocial.TIME_GIFT[ParaSocial.giftNumberOfTime] - ParaSocial.timeCountNow) % 60;
                    if (MenuEventListener.instance != null)
                    {
                        if (minute < 10)
                        {
                            strMinute = "0" + minute;
                        }
                        else strMinute = minute.ToString();
                        if (second < 10)
                        {
                            strSecond = "0" + second;
                        }
                        else strSecond = second.ToString();
                    }
                    
                    if (MenuEventListener.instance != null && MenuEventListener.instance.txtTimeGift != null)
                        MenuEventListener.instance.txtTimeGift.text = strMinute + ":" + strSecond;
                }
            }
        }

        if (ParaSocial.hasReceiveGift)
        {
            ParaSocial.hasReceiveGift = false;
            ParaSocial.sendGift = false;
            ParaSocial.processCountTime = true;
            if (ParaSocial.giftNumberOfTime == ParaSocial.NUMBER_GIFT)
            {
                ParaSocial.giftNumberOfTime = 0;
            }
            else
            {
                ParaSocial.giftNumberOfTime++;
            }
        }
    }

    /// <summary>
    /// A coroutine for callers to start. After one second, it offers the gift again if one is ready
    /// but not yet claimed.
    /// </summary>
    public IEnumerator SendGiftStart()
    {
        yield return waitSendGift;
        if (ParaSocial.sendGift)
        {
            giveGift(ParaSocial.giftNumberOfTime);
        }
    }

    /// <summary>
    /// A countSpin of -1 turns the spin timer off and clears its label. Time only accumulates while
    /// countSpin is 0. Past TIME_SPIN, one spin is added and saved, so the timer stops until the
    /// count drops back to 0.
    /// </summary>
    void SendSpin()
    {
        if (Constants.countSpin != -1)
        {
            if (ParaSocial.timeCountNowSpin > ParaSocial.TIME_SPIN)
            {
                ParaSocial.timeCountNowSpin = 0;
                Constants.countSpin++;
                Constants.SetCountSpin(Constants.countSpin);
                if (MenuEventListener.instance != null)
                    MenuEventListener.instance.UpdateTextSpin();
                if (SpinWheel.instance != null)
                    SpinWheel.instance.UpdateText();
            }

            if (Constants.countSpin == 0)
            {
                ParaSocial.timeCountNowSpin += Time.deltaTime;

                minuteSpin = (int) (ParaSocial.TIME_SPIN - ParaSocial.timeCountNowSpin) / 60;
                secondSpin = (int) (ParaSocial.TIME_SPIN - ParaSocial.timeCountNowSpin) % 60;
                if (MenuEventListener.instance != null)
                {
                    if (minuteSpin < 10)
                    {
                        strMinuteSpin = "0" + minuteSpin;
                    }
                    else strMinuteSpin = minuteSpin.ToString();
                    if (secondSpin < 10)
                    {
                        strSecondSpin = "0" + secondSpin;
                    }
                    else strSecondSpin = secondSpin.ToString();
                }

                if (MenuEventListener.instance != null && MenuEventListener.instance.txtTimeSpin != null)
                    MenuEventListener.instance.txtTimeSpin.text = strMinuteSpin + ":" + strSecondSpin;
            }
        }
        else
        {
            if (MenuEventListener.instance != null && MenuEventListener.instance.txtTimeSpin != null)
                MenuEventListener.instance.txtTimeSpin.text = string.Empty;
        }
    }

    /// <summary>
    /// For a fresh start, the saved "TimeUpgrade" value is used if it is nonzero. Otherwise the
    /// duration comes from TIME_UPGRADE at the plane's current level. Plane ids are 1-based, so the
    /// level index uses the id minus one.
    /// </summary>
    void CountDownUpgrade()
    {
        if (isStartTime)
        {
            if (PlayerPrefs.GetInt("TimeUpgrade", 0) == 0)
            {
                startTime = ParaSocial.TIME_UPGRADE[Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1)];
            }
            else
            {
                startTime = PlayerPrefs.GetInt("TimeUpgrade", 0);
            }

            Debug.Log("StartTime:" + startTime);
            isStartTime = false;
        }

        CountUpgrade(Constants.GetPlaneUpgrading(), startTime);

    }

    /// <summary>
    /// Elapsed time is shared through ParaSocial.timeCountUpgrade. Completion uses the same choice
    /// as CountDownUpgrade: the saved "TimeUpgrade" if it is nonzero, otherwise the table value.
    /// The label strings are only rebuilt while UIUpgradeControl exists, and only written while the
    /// wait group is visible.
    /// </summary>
    void CountUpgrade(int plane, int startUpgrade)
    {
        ParaSocial.timeCountUpgrade += Time.deltaTime;

        minuteUpgrade = (int) (startUpgrade - ParaSocial.timeCountUpgrade) / 60;
        secondUpgrade = (int) (startUpgrade - ParaSocial.timeCountUpgrade) % 60;
        if (UIUpgradeControl.instance != null)
        {
            if (minuteUpgrade < 10)
            {
                strMinuteUpgrade = "0" + minuteUpgrade;
            }
            else strMinuteUpgrade = minuteUpgrade.ToString();
            if (secondUpgrade < 10)
            {
                strSecondUpgrade = "0" + secondUpgrade;
            }
            else strSecondUpgrade = secondUpgrade.ToString();
        }

        if (PlayerPrefs.GetInt("TimeUpgrade", 0) != 0 &&
            ParaSocial.timeCountUpgrade >= PlayerPrefs.GetInt("TimeUpgrade", 0))
        {
            UpgradeComplete(plane);
        }
        else if (PlayerPrefs.GetInt("TimeUpgrade", 0) == 0 &&
                 ParaSocial.timeCountUpgrade >= ParaSocial.TIME_UPGRADE[Constants.GetLevelPlane(Constants.GetPlaneUpgrading() - 1)])
        {
            UpgradeComplete(plane);
        }
        
        if (MenuEventListener.instance != null && MenuEventListener.instance.groupWaitUpgrade.activeInHierarchy)
        {
            UIUpgradeControl.instance.txtTimeUpgrade.text = strMinuteUpgrade + ":" + strSecondUpgrade;
        }
    }

    /// <summary>
    /// When the wait screen is visible, UIUpgradeControl's ChangeUgrade coroutine finishes the
    /// upgrade. Otherwise the level is raised here directly and the player's plane level is
    /// refreshed if a game is running. Clearing the upgrading plane stops Update from counting.
    /// isStartTime is not set here, so it must be set true again before the next upgrade can read a
    /// fresh start time.
    /// </summary>
    void UpgradeComplete(int plane)
    {
        ParaSocial.timeCountUpgrade = 0;
        if (MenuEventListener.instance != null && MenuEventListener.instance.groupWaitUpgrade.activeInHierarchy)
        {
            UIUpgradeControl.instance.StartCoroutine(UIUpgradeControl.instance.ChangeUgrade());
            UIUpgradeControl.instance.groupWaitUpgrade.SetActive(false);
            MenuEventListener.instance.panelSkipTime.SetActive(false);
        }
        
        else
        {
            // Plane ids are 1-based and level slots are 0-based, hence the minus one.
            int level = Constants.GetLevelPlane(plane-1) + 1;
            Constants.SetLevelPlane(plane-1, level);
            if (MenuEventListener.instance != null)
            {
                MenuEventListener.instance.groupWaitUpgrade.SetActive(false);
                MenuEventListener.instance.panelSkipTime.SetActive(false);
                MenuEventListener.instance.CheckActive();
            }
            DialogSocial.instance.ShowDialog("'" + Constants.GetNamePlaneUpgrade() + "' upgrade complete!");
            if (GamePlayEventListener.instance != null)
            {
                MyPlaneController.instance.level = Constants.GetLevelPlane((int) Constants.currentPlane - 1);
            }
        }

        Constants.SetPlaneUpgrading(0);
    }

    /// <summary>
    /// Returns the index of the entry whose id matches the logged-in Facebook user, or -1 when the
    /// player is absent. On a match, it also stores the player's name and starts the avatar
    /// download.
    /// </summary>
    private int GetRank(List<UserLeaderBoard> listuserTmp)
    {
        for (int i = 0; i < listuserTmp.Count; i++)
        {
            if (listuserTmp[i].id == SDKManager.instance.facebookManager.idUserAccessToken)
            {
                ParaSocial.name_player = listuserTmp[i].userName;
                StartCoroutine(LoadingAvatar(listuserTmp[i].id));
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// A failed download leaves the avatar unchanged. A successful one replaces DataSocial's avatar
    /// and overwrites the cached file.
    /// </summary>
    private IEnumerator LoadingAvatar(string id)
    {
        WWW www = new WWW(ParaSocial.URL1FB + id + ParaSocial.URL2FB);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        Texture2D texture = new Texture2D(70, 70);
        www.LoadImageIntoTexture(texture);
        DataSocial.instance.avatarPlayer = texture;
        SaveTextureInLocal(texture);
    }

    /// <summary>
    /// An id shorter than two characters counts as missing. If the player is logged in, the id is
    /// requested from the Graph API. Otherwise a login starts, and CallBackLoginDone comes back
    /// here once it succeeds.
    /// </summary>
    public void GetIDSocial()
    {
        if (ParaSocial.id_fb.Length < 2)
        {
            if (FB.IsLoggedIn)
            {
                FB.API("/me?fields=id,name", HttpMethod.GET, SaveIDFB, null);
            }
            else SDKManager.instance.LoginFacebookAllPermission();
        }
        else GetAvatarSocial(ParaSocial.id_fb);
    }

    /// <summary>
    /// Reads the id and name from the raw JSON. A null value becomes an empty string, which
    /// GetIDSocial later treats as a missing id.
    /// </summary>
    private void SaveIDFB(IGraphResult result)
    {
        if (result.Error != null)
        {
            DialogSocial.instance.ShowDialog("Error!");
        }
        else if (!FB.IsLoggedIn)
        {
            DialogSocial.instance.ShowDialog("Error!");
        }
        else
        {
            JsonReader reader = new JsonReader(result.RawResult);

            Dictionary<string, System.Object> data = JsonMapper.ToObject<Dictionary<string, System.Object>>(reader);
            if (data != null)
            {
                if (data.ContainsKey("id"))
                {
                    ParaSocial.id_fb = (data["id"] == null ? string.Empty : data["id"].ToString());
                    GetAvatarSocial(ParaSocial.id_fb);
                }

                if (data.ContainsKey("name"))
                {
                    ParaSocial.name_player = (data["name"] == null ? string.Empty : data["name"].ToString());
                    PanelInfo.instance.namePlayer.text = ParaSocial.name_player;
                }
            }
        }
    }

    public void GetAvatarSocial(string id)
    {
        StartCoroutine(LoadingImg(ParaSocial.URL1FB + id + ParaSocial.URL2FB));
    }

    /// <summary>
    /// No error check is made here. The new sprite only replaces the avatar when one is already
    /// assigned, and the texture is always written to the cache.
    /// </summary>
    private IEnumerator LoadingImg(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(avatarFB);
        if (PanelInfo.instance.imgAvatar.sprite != null)
        {
            PanelInfo.instance.imgAvatar.sprite = Sprite.Create(avatarFB,
                new Rect(0, 0, avatarFB.width, avatarFB.height), Vector2.zero);
        }

        SaveTextureInLocal(avatarFB);
    }

    private bool checkTextureInLocalSocial()
    {
        return FileHandler.isExist(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat");
    }

    /// <summary>
    /// When offline, the avatar comes from the cached PNG if the file exists. When online, it is
    /// fetched again through GetIDSocial.
    /// </summary>
    public void LoadTextureInLocalSocial()
    {
        Texture2D texture = new Texture2D(70, 70);
        if (!SDKManager.instance.CheckNetwork())
        {
            if (checkTextureInLocalSocial())
            {
                texture.LoadImage(FileHandler.readBytes(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat"));
                PanelInfo.instance.imgAvatar.sprite = Sprite.Create(texture,
                    new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
        }
        else
        {
            GetIDSocial();
        }
    }

    private void SaveTextureInLocal(Texture2D texture)
    {
        FileHandler.writeBytes(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat", texture.EncodeToPNG());
    }

    /// <summary>
    /// Removes the four level and plane digits that SetScore packed in. For example, 12340512 /
    /// 10000 = 1234. Stored scores below 999 return -1.
    /// </summary>
    public int GetBestScoreReal()
    {
        int _score = ParaSocial.highScore;
        if (_score < 999)
        {
            return -1;
        }
        else
        {
            _score = _score / 10000;
            return _score;
        }
    }

    /// <summary>
    /// Only the first like ever pays 10 crystals. Later likes show no dialog. The currency text is
    /// refreshed in the menu if one is present, and in the level selector otherwise.
    /// </summary>
    private void CallBackLikeDone()
    {
        if (Constants.GetLikedFacebook() == 0)
        {

            Constants.AddCrystal(10);
            Constants.SaveCrystal();
            if (MenuEventListener.instance != null)
            {
                MenuEventListener.instance.UpdateText();
            }
            else if (SelectLevelControl.instance != null)
            {
                SelectLevelControl.instance.UpdateText();
            }

            DialogSocial.instance.ShowDialog("Like successful ! 10 crystals received");
            Constants.SetLikedFacebook();
            TestLike.instance.CheckLiked();
            Constants.SaveAchievement1(14);
           
        }
    }

    private void CallBackLikeNotDone()
    {
        DialogSocial.instance.ShowDialog("Like not done ! try again");
    }

    private void CallBackLikeError()
    {
        DialogSocial.instance.ShowDialog("Like error ! try again");
    }

    /// <summary>
    /// Chooses between a rewarded video, which gives the shortfall itself, and an in-app package by
    /// tier. Energy below 15 uses video. Gold below 3000 and crystals below 10 use video, and the
    /// higher amounts map to small, medium and ultimate packages. For example, goldEnough 5000
    /// shows the small gold chest.
    /// </summary>
    public void SetInfoEnough(RewardedAdsType type)
    {
        switch (type)
        {
            case RewardedAdsType.ENERGY_ENOUGH:
                imgEnough.sprite = spriteEnergy;
                if (energyEnough >= 15)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH ENERGIES. GET IT NOW?";
                    txtContentEnough1.text = "FULL 100 ENERGIES PACKAGE";
                    txtContentEngouh2.text = "FILL MAX YOUR ENERGIES";
                    txtCostInApp.text = InAppPurchaseController.instance.textEnergyCheap;
                }
                else if(energyEnough <15)
                {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH ENERGIES. GET IT NOW?";
                    txtContentEnough1.text = energyEnough + " ENERGIES PACKAGE";
                    txtContentEngouh2.text = "GIVE " + energyEnough;
                }
                break;

            case RewardedAdsType.GOLD_ENOUGH:
                imgEnough.sprite = spriteGold;
                if (goldEnough < 3000)
                {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = goldEnough + " GOLD PACKAGE";
                    txtContentEngouh2.text = "GIVE " + goldEnough;
                }
                else if (goldEnough >= 3000 && goldEnough < 9000)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "SMALL GOLD CHEST";
                    txtContentEngouh2.text = "GIVE 9000 GOLD";
                    txtCostInApp.text = InAppPurchaseController.instance.textGoldCheap1;
                }
                else if (goldEnough >= 9000 && goldEnough < 20000)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "MEDIUM GOLD CHEST";
                    txtContentEngouh2.text = "GIVE 20000 GOLD";
                    txtCostInApp.text = InAppPurchaseController.instance.textGoldCheap2;
                }
                else if (goldEnough >= 20000)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH GOLD. GET IT NOW?";
                    txtContentEnough1.text = "ULTIMATE GOLD PACKAGE";
                    txtContentEngouh2.text = "GIVE 100000 GOLD";
                    txtCostInApp.text = InAppPurchaseController.instance.textGoldCheap3;
                }
                break;

            case RewardedAdsType.CRYSTAL_ENOUGH:
                imgEnough.sprite = spriteCrystal;
                if (crystalEnough < 10)
                {
                    btnVideo.SetActive(true);
                    btnInApp.SetActive(false);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = crystalEnough + " CRYSTAL PACKAGE";
                    txtContentEngouh2.text = "GIVE " + crystalEnough;
                }
                else if (crystalEnough >= 10 && crystalEnough < 35)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "SMALL CRYSTAL CHEST";
                    txtContentEngouh2.text = "GIVE 35 CRYSTALS";
                    txtCostInApp.text = InAppPurchaseController.instance.textCrystalCheap1;
                }
                else if (crystalEnough >= 35 && crystalEnough < 120)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "MEDIUM CRYSTAL CHEST";
                    txtContentEngouh2.text = "GIVE 120 CRYSTALS";
                    txtCostInApp.text = InAppPurchaseController.instance.textCrystalCheap2;
                }
                else if (crystalEnough >= 120)
                {
                    btnVideo.SetActive(false);
                    btnInApp.SetActive(true);
                    txtTitleEnough.text = "YOU NOT ENOUGH CRYSTALS. GET IT NOW?";
                    txtContentEnough1.text = "ULTIMATE CRYSTAL PACKAGE";
                    txtContentEngouh2.text = "GIVE 300 CRYSTALS";
                    txtCostInApp.text = InAppPurchaseController.instance.textCrystalCheap3;
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same tiers as SetInfoEnough but switches on Constants.TypeTabTop, so that value
    /// must match the type passed to SetInfoEnough. In the video tiers nothing is bought, and the
    /// panel still closes.
    /// </summary>
    public void ClickBuyInApp()
    {
        switch (Constants.TypeTabTop)
        {
            case RewardedAdsType.ENERGY_ENOUGH:
                InAppPurchaseController.instance.BuyEnergyCheap();
                break;

            case RewardedAdsType.GOLD_ENOUGH:
                if (goldEnough >= 3000 && goldEnough < 9000)
                {
                    InAppPurchaseController.instance.BuyGoldCheap1();
                }
                else if (goldEnough >= 9000 && goldEnough < 20000)
                {
                    InAppPurchaseController.instance.BuyGoldCheap2();
                }
                else if (goldEnough >= 20000)
                {
                    InAppPurchaseController.instance.BuyGoldCheap3();
                }
                break;

            case RewardedAdsType.CRYSTAL_ENOUGH:
                if (crystalEnough >= 10 && crystalEnough < 35)
                {
                    InAppPurchaseController.instance.BuyCrystalCheap1();
                }
                else if (crystalEnough >= 35 && crystalEnough < 120)
                {
                    InAppPurchaseController.instance.BuyCrystalCheap2();
                }
                else if (crystalEnough >= 120)
                {
                    InAppPurchaseController.instance.BuyCrystalCheap3();
                }
            break;
        }
        panelEnoughRecommend.SetActive(false);
    }

    /// <summary>
    /// Closes the recommend panel, then shows a rewarded video through the mobile ads singleton.
    /// </summary>
    public void ClickBuyVideo()
    {
        panelEnoughRecommend.SetActive(false);
        Singleton<GoogleMobileAdsDemoScript>.Instance.ShowRewardBasedVideo();
    }
}
