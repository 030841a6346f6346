// Stand-in for Twitter's REST service (what TwitterAPI calls): the "twitter" account of stubs/account.json signs in with the PIN its
// authorize page shows for the request token (Account.TwitterPin; the server stand-in serves that page); tweets are kept here, follows read from the file.
using System;
using System.Collections.Generic;

public static class TwitterService
{
	public static readonly List<string> TestTweets = new List<string>();
	static readonly List<string> media = new List<string>();
	static string requestToken;
	public const string Unauthorized = "{\"errors\":[{\"code\":89,\"message\":\"Invalid or expired token.\"}]}";
	public const string AuthorizationURL = "https://api.twitter.com/oauth/authorize?oauth_token={0}";

	internal static void Reset()
	{
		requestToken = null;
		TestTweets.Clear();
		media.Clear();
	}

	static Account.Twitter Me { get { return Account.Current.twitter; } }

	static bool Authorized(string token) { Account.Twitter me = Me; return me != null && token == "token-" + me.id; }

	static string Quote(string s) { return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\""; }

	// Returns {token, secret} (null with no account to sign in); a new request token makes the earlier one stale.
	public static string[] RequestToken()
	{
		if (Me == null) return null;
		requestToken = "request-" + Guid.NewGuid().ToString("N");
		return new[] { requestToken, "request-secret-" + requestToken };
	}

	// Returns {token, secret, userId, screenName}, or null for a stale token, a wrong PIN or no account.
	public static string[] AccessToken(string token, string pin)
	{
		Account.Twitter me = Me;
		if (me == null || token == null || token != requestToken || pin != Account.TwitterPin(token)) return null;
		requestToken = null;
		return new[] { "token-" + me.id, "secret-" + me.id, me.id, me.name };
	}

	// Each returns the JSON reply, or null when the token is refused.
	public static string Tweet(string token, string mediaId, string text)
	{
		if (!Authorized(token) || (!string.IsNullOrEmpty(mediaId) && !media.Contains(mediaId))) return null;
		TestTweets.Add(string.IsNullOrEmpty(mediaId) ? text : text + " [" + mediaId + "]");
		UnityEngine.Debug.Log("Twitter: tweeted " + TestTweets[TestTweets.Count - 1]);
		return "{\"id_str\":\"" + TestTweets.Count + "\",\"text\":" + Quote(text) + "}";
	}

	public static string UploadMedia(string token, byte[] image, out string mediaId)
	{
		mediaId = null;
		if (!Authorized(token) || image == null || image.Length == 0) return null;
		media.Add(mediaId = "media" + (media.Count + 1));
		return "{\"media_id_string\":\"" + mediaId + "\"}";
	}

	public static string Friendship(string token, string source, string target)
	{
		if (!Authorized(token)) return null;
		return "{\"relationship\":{\"source\":{\"screen_name\":" + Quote(source) + ",\"following\":" + (Me.follows.Contains(target) ? "true" : "false") + "},\"target\":{\"screen_name\":" + Quote(target) + "}}}";
	}
}
