/*
 * Runs a PIN-based Twitter sign-in inside an embedded web view, keeps the resulting access token
 * in PlayerPrefs, and uses it to post tweets or check a follow relationship. LoginTwitter fetches
 * a request token, and OnRequestTokenCallback loads the authorization page. LoadCompleted then
 * injects a script that reads the first code element, and any non-empty result goes to EnterPIN to
 * be exchanged for an access token. m_RequestTokenResponse and m_AccessTokenResponse carry state
 * between these callbacks. Start must run first because it sets instance, loads the saved user and
 * wires the web view events, and outcomes reach callers only through the public listener
 * delegates.
 */
namespace com.miralio.sdkminigame {
    using System.Collections.Generic;
    using UnityEngine;

    public class TwitterManager : MonoBehaviour {
        /// <summary>
        /// Set in Start, so callers can reach the component statically once Start has run.
        /// </summary>
        public static TwitterManager instance;
        public UniWebView _webView;
        /// <summary>
        /// Both keys must be non-empty for LoginTwitter and CheckLogin to proceed, and every
        /// TwitterAPI call here sends them.
        /// </summary>
        public string CONSUMER_KEY;
        public string CONSUMER_SECRET;
        /// <summary>
        /// PlayerPrefs keys for the four access-token fields. They are written on a successful
        /// login, blanked on Logout and read back by LoadTwitterUserInfo.
        /// </summary>
        private static string PLAYER_PREFS_TWITTER_USER_ID = "TwitterUserID";
        private static string PLAYER_PREFS_TWITTER_USER_SCREEN_NAME = "TwitterUserScreenName";
        private static string PLAYER_PREFS_TWITTER_USER_TOKEN = "TwitterUserToken";
        private static string PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET = "TwitterUserTokenSecret";
        /// <summary>
        /// Holds the request token from the first OAuth step. EnterPIN reads its Token, so EnterPIN
        /// must follow a successful OnRequestTokenCallback.
        /// </summary>
        private TwitterRequestTokenResponse m_RequestTokenResponse;
        /// <summary>
        /// Created in Start from PlayerPrefs, replaced on a successful login, and reloaded with
        /// empty fields on Logout.
        /// </summary>
        private TwitterAccessTokenResponse m_AccessTokenResponse;
        public OnTwitterListener login_done;
        public OnTwitterListener login_cancel;
        public OnTwitterErrorListener login_error;
        public OnTwitterListener tweet_done;
        public OnTwitterErrorListener tweet_error;
        /// <summary>
        /// Text posted by PostTweet and PostTweetWithImage. OnPostTweetWithMedia reads it again
        /// after the upload, so it should stay unchanged until the post finishes.
        /// </summary>
        [HideInInspector]
        public string tweetMsg = string.Empty;

        private void Start()
        {
            instance = this;
            LoadTwitterUserInfo();
            this.UniwebviewEvent();
        }

        private void UniwebviewEvent()
        {
            // The view stays inactive until a request token arrives. autoShowWhenLoadComplete lets
            // a loaded page appear without an explicit Show.
            _webView.gameObject.SetActive(false);
            _webView.autoShowWhenLoadComplete = true;
            _webView.OnEvalJavaScriptFinished += this.evalJavaScriptFinished;
            _webView.OnWebViewShouldClose += WebViewShouldClose;
            _webView.OnLoadComplete += LoadCompleted;
        }

        private void inject()
        {
            // getProtocol returns the inner HTML of the first code element, or an empty string if
            // there is none. evalJavaScriptFinished treats any non-empty result as the PIN.
            this._webView.AddJavaScript("function getProtocol() {var x = document.getElementsByTagName(\"code\");if (x[0] != null ){return x[0].innerHTML+''; }else return '';}");
        }

        private void evalJavaScriptFinished(UniWebView webView, string result)
        {
            // An empty result, as on a page with no code element, does nothing and leaves the view
            // open. Any non-empty text is sent as the PIN and the view is hidden.
            if (!string.IsNullOrEmpty(result) )
            {
                this.EnterPIN(result);
                _webView.HideToolBar(false);
                _webView.Hide(false);
            }
        }

        public void LoginTwitter()
        {
            // Missing keys are reported through login_error without any network call.
            if (string.IsNullOrEmpty(CONSUMER_KEY) || string.IsNullOrEmpty(CONSUMER_SECRET))
            {
                if (login_error != null)
                {
                    login_error("CONSUMER_KEY hoac CONSUMER_SECRET null");
                }
            }
            else
            {
                // The coroutine runs on this MonoBehaviour, so disabling or destroying its object
                // stops the request.
                StartCoroutine(TwitterAPI.GetRequestToken(CONSUMER_KEY, CONSUMER_SECRET, new TwitterRequestTokenCallback(this.OnRequestTokenCallback)));
            }
        }

        public void EnterPIN(string pin)
        {
            // Exchanges the stored request token plus the PIN for an access token, with the result
            // handled by OnAccessTokenCallback.
            StartCoroutine(TwitterAPI.GetAccessToken(CONSUMER_KEY, CONSUMER_SECRET, m_RequestTokenResponse.Token, pin, new TwitterAccessTokenCallback(this.OnAccessTokenCallback)));
        }

        public bool CheckLogin()
        {
            if (string.IsNullOrEmpty(CONSUMER_KEY) || string.IsNullOrEmpty(CONSUMER_SECRET))
            {
                return false;
            }
            else
            {
                // Only the screen name decides the login state. An empty string, as loaded from
                // unset PlayerPrefs or after Logout, means signed out.
                if (string.IsNullOrEmpty(m_AccessTokenResponse.ScreenName))
                {
                    return false;
                }
                return true;
            }
        }

        public string GetUsername()
        {
            if (CheckLogin())
            {
                return m_AccessTokenResponse.ScreenName;
            }
            return string.Empty;
        }

        private void LoadTwitterUserInfo()
        {
            // PlayerPrefs.GetString returns an empty string for a missing key, so on a first run
            // all four fields are empty.
            this.m_AccessTokenResponse = new TwitterAccessTokenResponse();
            this.m_AccessTokenResponse.UserId = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_ID);
            this.m_AccessTokenResponse.ScreenName = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME);
            this.m_AccessTokenResponse.Token = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN);
            this.m_AccessTokenResponse.TokenSecret = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET);
        }

        private void OnRequestTokenCallback(bool success, TwitterRequestTokenResponse response)
        {
            if (success)
            {
                this.m_RequestTokenResponse = response;
                // GetAuthorizationURL returns a format string whose {0} receives the request
                // token.
                _webView.url = string.Format(TwitterAPI.GetAuthorizationURL(), response.Token);
                Debug.Log("js " + _webView.url);
                _webView.Load();
                _webView.gameObject.SetActive(true);
            }
            else if (login_error != null)
            {
                login_error("Login Failed!");
            }
        }

        private void OnAccessTokenCallback(bool success, TwitterAccessTokenResponse response)
        {
            if (success)
            {
                // Keeps the token in memory and in PlayerPrefs, so LoadTwitterUserInfo restores
                // the session on the next Start.
                this.m_AccessTokenResponse = response;
                PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_ID, response.UserId);
                PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, response.ScreenName);
                PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN, response.Token);
                PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET, response.TokenSecret);
                if (login_done != null)
                {
                    login_done();
                }
            }
            else if (login_error != null)
            {
                login_error("Login Failed!");
            }
        }

        public void Logout()
        {
            // Blanking the keys makes later GetString calls return empty strings, and reloading
            // makes CheckLogin false at once.
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_ID, string.Empty);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, string.Empty);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN, string.Empty);
            PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET, string.Empty);
            this.LoadTwitterUserInfo();
        }

        public void PostTweet()
        {
            if (CheckLogin())
            {
                // An empty media id posts text only. When signed out, the call does nothing and no
                // listener fires.
                StartCoroutine(TwitterAPI.PostTweet(string.Empty, tweetMsg, CONSUMER_KEY, CONSUMER_SECRET, m_AccessTokenResponse, new PostTweetCallback(OnPostTweet)));
            }
        }

        public void PostTweetWithImage()
        {
            
            if (CheckLogin())
            {
                // Posting is done in two steps: the image bytes from SDKManager.instance are
                // uploaded here, then OnPostTweetWithMedia posts the text with the returned media
                // id.
                StartCoroutine(TwitterAPI.PostTweetWithImage(tweetMsg, CONSUMER_KEY, CONSUMER_SECRET, SDKManager.instance.binaryImageNearest, m_AccessTokenResponse, new PostTweetWithMediaCallback(OnPostTweetWithMedia)));
            }
        }

        private void OnPostTweet(bool success, string msg)
        {
            if (success)
            {
                if (tweet_done != null)
                {
                    tweet_done();
                }
            }
            else if (tweet_error != null)
            {
                tweet_error(msg);
            }
        }

        private void OnPostTweetWithMedia(bool success, string msg, string mediaId)
        {
            // A success with an empty media id starts no tweet and calls no listener.
            if (success && !string.IsNullOrEmpty(mediaId))
            {
                StartCoroutine(TwitterAPI.PostTweet(mediaId, tweetMsg, CONSUMER_KEY, CONSUMER_SECRET, m_AccessTokenResponse, new PostTweetCallback(OnPostTweet)));
            }
            if (!success && tweet_error != null)
            {
                tweet_error(msg);
            }       
        }

        public void ShareTwitterByBrowserWithDefaultLink(string caption, bool isHaveAndroidLink, bool isHaveIOSLink)
        {

            // Appends each store link on its own line, then URL-escapes the whole text for the
            // status parameter. For example, caption "Hi" with only the Android link gives "Hi", a
            // newline, then the store address ending in the app identifier.
            string text = caption;
            if (isHaveAndroidLink)
            {
                text += "\n";
                text += "http://play.google.com/store/apps/details?id=" + UnityEngine.Application.identifier;
            }
            if (isHaveIOSLink)
            {
                text += "\n";
                text += "http://itunes.apple.com/us/app/id" + SDKManager.instance.iosAppID;
            }

            text = WWW.EscapeURL(text);
            Application.OpenURL("https://twitter.com/home?status=" + text);
        }

        public void ShareTwitterByBrowserWithYourLink(string caption, string androidLink, string iosLink)
        {

            // Works like the default-link variant, but each caller-given link is labeled by
            // platform and skipped when null or empty.
            string text = caption;
            if (!string.IsNullOrEmpty(androidLink))
            {
                text += "\n";
                text += "Android: " + androidLink;
            }
            if (!string.IsNullOrEmpty(iosLink))
            {
                text += "\n";
                text += "iOS: " + iosLink;
            }

            text = WWW.EscapeURL(text);
            Application.OpenURL("https://twitter.com/home?status=" + text);
        }

        /// <summary>
        /// Listener signatures for the public events. Every caller here checks for a null listener
        /// before invoking it.
        /// </summary>
        public delegate void OnTwitterErrorListener(string message);

        public delegate void OnTwitterListener();

        public delegate void OnTwitterReturnTextureListener(Texture2D texture);

        public void CheckFollow()
        {
            if (this.CheckLogin())
            {
                // Asks for the relationship between the signed-in user and the fixed screen name
                // given here, and passes the JSON reply to OnCheckFollow.
                StartCoroutine(TwitterAPI.CheckFollow(GetUsername(), "Example_Dev", CONSUMER_KEY, CONSUMER_SECRET, m_AccessTokenResponse, new PostTweetCallback(OnCheckFollow)));
            }
        }

        void OnCheckFollow(bool success, string msg)
        {
            if (success)
            {
                // Reads relationship.source.following from the reply. The reward is granted only
                // once: GetFollowedTwitter() == 0 gates the 10 crystals, and SetFollowedTwitter
                // records the grant, so a repeat check while still following shows nothing.
                var reply = Newtonsoft.Json.Linq.JObject.Parse(msg);
                if (reply != null)
                {
                    var relationship = reply ["relationship"] as Newtonsoft.Json.Linq.JObject;
                    if (relationship != null)
                    {
                        var source = relationship ["source"] as Newtonsoft.Json.Linq.JObject;
                        if ((bool)source ["following"])
                        {
                            if (Constants.GetFollowedTwitter() == 0)
                            {
                                Constants.AddCrystal(10);
                                Constants.SaveCrystal();
                                // Refreshes whichever crystal display is live, checking the menu
                                // before level select.
                                if (MenuEventListener.instance != null)
                                    MenuEventListener.instance.UpdateText();
                                else if (SelectLevelControl.instance != null)
                                    SelectLevelControl.instance.UpdateText();
                                DialogSocial.instance.ShowDialog("Followed ! 10 crystals received");
                                Constants.SetFollowedTwitter();
                                Constants.SaveAchievement1(15);
                                TestLike.instance.CheckLiked();
                            }
                        }
                        else
                        {
                            DialogSocial.instance.ShowDialog("Unfollowed ! Try again");
                        }
                    }
                }
            }
            else
            {
                Debug.Log("OnCheckFollow : " + success);
            }
        }

        #region custom uniwebview
        private bool WebViewShouldClose(UniWebView view)
        {
            if (login_cancel != null)
            {
                login_cancel();
            }
            _webView.gameObject.SetActive(false);
            _webView.HideToolBar(false);
            _webView.Hide();
            return false;
        }

        private void LoadCompleted(UniWebView webView, bool success, string errorMessage)
        {
            // Every finished load re-injects getProtocol and evaluates it, because navigating to a
            // new page drops earlier injected script. The result arrives in
            // evalJavaScriptFinished.
            if (success == true)
            {
                _webView.Show();
                _webView.gameObject.SetActive(true);
                this.inject();
                _webView.EvaluatingJavaScript("getProtocol()");
            }
            else
            {
                // A failed load closes the view and reports a login failure.
                _webView.HideToolBar(false);
                _webView.gameObject.SetActive(false);
                if (login_error != null)
                {
                    login_error("Login Failed!");
                }
            }
        }
        #endregion
    }
}
