/*
 * Callback shapes for ad events. The interstitial set and the more-game set match one to one,
 * except that a failed more-game load also carries a code and data. Image callbacks name the image
 * and pass its sprite when it loaded.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Ads.Scripts
{
    // Listeners of AdManager (interstitials), MoreGameController and ImageLoader.
    public delegate void OnAdInterstitialLoaded();
    public delegate void OnAdInterstitialFailedToLoad(string message);
    public delegate void OnAdInterstitialOpening();
    public delegate void OnAdInterstitialClosed();
    public delegate void OnAdInterstitialLeavingApplication();
    public delegate void OnAdInterstitialReward(int reward);

    public delegate void OnMoreGameLoaded();
    public delegate void OnMoreGameFailedToLoad(int code, string message, string data);
    public delegate void OnMoreGameOpening();
    public delegate void OnMoreGameClosed();
    public delegate void OnMoreGameLeavingApplication();
    public delegate void OnMoreGameReward(int reward);

    public delegate void OnImageLoaded(string name, Sprite sprite);
    public delegate void OnImageFailedToLoad(string name);
}
