/*
 * Acts as one persistent entry point that forwards game calls to the Facebook, ads, care,
 * analytics, Twitter, screenshot and connection components wired in the inspector. Awake keeps the
 * first instance in the static field and removes any later copy, so other classes reach the shared
 * ConfigLoader and binaryImageNearest through SDKManager.instance. Many methods store their
 * arguments in public fields of this class and then call the target component with no arguments,
 * leaving the stored values on this instance.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.miralio.sdkminigame
{
    public class SDKManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake and null before that, so another component's Awake may find it
        /// unset, depending on script execution order.
        /// </summary>
        public static SDKManager instance;

        public FacebookManager facebookManager;
        [HideInInspector]
        public int newScore;
        public AdsManager adsManager;
        public CareManager careManager;
        public ConnectionManager connectionManager;
        public GoogleAnalytics googleAnalytics;
        public ConfigLoader configLoader;
        public TwitterManager twitterManager;
        public SupportManager supportManager;

        [HideInInspector]
        public byte[] binaryImageNearest;

        public Text status;
        public string nameGame = string.Empty;
        public string iosAppID = string.Empty;
        [HideInInspector]
        public string messageInvite = string.Empty;
        [HideInInspector]
        public string feedShareImageUrl = "https://images.example/android.png";
        [HideInInspector]
        public string feedShareCaption = "Play with me";
        [HideInInspector]
        public string feedShareDes = "Play with me";
        [HideInInspector]
        public string shareFBCaption = string.Empty;
        [HideInInspector]
        public int limitLeaderBoard = 30;
        [HideInInspector]
        public int limitFriendInviteRandom = 10;
        void Awake()
        {
            // Unity's bool conversion treats a destroyed object as false, so a new copy becomes
            // the instance once the old one is gone. A live duplicate, for example from reloading
            // the starting scene, is removed at once together with its whole GameObject.
            if (instance)
                DestroyImmediate(gameObject);
            else
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        public void LoginFacebookAllPermission()
        {
            facebookManager.LoginAllPermission();
        }
        /// <summary>
        /// Stores the score on this instance and then calls FacebookManager.UpdateScore, which
        /// receives no argument.
        /// </summary>
        public void UpdateScore(int score)
        {
            newScore = score;
            facebookManager.UpdateScore();
        }
        /// <summary>
        /// This overload stores the limit and score and triggers a fetch; the parameterless
        /// GetLeaderBoard below returns a list from FacebookManager instead.
        /// </summary>
        public void GetLeaderBoard(int limit, int score)
        {
            newScore = score;
            limitLeaderBoard = limit;
            facebookManager.Leaderboard();
        }
        public void InviteFriends(string msg)
        {
            messageInvite = msg;
            facebookManager.InviteFriends();
        }
        public void GetListInviteFriendsRandom(int limit)
        {
            limitFriendInviteRandom = limit;
            facebookManager.GetListInviteRandom();
        }
        /// <summary>
        /// Only the message is stored on this instance; the chosen ids go straight to InviteRandom.
        /// </summary>
        public void InviteFriendsRandom(string msg, List<string> listInvite)
        {
            messageInvite = msg;
            facebookManager.InviteRandom(listInvite);
        }
        public void ShareScreenshot(string caption)
        {
            shareFBCaption = caption;
            facebookManager.ShareFacebookScreenshot();
        }
        /// <summary>
        /// EncodeToPNG needs a readable texture; its bytes replace binaryImageNearest before the
        /// share call, overriding any earlier screenshot.
        /// </summary>
        public void ShareScreenshotWithYourImage(string caption, Texture2D texture)
        {
            shareFBCaption = caption;
            binaryImageNearest = texture.EncodeToPNG();
            facebookManager.ShareFacebookScreenshot();
        }
        public void FeedShareParameter(string sCaption, string sDesc, string urlImage)
        {
            feedShareCaption = sCaption;
            feedShareDes = sDesc;
            feedShareImageUrl = urlImage;
            facebookManager.FeedShareParameter();
        }

        public bool CheckIsLoginFacebook()
        {
            return facebookManager.CheckLoginFacebook();
        }
        public void GetBestScoreOnFacebook()
        {
            facebookManager.GetBestScoreOnFacebook();
        }
        /// <summary>
        /// These friend and rank queries pass their arguments straight through and return
        /// FacebookManager's result unchanged.
        /// </summary>
        public List<UserLeaderBoard> CheckFriendsBetterScore(int userScore, int numOfFriends)
        {
            return facebookManager.CheckFriendsBetterScore(userScore, numOfFriends);
        }
        public List<UserLeaderBoard> CheckFriendsLessScore(int userScore, int numOfFriends)
        {
            return facebookManager.CheckFriendsLessScore(userScore, numOfFriends);
        }
        public int GetCurrentRank(int score)
        {
            return facebookManager.GetCurrentRank(score);
        }
        public List<UserLeaderBoard> GetLeaderBoard()
        {
            return facebookManager.GetLeaderBoard();
        }

        public void GetAdsFromServer()
        {
           
        }
        public void ShowAds()
        {
        }
        public void SendLogToServerWhenIAPDone(string StoreTransactionId, string StoreName, string ProductId, string ProductName, 
            double ProductPrice, string PurchaseTime, int ProductValue, string ApplicationID, int Quantity)
        {
            connectionManager.SendLogToServerWhenIAPDone(StoreTransactionId, StoreName, ProductId, ProductName, ProductPrice, PurchaseTime, ProductValue, ApplicationID, Quantity);
        }

        /// <summary>
        /// activeInHierarchy is true only when the panel and all its parents are active, so an
        /// inactive parent makes this false.
        /// </summary>
        public bool CheckIsShowAds()
        {
            return adsManager.panel.activeInHierarchy;
        }
        public void CloseAds()
        {
            adsManager.CloseAds();
        }
        /// <summary>
        /// The four trailing arguments are empty strings; only the recipient is fixed.
        /// </summary>
        public void MailToSupport()
        {
            careManager.SendEmail("support@studio.example", string.Empty, string.Empty, string.Empty, string.Empty);
        }
        public void ViewFAQ()
        {
            careManager.ViewFAQ();
        }
        public void LogScreenGoogleAnalytics(string title)
        {
            googleAnalytics.LogScreen(title);
        }

        public void PostTwitterByBrowserWithDefaultLink(string caption, bool isHaveAndroidLink, bool isHaveIOSLink)
        {
            twitterManager.ShareTwitterByBrowserWithDefaultLink(caption, isHaveAndroidLink, isHaveIOSLink);
        }


        public void PostTwitterByBrowserWithYourLink(string caption, string androidLink, string iosLink)
        {
            twitterManager.ShareTwitterByBrowserWithYourLink(caption, androidLink, iosLink);
        }

        public void LoginTwitter()
        {
            twitterManager.LoginTwitter();
        }
        public void EnterPINTwitter(string pin)
        {
            twitterManager.EnterPIN(pin);
        }
        public bool CheckLoginTwitter()
        {
            return twitterManager.CheckLogin();
        }
        public string GetTwitterUsername()
        {
            return twitterManager.GetUsername();
        }
        /// <summary>
        /// The message is written to TwitterManager.tweetMsg before the post call, because neither
        /// Twitter post method takes it as an argument.
        /// </summary>
        public void PostTweet(string msg)
        {
            twitterManager.tweetMsg = msg;
            twitterManager.PostTweet();
        }
        public void PostTweetWithImage(string msg)
        {
            twitterManager.tweetMsg = msg;
            twitterManager.PostTweetWithImage();
        }
        /// <summary>
        /// Unlike PostTweetWithImage, this first replaces binaryImageNearest with this texture's
        /// PNG.
        /// </summary>
        public void PostTweetWithYourImage(string msg, Texture2D texture)
        {
            binaryImageNearest = texture.EncodeToPNG();
            twitterManager.tweetMsg = msg;
            twitterManager.PostTweetWithImage();
        }

        public void TakeScreenshot()
        {
            supportManager.Screenshot();
        }

        public void TakeScreenshotByYourCamera(Camera camera)
        {
            supportManager.ScreenshotByYourCamera(camera);
        }

        /// <summary>
        /// Appends with no separator, so calling it with "a" and then "b" shows "ab"; with no Text
        /// assigned, the call does nothing.
        /// </summary>
        public void ShowDialog(string s)
        {
            if (status != null)
            {
                status.text += s;
            }
        }
        /// <summary>
        /// Synchronous: returns only after ConnectionManager's web probe finishes or fails.
        /// </summary>
        public bool CheckNetwork()
        {
            return connectionManager.CheckNetwork();
        }
    }
}
