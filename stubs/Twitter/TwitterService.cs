// Stand-in for Twitter's REST service (what TwitterAPI calls): signed out by default; a test's TwitterService.TestLogin makes an account, and tweets/follows live in this small state.
using System.Collections.Generic;

public static class TwitterService
{
	public static string TestUserId, TestScreenName;
	public static readonly List<string> TestTweets = new List<string>();
	public static readonly HashSet<string> TestFollows = new HashSet<string>();
	static readonly List<string> media = new List<string>();
	public const string Unauthorized = "{\"errors\":[{\"code\":89,\"message\":\"Invalid or expired token.\"}]}";
	public const string AuthorizationURL = "https://api.twitter.com/oauth/authorize?oauth_token={0}";

	public static string TestPin { get { return TestUserId == null ? null : "pin" + TestUserId; } }

	public static void TestLogin(string userId, string screenName)
	{
		TestUserId = userId;
		TestScreenName = screenName;
	}

	internal static void Reset()
	{
		TestUserId = TestScreenName = null;
		TestTweets.Clear();
		TestFollows.Clear();
		media.Clear();
	}

	static bool Authorized(string token) { return TestUserId != null && token == "token-" + TestUserId; }

	static string Quote(string s) { return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\""; }

	// Returns {token, secret} or null when no account can sign in.
	public static string[] RequestToken() { return TestUserId == null ? null : new[] { "request-" + TestUserId, "request-secret-" + TestUserId }; }

	// Returns {token, secret, userId, screenName} or null.
	public static string[] AccessToken(string requestToken, string pin)
	{
		if (TestUserId == null || requestToken != "request-" + TestUserId || pin != TestPin) return null;
		return new[] { "token-" + TestUserId, "secret-" + TestUserId, TestUserId, TestScreenName };
	}

	// Each returns the JSON reply, or null when the token is refused.
	public static string Tweet(string token, string mediaId, string text)
	{
		if (!Authorized(token) || (!string.IsNullOrEmpty(mediaId) && !media.Contains(mediaId))) return null;
		TestTweets.Add(string.IsNullOrEmpty(mediaId) ? text : text + " [" + mediaId + "]");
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
		return "{\"relationship\":{\"source\":{\"screen_name\":" + Quote(source) + ",\"following\":" + (TestFollows.Contains(target) ? "true" : "false") + "},\"target\":{\"screen_name\":" + Quote(target) + "}}}";
	}
}
