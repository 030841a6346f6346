/*
 * Lets the player like a Facebook page or follow a Twitter account, showing each crystal reward
 * marker while Constants records that step as not done. Each button tries the app link first and,
 * if the app did not pause within one second (tracked by OnApplicationPause in mIsAppLeft), opens
 * the web page instead. The Facebook reward is granted two seconds later; the Twitter follow is
 * checked when focus returns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class TestLike : MonoBehaviour
{
    public static TestLike instance;
    public Button btnLikeFB;
    public Button btnLikeTw;
    bool mIsAppLeft = false;
    public GameObject crystal10_1;
    public GameObject crystal10_2;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        btnLikeFB.onClick.AddListener(LikeFanpage);
        btnLikeTw.onClick.AddListener(CheckFollow);
        CheckLiked();
    }

    public void CheckLiked()
    {
        if (Constants.GetLikedFacebook() == 0)
        {
            crystal10_1.SetActive(true);
        }
        else
        {
            crystal10_1.SetActive(false);
        }
        if (Constants.GetFollowedTwitter() == 0)
        {
            crystal10_2.SetActive(true);
        }
        else
        {
            crystal10_2.SetActive(false);
        }
    }
    public void LikeFanpage() {
        Constants.isCheckLike = true;
        StartCoroutine(OpenFacebook());
    }

    IEnumerator OpenFacebook() {
        // Cleared first so only a pause during the following one-second wait counts as the app
        // having opened.
        this.mIsAppLeft = false;
        Application.OpenURL("fb://page/000000000000000");
        yield return new WaitForSeconds(1f);
        if (this.mIsAppLeft)
        {
            this.mIsAppLeft = false;
        }
        else {
            Application.OpenURL("https://www.facebook.com/exampledev/?fref=ts");
        }
        yield return new WaitForSeconds(2f);
        // This flag check makes the 10 crystals a one-time reward; SetLikedFacebook marks it and
        // CheckLiked then hides the marker.
        if (Constants.GetLikedFacebook() == 0) {
            Constants.AddCrystal(10);
            Constants.SaveCrystal();
            // Only one text refresh runs, with the menu taking precedence over level select.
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
            Constants.SaveAchievement1(14);
            CheckLiked();
        }
    }
    public void CheckFollow() {
        Constants.isCheckFollow = true;
        StartCoroutine(OpenTwitter());
    }

    IEnumerator OpenTwitter()
    {
        this.mIsAppLeft = false;
        Application.OpenURL("twitter:///user?screen_name=Example_Dev");
        yield return new WaitForSeconds(1);
        if (this.mIsAppLeft){
            this.mIsAppLeft = false;
        }
        else
        {
            Application.OpenURL("https://twitter.com/Example_Dev");
        }
    }

    void OnApplicationPause(bool inIsPause)
    {
        // Only pausing sets the flag; the waiting coroutine clears it.
        if (inIsPause) {
            this.mIsAppLeft = true;
        }
    }

    void OnApplicationFocus(bool focusStatus) {
        // isCheckFollow stays true until a logged-in follow check runs, so when login is needed it
        // is started here and the check repeats on the next focus gain.
        if (focusStatus && Constants.isCheckFollow)
        {
            if (com.miralio.sdkminigame.SDKManager.instance.CheckLoginTwitter())
            {
                com.miralio.sdkminigame.TwitterManager.instance.CheckFollow();
                Constants.isCheckFollow = false;
            }
            else {
                com.miralio.sdkminigame.SDKManager.instance.LoginTwitter();
            }
        }
    }
}
