// Stand-in helper shared by the library stand-ins: runs their callbacks on later frames of the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

// SDK process state kept by a runner (e.g. FB.IsInitialized) ends when Engine.Reset destroys it; TestReset also clears the services' test state and what they kept (sent.json).
public class StandIn : MonoBehaviour
{
	static StandIn runner;
	readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	public static StandIn Runner
	{
		get
		{
			if (runner == null)
			{
				GameObject go = new GameObject("StandIn");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<StandIn>();
			}
			return runner;
		}
	}

	public static void Later(Action action, int frames = 1) { Runner.Add(action, frames); }

	public void Add(Action action, int frames = 1)
	{
		lock (queue) queue.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action));
	}

	void Update()
	{
		iTween.Tick();
		LeanTween.Tick();
		List<Action> due = new List<Action>();
		lock (queue)
		{
			queue.RemoveAll(p => { if (p.Key > Time.frameCount) return false; due.Add(p.Value); return true; });
		}
		foreach (Action a in due)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	public static void TestReset()
	{
		if (runner != null) Destroy(runner.gameObject);
		runner = null;
		System.IO.File.Delete(Account.SentFile);
		UnityEngine.Purchasing.UnityPurchasing.Reset();
		Facebook.Unity.FB.Reset();
		Social.Reset();
		GooglePlayGames.PlayGamesPlatform.Reset();
		TwitterService.Reset();
		UnityEngine.Advertisements.Advertisement.Reset();
		GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
	}
}
