/*
 * Wraps the Facebook Unity SDK in a single MonoBehaviour singleton that logs the player in, reads
 * and posts scores, builds a friends leaderboard, shares, invites and checks a page like, and
 * reports each outcome through public listener fields. Most public entry points follow one
 * pattern: when no session or token exists they call FacebookLoginAllPermission with a
 * continuation. That login requests read permissions, waits one real-time second, requests publish
 * permissions, then runs the continuation and fetches the profile. Scores compare
 * SDKManager.instance.newScore against the cached bestScoreOnFacebook and are posted only when
 * higher. The leaderboard, user id, friend count and avatars are kept in PlayerPrefs and in files
 * under persistentDataPath, so Awake can restore them before any network call.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;
using LitJson;
using System.Text;
using SDKMinigame;


namespace com.miralio.sdkminigame
{
    /// <summary>
    /// Awake assigns the static instance without checking for an earlier one, so with several
    /// copies in the scene the last one awakened is the one other code reaches.
    /// </summary>
    public class FacebookManager : MonoBehaviour
    {
        /// <summary>
        /// Null until Awake has run, so code that runs before this component awakes finds no
        /// instance.
        /// </summary>
        public static FacebookManager instance = null;

        /// <summary>
        /// The value -1 means the score has not been fetched yet. GetScore treats any value &gt;= 0
        /// as cached, while GetBestScoreOnFacebook only trusts values &gt; 0, so there a cached 0
        /// still triggers a fresh fetch.
        /// </summary>
        private int bestScoreOnFacebook = -1;
        /// <summary>
        /// Facebook user id of the player. Awake restores it from PlayerPrefs and the profile
        /// callback overwrites it. It is compared against leaderboard row ids to find the player's
        /// own row, and it is the id used when the player's row is added locally.
        /// </summary>
        public string idUserAccessToken = string.Empty;

        /// <summary>
        /// Raw entries from the last /app/scores response, already cut to limitLeaderBoard. Its
        /// Count is one of the targets the picture callbacks test for completion.
        /// </summary>
        private List<object> scoresList;

        #region Share

        private static string[] pattern;

        #endregion


        #region CALLBACK FB

        /// <summary>
        /// Continuation stored by FacebookLoginAllPermission. It runs only after both the read and
        /// the publish login stages succeed, and a newer login request replaces it before the first
        /// finishes.
        /// </summary>
        private Action _actionCb;
        private GameObject _actionCbAchie;
        private FacebookDelegate<IGraphResult> _delegateCb;

        /// <summary>
        /// Listener fields are plain delegates. Every listener call in this class checks for null
        /// first, so any of them can be left unset.
        /// </summary>
        public OnFBListener login_done;
        public OnFBListener login_cancel;
        public OnFBErrorListener login_error;

        public OnFBListener invite_done;
        public OnFBListener invite_cancel;
        public OnFBErrorListener invite_error;

        public OnFBListener invite_random_done;
        public OnFBListener invite_random_cancel;
        public OnFBErrorListener invite_random_error;
        /// <summary>
        /// Receives the invite-random list once the avatar coroutines have filled it up to the
        /// completion count.
        /// </summary>
        public OnFBLeaderBoardListener invite_random_return_list_friends_random;

        public OnFBListener feedshare_done;
        public OnFBListener feedshare_cancel;
        public OnFBErrorListener feedshare_error;

        public OnFBListener leaderboard_cancel;
        public OnFBErrorListener leaderboard_error;
        /// <summary>
        /// Receives listUserInLeaderBoard itself rather than a copy, after it is sorted and saved.
        /// </summary>
        public OnFBLeaderBoardListener leaderboard_done;

        public OnFBListener shareScreenshot_done;
        public OnFBErrorListener shareScreenshot_error;

        /// <summary>
        /// Several paths report through this listener: GetBestScore, the UpdateScore check, the
        /// leaderboard callback when it meets the player's row, and GetBestScoreOnFacebook when it
        /// returns the cached value.
        /// </summary>
        public OnFBReturnIntListener getBestScore_return;
        public OnFBErrorListener getBestScore_error;

        /// <summary>
        /// Unlike the other error listeners, the like listeners carry no message.
        /// </summary>
        public OnFBListener like_done;
        public OnFBListener like_error;
        public OnFBListener like_not_done;

        #endregion

        #region Variable

        /// <summary>
        /// Filled asynchronously by LoadAvatar after the profile request. It stays null until that
        /// picture arrives, so the leaderboard uses avatarDefault in the meantime.
        /// </summary>
        private Texture2D avatarUser;
        public Sprite avatarDefault;
        private string userName = string.Empty;
        private string firstName = string.Empty;
        /// <summary>
        /// Shared by the leaderboard callbacks, GetCurrentRank, the friend comparisons and the save
        /// and load routines. It is sorted by descending score once a fetch completes.
        /// </summary>
        private List<UserLeaderBoard> listUserInLeaderBoard = new List<UserLeaderBoard>();
        /// <summary>
        /// Filled by GetAvatar coroutines in download order. It is cleared at the start of each
        /// invite-random response.
        /// </summary>
        private List<UserLeaderBoard> listUserInviteRandom = new List<UserLeaderBoard>();
        /// <summary>
        /// Pixel width and height requested for each picture, also used as the sprite rectangle.
        /// </summary>
        private int avatarSize = 128;
        /// <summary>
        /// Cap on the rows saved offline. It is also the index at which the GetCurrentRank loops
        /// stop scanning.
        /// </summary>
        private int numOfLBOffline = 10;
        /// <summary>
        /// PlayerPrefs keys for the saved leaderboard string, the user id and the friend count.
        /// </summary>
        private string PLAYER_PREFS_TOP10 = "top10";
        private string PLAYER_PREFS_USERID_ACCESSTOKEN = "useridaccesstoken";
        private string PLAYER_PREFS_NUM_OF_FRIENDS = "numoffriends";
        #endregion

        #region Init, SetInit and OnHideUnity

        /// <summary>
        /// Registers the singleton and starts SDK initialization if needed. It then restores the
        /// cached leaderboard and user id from local storage, so rank and friend queries have data
        /// before any login.
        /// </summary>
        private void Awake()
        {
            instance = this;

            if (!FB.IsInitialized)
            {
                FB.Init(SetInit, OnHideUnity);
            }

            LoadLeaderBoard();
            idUserAccessToken = LoadUserIDAccessToken();
        }

        /// <summary>
        /// Init completion callback. It clears any existing session, so the next public call goes
        /// through the full two-stage login, and then reports an app activation.
        /// </summary>
        private void SetInit()
        {
            FB.LogOut();
            FB.ActivateApp();
        }

        /// <summary>
        /// Pauses game time while the Facebook UI hides the game and restores normal speed when the
        /// game is shown again.
        /// </summary>
        private void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        /// <summary>
        /// On resume it reports activation again, or retries initialization if the SDK is still not
        /// initialized.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus)
            {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    FB.Init(SetInit, OnHideUnity);
                }
            }
        }

        #endregion

        #region Facebook Login
        /// <summary>
        /// First of the two login stages. If the SDK is not ready it reports an error and restarts
        /// initialization instead of waiting, and the continuation is not stored, so the caller has
        /// to retry.
        /// </summary>
        private void FacebookLoginAllPermission(Action actionCb)
        {
            if (FB.IsInitialized)
            {
                _actionCb = actionCb;
                FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends", "user_likes" }, HandleLoginRead);
            }
            else
            {
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
                FB.Init(SetInit, OnHideUnity);
            }
        }

        /// <summary>
        /// A cancel goes to login_cancel and an error to login_error. Success does not call the
        /// publish stage directly but schedules it after a delay.
        /// </summary>
        private void HandleLoginRead(ILoginResult result)
        {
            if (result.Cancelled)
            {
                if (login_cancel != null)
                {
                    login_cancel();
                }
                return;
            }

            if (result == null)
            {
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
            }
            else
            {
                StartCoroutine(DelayLogin());
            }
        }

        /// <summary>
        /// Holds the publish permission request back by one real-time second after the read login
        /// succeeds.
        /// </summary>
        IEnumerator DelayLogin()
        {
            yield return StartCoroutine(WaitForRealSeconds(1.0f));
            FacebookLoginPublish();
        }

        /// <summary>
        /// Polls Time.realtimeSinceStartup each frame, so the wait keeps running even when
        /// OnHideUnity has set timeScale to 0. For example, starting at 10.2 with a time of 1.0 it
        /// yields every frame until the clock reaches 11.2.
        /// </summary>
        IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Second login stage, asking for publish_actions. Like the read stage, on an uninitialized
        /// SDK it reports failure and re-initializes instead of waiting.
        /// </summary>
        private void FacebookLoginPublish()
        {
            Debug.Log("FacebookLoginPublish");
            if (FB.IsInitialized)
            {
                Debug.Log("FacebookLoginPublish send api");
                FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, HandleLoginPublish);
            }
            else
            {
                if (login_error != null)
                {
                    login_error("Login Failed! ");
                }
                Debug.Log("Not Initialized " + FB.IsInitialized);
                FB.Init(SetInit, OnHideUnity);
            }
        }

        /// <summary>
        /// Only on success does the stored continuation run, followed by GetUserInfor, which sets
        /// the user id, userName, the friend count and the avatar. A cancel or an error ends the
        /// chain without calling the continuation.
        /// </summary>
        private void HandleLoginPublish(ILoginResult result)
        {
            Debug.Log("HandleLoginPublish  " + result.RawResult);
            if (result.Cancelled)
            {
                if (login_cancel != null)
                {
                    login_cancel();
                }
                return;
            }

            if (result == null)
            {
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
                Debug.Log("HandleLoginPublish error result null");
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
                Debug.Log("HandleLoginPublish error " + result.Error);
            }
            else
            {
                Debug.Log("HandleLoginPublish done");
                _actionCb();

                GetUserInfor();
            }
        }
        #endregion

        #region Login
        /// <summary>
        /// When a session and token already exist it skips both login stages and reports login_done
        /// at once.
        /// </summary>
        public void LoginAllPermission()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(LoginDone);
            }
            else
            {
                LoginDone();
            }
        }

        private void LoginDone()
        {
            if (login_done != null)
            {
                login_done();
            }
        }
        #endregion

        #region Best Score

        /// <summary>
        /// Checks only for a token here, not FB.IsLoggedIn, before reading the player's own score
        /// entry.
        /// </summary>
        public void GetBestScore()
        {
            if (AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(GetBestScoreCallBack);
            }
            else
            {
                GetBestScoreCallBack();
            }
        }

        void GetBestScoreCallBack()
        {
            FB.API("/me/scores", HttpMethod.GET, GetBestScore_);
        }

        /// <summary>
        /// Every failure reports the same generic message. On success the parsed score replaces the
        /// cached value before listeners receive it.
        /// </summary>
        private void GetBestScore_(IGraphResult result)
        {
            if (result.Cancelled)
            {
                if (getBestScore_error != null)
                {
                    getBestScore_error("GetBestScore Failed!");
                }
                return;
            }

            if (result == null)
            {
                if (getBestScore_error != null)
                {
                    getBestScore_error("GetBestScore Failed!");
                }
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                if (getBestScore_error != null)
                {
                    getBestScore_error("GetBestScore Failed!");
                }
            }
            else
            {
                bestScoreOnFacebook = UtilFacebook.ParseScores(result);
                if (getBestScore_return != null)
                {
                    getBestScore_return(bestScoreOnFacebook);
                }
            }
        }

        #endregion

        #region SetScore

        /// <summary>
        /// Does nothing while logged out; unlike the other public calls it never starts a login.
        /// </summary>
        public void UpdateScore()
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }

            GetScore();
        }

        /// <summary>
        /// Posts newScore only when it beats the best score. With a cached best of 120 and a
        /// newScore of 150, SetScore posts 150 and listeners receive 150, because SetScore has
        /// already updated the cache. With a newScore of 100 nothing is posted or reported. With no
        /// cached value the current score is fetched first.
        /// </summary>
        void GetScore()
        {
            if (bestScoreOnFacebook >= 0) // already get best score
            {
                if (SDKManager.instance.newScore > bestScoreOnFacebook)
                {
                    SetScore();

                    if (getBestScore_return != null)
                    {
                        getBestScore_return(bestScoreOnFacebook);
                    }
                }
            }
            else
            {
                FB.API("/me/scores", HttpMethod.GET, this.GetScore_);
            }
        }

        /// <summary>
        /// Unlike the cached path in GetScore, this reports to listeners whether or not a new score
        /// was posted.
        /// </summary>
        void GetScore_(IGraphResult result)
        {
            bestScoreOnFacebook = UtilFacebook.ParseScores(result);
            if (SDKManager.instance.newScore > bestScoreOnFacebook)
            {
                SetScore();
            }
            if (getBestScore_return != null)
            {
                getBestScore_return(bestScoreOnFacebook);
            }

        }

        /// <summary>
        /// Updates the cache before the request is sent. No callback is passed, so the outcome of
        /// the POST is not observed here.
        /// </summary>
        void SetScore()
        {
            bestScoreOnFacebook = SDKManager.instance.newScore;
            Dictionary<string, string> score = new Dictionary<string, string>() { { "score", SDKManager.instance.newScore.ToString() } };
            FB.API("/me/scores", HttpMethod.POST, null, score);
        }

        #endregion

        #region Update Leader Board

        /// <summary>
        /// Runs the two-stage login first when there is no session or token, then fetches the app's
        /// score list.
        /// </summary>
        public void Leaderboard()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(LeaderboardCallBack);
            }
            else
            {
                LeaderboardCallBack();
            }
        }

        private void LeaderboardCallBack()
        {
            // The limit from SDKManager goes into the query's user.limit(...) field.
            // SetInfoLeaderboard cuts the response again to the same limit.
            FB.API("/app/scores?fields=score,user.limit(" + SDKManager.instance.limitLeaderBoard + ")", HttpMethod.GET, SetInfoLeaderboard);
        }

        /// <summary>
        /// Issues one picture request per entry that has a user, and each picture callback adds one
        /// row, so rows arrive in completion order. The list is sorted, saved and reported only
        /// when the completion test below passes. isHaveThisUserId is a local variable captured by
        /// every callback, so whichever callback meets the player's id sets it for the callback
        /// that completes the list.
        /// </summary>
        void SetInfoLeaderboard(IGraphResult result)
        {
            if (result == null)
            {
                if (leaderboard_error != null)
                {
                    leaderboard_error("result null");
                }
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                if (leaderboard_error != null)
                {
                    leaderboard_error(result.Error);
                }
                return;
            }
            listUserInLeaderBoard.Clear();
            scoresList = ((List<object>)result.ResultDictionary["data"]).Take(SDKManager.instance.limitLeaderBoard).ToList();
            bool isHaveThisUserId = false;
            foreach (object score in scoresList)
            {
                var entry = (Dictionary<string, object>)score;
                if (!entry.ContainsKey("user"))
                {
                    continue;
                }
                var user = (Dictionary<string, object>)entry["user"];

                FB.API(UtilFacebook.GetPictureURL(user["id"].ToString(), avatarSize, avatarSize), HttpMethod.GET, delegate (IGraphResult pictureResult)
                {
                    Sprite ava;
                    // A failed picture still adds the row, without an avatar, so the count can
                    // still reach the completion target.
                    if (pictureResult.Error != null)
                    {
                        listUserInLeaderBoard.Add(new UserLeaderBoard(user["id"].ToString(), user["name"].ToString(), int.Parse(entry["score"].ToString())));
                    }
                    else
                    {
                        ava = Sprite.Create(pictureResult.Texture, new Rect(0, 0, avatarSize, avatarSize), new Vector2(0, 0));
                        listUserInLeaderBoard.Add(new UserLeaderBoard(user["id"].ToString(), user["name"].ToString(), int.Parse(entry["score"].ToString()), ava));
                    }
                    // On the player's own row, its score becomes the cached best and is reported.
                    // If the local newScore is higher, the row is raised and the score is posted.
                    if (AccessToken.CurrentAccessToken.UserId.ToString().Equals(user["id"].ToString()))
                    {
                        isHaveThisUserId = true;
                        bestScoreOnFacebook = listUserInLeaderBoard[listUserInLeaderBoard.Count - 1].score;
                        if (getBestScore_return != null)
                        {
                            getBestScore_return(bestScoreOnFacebook);
                        }
                        if (SDKManager.instance.newScore > bestScoreOnFacebook)
                        {
                            listUserInLeaderBoard[listUserInLeaderBoard.Count - 1].score = SDKManager.instance.newScore;
                            SetScore();
                        }
                    }

                    // Completion test. The list is treated as whole when it holds as many entries
                    // as the response, cut to limitLeaderBoard above, allows. Only the callback
                    // that reaches that count sorts, saves and notifies.
                    if (listUserInLeaderBoard.Count == scoresList.Count || listUserInLeaderBoard.Count == SDKManager.instance.limitLeaderBoard)
                    {
                        listUserInLeaderBoard.Sort((x, y) => y.score.CompareTo(x.score));

                        // When the player was not among the fetched rows, a row is added for them.
                        // If newScore is at least the lowest score, it replaces that last row and
                        // is posted; for example, rows 300, 200, 90 with a newScore of 95 become
                        // 300, 200, 95. Otherwise the row is appended at the bottom and
                        // UpdateScore runs its own fetch and compare.
                        if (!isHaveThisUserId)
                        {
                            // Uses the avatar texture already loaded by LoadAvatar when there is
                            // one, otherwise the default sprite.
                            Sprite avatar = avatarUser != null ? Sprite.Create(avatarUser, new Rect(0, 0, avatarSize, avatarSize), Vector2.zero) : avatarDefault;
                            if (SDKManager.instance.newScore >= listUserInLeaderBoard[listUserInLeaderBoard.Count - 1].score)
                            {
                                listUserInLeaderBoard.RemoveAt(listUserInLeaderBoard.Count - 1);
                                listUserInLeaderBoard.Add(new UserLeaderBoard(idUserAccessToken, userName, SDKManager.instance.newScore, avatar));

                                listUserInLeaderBoard.Sort((x, y) => y.score.CompareTo(x.score));
                                SetScore();
                            }
                            else
                            {
                                listUserInLeaderBoard.Add(new UserLeaderBoard(idUserAccessToken, userName, SDKManager.instance.newScore, avatar));
                                UpdateScore();
                            }
                        }

                        // Persists at most numOfLBOffline rows and their avatars before listeners
                        // receive the list.
                        SaveLeaderBoard();
                        if (leaderboard_done != null)
                        {
                            leaderboard_done(listUserInLeaderBoard);
                        }
                    }

                });
            }
        }

        /// <summary>
        /// Raises the player's row to newScore when that is higher, re-sorts the shared list in
        /// place, and returns a 1-based rank. It returns 0 when the player's id is not among the
        /// first numOfLBOffline + 1 rows. For example, rows 300, player 100, 90 with a newScore of
        /// 250 become 300, 250, 90, and the method returns 2.
        /// </summary>
        public int GetCurrentRank(int newScore)
        {
            for (int i = 0; i < listUserInLeaderBoard.Count; i++)
            {
                if (listUserInLeaderBoard[i].id.Equals(idUserAccessToken) && newScore > listUserInLeaderBoard[i].score)
                {
                    listUserInLeaderBoard[i].score = newScore;
                    break;
                }
                else
                {
                    if (i == numOfLBOffline)
                    {
                        break;
                    }
                }
            }

            listUserInLeaderBoard.Sort((x, y) => y.score.CompareTo(x.score));

            for (int i = 0; i < listUserInLeaderBoard.Count; i++)
            {
                if (idUserAccessToken.Equals(listUserInLeaderBoard[i].id))
                {
                    return i + 1;
                }
                else
                {
                    if (i == numOfLBOffline)
                    {
                        break;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later sorts and score changes.
        /// </summary>
        public List<UserLeaderBoard> GetLeaderBoard()
        {
            return listUserInLeaderBoard;
        }

        /// <summary>
        /// Writes rows as id|userName|score joined by ';', stopping after numOfLBOffline rows with
        /// no trailing separator; for example, two rows give id1|name1|300;id2|name2|200. Each
        /// row's avatar texture is written to a file named after its id.
        /// </summary>
        private void SaveLeaderBoard()
        {
            string save = string.Empty;
            for (int i = 0; i < listUserInLeaderBoard.Count; i++)
            {
                save += listUserInLeaderBoard[i].id + "|" + listUserInLeaderBoard[i].userName + "|" + listUserInLeaderBoard[i].score;
                SaveTextureInLocal(listUserInLeaderBoard[i].avatar.texture, listUserInLeaderBoard[i].id);

                if (i == numOfLBOffline - 1 || i == listUserInLeaderBoard.Count - 1)
                {
                    break;
                }
                save += ";";
            }

            SaveTOPLB(save);
        }

        /// <summary>
        /// Parses the format SaveLeaderBoard writes and skips any piece that does not split into
        /// exactly three fields. Avatars come from the saved files, or from the default sprite's
        /// texture when no file exists.
        /// </summary>
        private void LoadLeaderBoard()
        {
            string load = LoadTOPLB();
            listUserInLeaderBoard.Clear();
            if (!string.IsNullOrEmpty(load))
            {
                string[] arrData = load.Split(';');
                for (int i = 0; i < arrData.Length; i++)
                {
                    string[] userData = arrData[i].Split('|');
                    if (userData.Length != 3)
                    {
                        continue;
                    }

                    Sprite ava = Sprite.Create(LoadTextureInLocal(userData[0]), new Rect(0, 0, avatarSize, avatarSize), Vector2.zero);
                    listUserInLeaderBoard.Add(new UserLeaderBoard(userData[0], userData[1], int.Parse(userData[2]), ava));
                }
            }
        }

        /// <summary>
        /// Walks up from the bottom row, collecting up to numOfFriends other players who scored
        /// higher. In the descending list this puts the nearest scores above the player first. A
        /// count of 0 returns an empty list, and a negative count never reaches zero, so every
        /// match is collected.
        /// </summary>
        public List<UserLeaderBoard> CheckFriendsBetterScore(int userScore, int numOfFriends)
        {
            List<UserLeaderBoard> userLeaderBoard = new List<UserLeaderBoard>();
            for (int i = listUserInLeaderBoard.Count - 1; i >= 0; i--)
            {
                if (numOfFriends == 0)
                {
                    break;
                }

                if (listUserInLeaderBoard[i].score > userScore && !listUserInLeaderBoard[i].id.Equals(idUserAccessToken))
                {
                    userLeaderBoard.Add(listUserInLeaderBoard[i]);
                    numOfFriends--;
                }
            }
            return userLeaderBoard;
        }

        /// <summary>
        /// Mirrors CheckFriendsBetterScore from the top of the list, collecting the highest of the
        /// lower scores first, skipping the player's own row.
        /// </summary>
        public List<UserLeaderBoard> CheckFriendsLessScore(int userScore, int numOfFriends)
        {
            List<UserLeaderBoard> userLeaderBoard = new List<UserLeaderBoard>();
            for (int i = 0; i < listUserInLeaderBoard.Count; i++)
            {
                if (numOfFriends == 0)
                {
                    break;
                }

                if (listUserInLeaderBoard[i].score < userScore && !listUserInLeaderBoard[i].id.Equals(idUserAccessToken))
                {
                    userLeaderBoard.Add(listUserInLeaderBoard[i]);
                    numOfFriends--;
                }
            }
            return userLeaderBoard;
        }

        #endregion

        #region Facebook Share With Screenshot

        /// <summary>
        /// Runs the two-stage login first when needed, then uploads the screenshot.
        /// </summary>
        public void ShareFacebookScreenshot()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(ShareFacebookCallBack);
            }
            else
            {
                ShareFacebookCallBack();
            }
        }

        /// <summary>
        /// Sends the image bytes held by SDKManager as a multipart form, with the caption in the
        /// name field, to the player's photos.
        /// </summary>
        private void ShareFacebookCallBack()
        {
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", SDKManager.instance.binaryImageNearest, "barcrawling.png");
            wwwForm.AddField("name", SDKManager.instance.shareFBCaption);
            FB.API("me/photos", HttpMethod.POST, HandleShareScreenshot, wwwForm);
        }

        /// <summary>
        /// Checks null first, then error; anything else counts as done.
        /// </summary>
        void HandleShareScreenshot(IGraphResult result)
        {
            if (result == null)
            {
                if (shareScreenshot_error != null)
                {
                    shareScreenshot_error("result null");
                }
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                if (shareScreenshot_error != null)
                {
                    shareScreenshot_error(result.Error);
                }
            }
            else
            {
                if (shareScreenshot_done != null)
                {
                    shareScreenshot_done();
                }
            }
        }
        #endregion
        #region  Invite

        /// <summary>
        /// Runs the two-stage login first when needed, then opens the invite dialog.
        /// </summary>
        public void InviteFriends()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(Invite_);
            }
            else
            {
                Invite_();
            }
        }

        private void Invite_()
        {
            // No recipient list is passed, so recipients are chosen inside the SDK dialog.
            FB.AppRequest(
               message: SDKManager.instance.messageInvite,
               title: SDKManager.instance.nameGame,
               callback: callBackInvite);
        }

        /// <summary>
        /// Checks null first, then error, then cancelled. The SDK's error text is replaced by a
        /// fixed connection message.
        /// </summary>
        private void callBackInvite(IAppRequestResult result)
        {
            if (result != null)
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    if (invite_error != null)
                    {
                        invite_error("Error \n Please check your connection!");
                    }
                    return;
                }
                else
                {
                    if (!result.Cancelled)
                    {
                        if (invite_done != null)
                        {
                            invite_done();
                        }
                    }
                    else
                    {
                        if (invite_cancel != null)
                        {
                            invite_cancel();
                        }
                    }
                }
            }
            else
            {
                if (invite_error != null)
                {
                    invite_error("result null");
                }
            }
        }
        #endregion
        #region Invite Random

        /// <summary>
        /// Runs the two-stage login first when needed, then fetches invitable friends.
        /// </summary>
        public void GetListInviteRandom()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(GetListInviteRandom_);
            }
            else
            {
                GetListInviteRandom_();
            }
        }

        /// <summary>
        /// Uses the friend count saved by the profile callback, so it reports an error until a
        /// profile fetch has stored a positive count. A count of 250 or more requests only 20
        /// entries; a smaller count, for example 40, requests exactly that many.
        /// </summary>
        private void GetListInviteRandom_()
        {
            int numOfFriends = LoadNumOfFriends();
            if (numOfFriends <= 0)
            {
                if (invite_random_error != null)
                {
                    invite_random_error("Friends cannot found!");
                }
                return;
            }

            if (numOfFriends >= 250)
            {
                FB.API("me/invitable_friends?fields=id,name,picture.width(128).height(128)&limit=20", HttpMethod.GET, GetListInviteRandomCallBack);
            }
            else
            {
                FB.API("me/invitable_friends?fields=id,name,picture.width(128).height(128)&limit=" + numOfFriends, HttpMethod.GET, GetListInviteRandomCallBack);
            }
        }

        /// <summary>
        /// Picks a random contiguous window of up to limitFriendInviteRandom friends. For example,
        /// 30 friends with a limit of 10 give a start of 0 to 19, because integer Random.Range
        /// excludes its upper bound, so the window never runs past the end.
        /// </summary>
        private void GetListInviteRandomCallBack(IGraphResult result)
        {
            if (result == null)
            {
                if (invite_random_error != null)
                {
                    invite_random_error("result null");
                }
                return;
            }

            if (!string.IsNullOrEmpty(result.Error))
            {
                if (invite_random_error != null)
                {
                    invite_random_error(result.Error);
                }
                return;
            }

            listUserInviteRandom.Clear();
            List<object> listAllFriends = (List<object>)result.ResultDictionary["data"];
            int randStart = 0;

            if (listAllFriends.Count > SDKManager.instance.limitFriendInviteRandom)
            {
                randStart = UnityEngine.Random.Range(0, listAllFriends.Count - SDKManager.instance.limitFriendInviteRandom);
            }

            // At most limitFriendInviteRandom entries from the offset get an avatar coroutine.
            // Entries without a name are skipped.
            for (int i = randStart; i < listAllFriends.Count && i < randStart + SDKManager.instance.limitFriendInviteRandom; i++)
            {
                var entry = (Dictionary<string, object>)listAllFriends[i];

                if (!entry.ContainsKey("name"))
                {
                    continue;
                }
                string entryId = entry["id"].ToString();
                string entryName = entry["name"].ToString();

                string pictureUrl = string.Empty;
                var pictureDic = entry["picture"] as Dictionary<string, object>;

                // A missing data or url key leaves pictureUrl empty, and the download is still
                // attempted with it.
                if (pictureDic.ContainsKey("data"))
                {
                    var dataDic = pictureDic["data"] as Dictionary<string, object>;
                    if (dataDic.ContainsKey("url"))
                    {
                        pictureUrl = dataDic["url"].ToString();
                    }
                }
                // Passes the full response count so each coroutine can run the completion test
                // itself.
                StartCoroutine(GetAvatar(entryId, entryName, pictureUrl, listAllFriends.Count));
            }
        }

        /// <summary>
        /// Downloads one friend picture and adds a row even when the download fails, using
        /// avatarDefault then. A picture narrower than avatarSize is cut to a square of its own
        /// width. The list is reported when its count reaches either the response size or the
        /// limit.
        /// </summary>
        IEnumerator GetAvatar(string id, string name, string urlAvatar, int numOfListFriendsResponse)
        {
            WWW picture = new WWW(urlAvatar);
            yield return picture;
            if (picture.error != null)
            {
                listUserInviteRandom.Add(new UserLeaderBoard(id, name, avatarDefault));
            }
            else
            {
                Sprite ava;
                if (picture.texture.width >= avatarSize)
                {
                    ava = Sprite.Create(picture.texture, new Rect(0, 0, avatarSize, avatarSize), new Vector2(0, 0));
                }
                else
                {
                    ava = Sprite.Create(picture.texture, new Rect(0, 0, picture.texture.width, picture.texture.width), new Vector2(0, 0));
                }
                listUserInviteRandom.Add(new UserLeaderBoard(id, name, ava));
            }

            if (listUserInviteRandom.Count == numOfListFriendsResponse || listUserInviteRandom.Count == SDKManager.instance.limitFriendInviteRandom)
            {
                if (invite_random_return_list_friends_random != null)
                {
                    invite_random_return_list_friends_random(listUserInviteRandom);
                }
            }
        }

        /// <summary>
        /// Sends app requests straight to the given ids. A null or empty list is reported as an
        /// error without any SDK call.
        /// </summary>
        public void InviteRandom (List<string> listId)
        {
            if (listId == null || listId.Count <= 0)
            {
                if (invite_random_error != null)
                {
                    invite_random_error("List invite null!");
                }
                return;
            }

            FB.AppRequest(
               message: SDKManager.instance.messageInvite,
               to: listId,
               title: SDKManager.instance.nameGame,
               callback: callBackInviteRandom);
        }

        /// <summary>
        /// Uses the same null, error, cancelled order as callBackInvite, but reports through the
        /// invite-random listeners.
        /// </summary>
        private void callBackInviteRandom(IAppRequestResult result)
        {
            if (result != null)
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    if (invite_random_error != null)
                    {
                        invite_random_error("Error \n Please check your connection!");
                    }
                    return;
                }
                else
                {
                    if (!result.Cancelled)
                    {
                        if (invite_random_done != null)
                        {
                            invite_random_done();
                        }
                    }
                    else
                    {
                        if (invite_random_cancel != null)
                        {
                            invite_random_cancel();
                        }
                    }
                }
            }
            else
            {
                if (invite_random_error != null)
                {
                    invite_random_error("result null");
                }
            }
        }
        #endregion
        #region FeedShare With Parameter

        /// <summary>
        /// Runs the two-stage login first when needed, then opens the feed share.
        /// </summary>
        public void FeedShareParameter()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(_FeedShare);
            }
            else
            {
                _FeedShare();
            }
        }

        /// <summary>
        /// Both branches share a store link built from Application.identifier. The image URI is
        /// passed only when SDKManager provides one, and is null otherwise.
        /// </summary>
        private void _FeedShare()
        {
            if (String.IsNullOrEmpty(SDKManager.instance.feedShareImageUrl))
            {
                Uri uri = new Uri("https://play.google.com/store/apps/details?id=" + Application.identifier);
                FB.FeedShare(
                       string.Empty,
                       uri,
                       SDKManager.instance.nameGame,
                       SDKManager.instance.feedShareCaption,
                       SDKManager.instance.feedShareDes,
                       null,
                       string.Empty,
                       HandleFeedShare);
            }
            else
            {
                Uri uri = new Uri("https://play.google.com/store/apps/details?id=" + Application.identifier);
                FB.FeedShare(
                    string.Empty,
                    uri,
                    SDKManager.instance.nameGame,
                    SDKManager.instance.feedShareCaption,
                    SDKManager.instance.feedShareDes,
                    new Uri(SDKManager.instance.feedShareImageUrl),
                    string.Empty,
                       HandleFeedShare);
            }
        }

        /// <summary>
        /// Error is checked before Cancelled, so a result that carries an error is reported as an
        /// error even if it was also cancelled.
        /// </summary>
        void HandleFeedShare(IShareResult result)
        {
            if (result == null)
            {
                if (feedshare_error != null)
                {
                    feedshare_error("result null");
                }
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                if (feedshare_error != null)
                {
                    feedshare_error(result.Error);
                }
            }
            else if (!result.Cancelled)
            {
                if (feedshare_done != null)
                {
                    feedshare_done();
                }
            }
            else
            {
                if (feedshare_cancel != null)
                {
                    feedshare_cancel();
                }
            }
        }

        #endregion

        /// <summary>
        /// Also called at the end of a successful login to refresh the profile.
        /// </summary>
        public void GetUserInfor()
        {
            GetUserInforCallBack();
        }

        private void GetUserInforCallBack()
        {

            // friends.limit(0) asks for no friend entries; the handler reads only the summary's
            // total_count.
            FB.API("/me?fields=id,name,age_range,email,gender,timezone,first_name,friends.limit(0)", HttpMethod.GET, GetUserInforCallBack_);
        }

        /// <summary>
        /// The avatar request and the stored user id run before the result is checked, so they
        /// happen even when the profile request fails. Each profile field is copied to MemberInfor
        /// with null mapped to an empty string. userName and firstName are kept for the leaderboard
        /// and the getters.
        /// </summary>
        private void GetUserInforCallBack_(IGraphResult result)
        {
            LoadAvatar();
            idUserAccessToken = AccessToken.CurrentAccessToken.UserId;
            SaveUserIDAccessToken();
            if (result == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                return;
            }
            var profile = result.ResultDictionary;

            MemberInfor memberInfor = new MemberInfor();

            if (profile != null)
            {
                if (profile.ContainsKey("id"))
                {
                    memberInfor.ProvideId = profile["id"] == null ? string.Empty : profile["id"].ToString();
                }

                if (profile.ContainsKey("email"))
                {
                    memberInfor.Email = profile["email"] == null ? string.Empty : profile["email"].ToString();
                }

                if (profile.ContainsKey("name"))
                {
                    memberInfor.Name = profile["name"] == null ? string.Empty : profile["name"].ToString();
                    userName = memberInfor.Name;
                }

                if (profile.ContainsKey("gender"))
                {
                    memberInfor.Gender = profile["gender"] == null ? string.Empty : profile["gender"].ToString();
                }

                if (profile.ContainsKey("timezone"))
                {
                    memberInfor.TimeZone = profile["timezone"] == null ? string.Empty : profile["timezone"].ToString();
                }

                if (profile.ContainsKey("first_name"))
                {
                    firstName = profile["first_name"] == null ? string.Empty : profile["first_name"].ToString();                    
                }

                memberInfor.UserOS = (byte)UtilSDK.CheckOS();
                memberInfor.DeviceId = Constants.GetAndroidID();

                memberInfor.Provide = "facebook";

                // AgeRange is written as min-max, with an empty side when a bound is absent; for
                // example, only a min of 21 gives 21-.
                if (profile.ContainsKey("age_range") && profile["age_range"] != null)
                {
                    var ageRangeDic = profile["age_range"] as Dictionary<string, object>;
                    string min = string.Empty;
                    string max = string.Empty;
                    if (ageRangeDic.ContainsKey("min"))
                    {
                        min = ageRangeDic["min"] == null ? string.Empty : ageRangeDic["min"].ToString();
                    }
                    if (ageRangeDic.ContainsKey("max"))
                    {
                        max = ageRangeDic["max"] == null ? string.Empty : ageRangeDic["max"].ToString();
                    }
                    memberInfor.AgeRange = min + "-" + max;

                }


                // The total count is saved for GetListInviteRandom, which sizes its request from
                // it.
                if (profile.ContainsKey("friends"))
                {
                    var friendsDic = profile["friends"] as Dictionary<string, object>;
                    if (friendsDic.ContainsKey("summary"))
                    {
                        var countFriendsDic = friendsDic["summary"] as Dictionary<string, object>;
                        if (countFriendsDic.ContainsKey("total_count"))
                        {
                            int numOfFriends = int.Parse(countFriendsDic["total_count"].ToString());
                            SaveNumOfFriends(numOfFriends);
                        }
                    }
                }

                // Sent only when the profile dictionary is present.
                SendMemberInfor(memberInfor);
            }
            else
            {
                return;
            }
        }

        private void SendMemberInfor(MemberInfor memberInfor)
        {

            // Builds a JSON POST with BestHTTP to the configured URL, with the API key and the
            // application identifier as headers. The body is the LitJson serialization, encoded as
            // ASCII bytes. The response callback is empty, so the reply is not checked.
            BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(SDKManager.instance.configLoader.urlSendMemberInfor), BestHTTP.HTTPMethods.Post, CallBackRequest);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("X-API-KEY", SDKManager.instance.configLoader.apiKey);
            request.AddHeader("APP-ID", Application.identifier);
            JsonWriter writer = new JsonWriter();
            JsonMapper.ToJson(memberInfor, writer);
            request.RawData = Encoding.ASCII.GetBytes(writer.ToString());
            request.Send();

        }

        private void CallBackRequest(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse resp)
        {
        }

        /// <summary>
        /// Sets avatarUser from the picture response's texture whenever it arrives; until then
        /// avatarUser keeps its previous value.
        /// </summary>
        private void LoadAvatar()
        {
            // fcb me picture
            FB.API(UtilFacebook.GetPictureURL(AccessToken.CurrentAccessToken.UserId.ToString(), avatarSize, avatarSize), HttpMethod.GET, delegate (IGraphResult result)
            {

                avatarUser = result.Texture;
            });

        }

        #region Txture to Data

        /// <summary>
        /// Avatar files are kept at persistentDataPath/image_&lt;id&gt;.dat.
        /// </summary>
        private bool checkTextureInLocal(string textureId)
        {
            return FileHandler.isExist(Application.persistentDataPath + "/" + "image_" + textureId + ".dat");
        }

        /// <summary>
        /// When no file exists it returns avatarDefault's texture itself; otherwise it decodes the
        /// stored PNG bytes into a new texture.
        /// </summary>
        private Texture2D LoadTextureInLocal(string textureId)
        {
            Texture2D texture = new Texture2D(avatarSize, avatarSize);
            if (!checkTextureInLocal(textureId))
            {
                return avatarDefault.texture;
            }

            texture.LoadImage(FileHandler.readBytes(Application.persistentDataPath + "/" + "image_" + textureId + ".dat"));
            return texture;
        }

        /// <summary>
        /// Stores the texture as PNG bytes under the id-based file name that LoadTextureInLocal
        /// reads.
        /// </summary>
        private void SaveTextureInLocal(Texture2D texture, string textureId)
        {
            FileHandler.writeBytes(Application.persistentDataPath + "/" + "image_" + textureId + ".dat", texture.EncodeToPNG());
        }


        #endregion
        public bool CheckLoginFacebook()
        {
            return FB.IsLoggedIn;
        }
        /// <summary>
        /// Reuses the cache only when it is above zero. A value of 0 or the initial -1 starts a
        /// fetch, which can begin a login.
        /// </summary>
        public void GetBestScoreOnFacebook()
        {
            if (bestScoreOnFacebook > 0)
            {
                if (getBestScore_return != null)
                {
                    getBestScore_return(bestScoreOnFacebook);
                }
            }
            else
            {
                GetBestScore();
            }
        }

        public string GetUserName()
        {
            return userName;
        }

        public string GetFirstName()
        {
            return firstName;
        }

        public Texture2D GetAvatar()
        {
            return avatarUser;
        }

        /// <summary>
        /// Stores the user id taken from the current access token, not the token itself.
        /// </summary>
        private void SaveUserIDAccessToken()
        {
            PlayerPrefs.SetString(PLAYER_PREFS_USERID_ACCESSTOKEN, idUserAccessToken);
        }

        private string LoadUserIDAccessToken()
        {
            return PlayerPrefs.GetString(PLAYER_PREFS_USERID_ACCESSTOKEN, string.Empty);
        }

        private void SaveNumOfFriends(int numOfFriends)
        {
            PlayerPrefs.SetInt(PLAYER_PREFS_NUM_OF_FRIENDS, numOfFriends);
        }

        /// <summary>
        /// Defaults to 0, which makes GetListInviteRandom report an error.
        /// </summary>
        private int LoadNumOfFriends()
        {
            return PlayerPrefs.GetInt(PLAYER_PREFS_NUM_OF_FRIENDS, 0);
        }

        private void SaveTOPLB(string data)
        {
            PlayerPrefs.SetString(PLAYER_PREFS_TOP10, data);
        }

        private string LoadTOPLB()
        {
            return PlayerPrefs.GetString(PLAYER_PREFS_TOP10, string.Empty);
        }


        /// <summary>
        /// Runs the two-stage login first when needed, then checks the like.
        /// </summary>
        public void LikeFanPage()
        {
            if (!FB.IsLoggedIn || AccessToken.CurrentAccessToken == null)
            {
                FacebookLoginAllPermission(LikeFanPageCallBack);
            }
            else
            {
                LikeFanPageCallBack();
            }
        }

        private void LikeFanPageCallBack()
        {
            // Asks the Graph API whether the player likes one fixed page id.
            FB.API("/me/likes/1724989384407159", HttpMethod.GET, SetInforLikeFanPage);
        }

        /// <summary>
        /// A like counts only when the data list holds exactly one entry. An empty list, or any
        /// other count, goes to like_not_done.
        /// </summary>
        private void SetInforLikeFanPage(IGraphResult result)
        {
            if (result == null)
            {
                if (like_error != null)
                {
                    like_error();
                }
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                if (like_error != null)
                {
                    like_error();
                }
                return;
            }

            List<object> listLikeResult = (List<object>)result.ResultDictionary["data"];
            if (listLikeResult != null && listLikeResult.Count == 1)
            {
                if (like_done != null)
                {
                    like_done();
                }
            }
            else
            {
                if (like_not_done != null)
                {
                    like_not_done();
                }
            }
        }
    }
}
