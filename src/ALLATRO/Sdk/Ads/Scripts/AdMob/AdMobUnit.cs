/*
 * Serializable holder for the AdMob banner, interstitial and rewarded ad unit id strings.
 */
using ALLATRO.Sdk.Ads.Scripts.UnityAds;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace ALLATRO.Sdk.Ads.Scripts.AdMob
{
    [Serializable]
    public class AdMobUnit
    {
        public string bannerAdUnit;
        public string interstitialAdUnit;
        public string rewardedAdUnit;
    }
}
