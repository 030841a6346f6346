/*
 * Holds Unity Ads game id strings for Android and iOS as inspector fields; Start and Update are
 * empty.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
    
public class AdsInit : MonoBehaviour {
	public string unityAdsGameIdsAndroid;
    public string unityAdsGameIdsIOS;
	// Use this for initialization
	void Start () {
		
        
	}

	void Update () {

	}
}
