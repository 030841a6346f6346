// Stand-in for Unity Ads (UnityEngine.Advertisements): initialising makes ads ready on a later frame; a show finishes on the next frames.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }

	public static class Advertisement
	{
		public enum DebugLevel { Error = 1 }
		public static DebugLevel debugLevel { get; set; }
		static StandIn initRunner, readyRunner;
		public static bool isInitialized { get { return initRunner != null; } }

		/// <summary>
		/// This stub ignores gameId and testMode; Unity Ads registers the game ID and fetches ads
		/// for it.
		/// </summary>
		public static void Initialize(string gameId, bool testMode)
		{
			initRunner = StandIn.Runner;
			StandIn.Later(() => readyRunner = initRunner);
		}

		public static bool IsReady() { return readyRunner != null; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			bool wasReady = IsReady();
			readyRunner = null;
			StandIn.Later(() =>
			{
				if (wasReady) readyRunner = initRunner;
				if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(wasReady ? ShowResult.Finished : ShowResult.Failed);
			}, 2);
		}

		internal static void Reset() { initRunner = readyRunner = null; }
	}
}
