// Stand-in for the Twitter OAuth/REST helper (TwitterAPI): coroutines that answer through stubs' TwitterService a frame later.
using System.Collections;

namespace com.miralio.sdkminigame
{
	public delegate void TwitterRequestTokenCallback(bool success, TwitterRequestTokenResponse response);
	public delegate void TwitterAccessTokenCallback(bool success, TwitterAccessTokenResponse response);
	public delegate void PostTweetCallback(bool success, string response);
	public delegate void PostTweetWithMediaCallback(bool success, string response, string mediaId);

	public static class TwitterAPI
	{
		public static string GetAuthorizationURL() { return TwitterService.AuthorizationURL; }

		public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, TwitterRequestTokenCallback callback)
		{
			yield return null;
			string[] t = TwitterService.RequestToken();
			callback(t != null, t == null ? null : new TwitterRequestTokenResponse { Token = t[0], TokenSecret = t[1] });
		}

		public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, TwitterAccessTokenCallback callback)
		{
			yield return null;
			string[] t = TwitterService.AccessToken(requestToken, pin);
			callback(t != null, t == null ? null : new TwitterAccessTokenResponse { Token = t[0], TokenSecret = t[1], UserId = t[2], ScreenName = t[3] });
		}

		public static IEnumerator PostTweet(string mediaId, string text, string consumerKey, string consumerSecret, TwitterAccessTokenResponse response, PostTweetCallback callback)
		{
			yield return null;
			string reply = TwitterService.Tweet(response == null ? null : response.Token, mediaId, text);
			callback(reply != null, reply ?? TwitterService.Unauthorized);
		}

		public static IEnumerator PostTweetWithImage(string text, string consumerKey, string consumerSecret, byte[] image, TwitterAccessTokenResponse response, PostTweetWithMediaCallback callback)
		{
			yield return null;
			string mediaId;
			string reply = TwitterService.UploadMedia(response == null ? null : response.Token, image, out mediaId);
			callback(reply != null, reply ?? TwitterService.Unauthorized, mediaId);
		}

		public static IEnumerator CheckFollow(string screenName, string targetScreenName, string consumerKey, string consumerSecret, TwitterAccessTokenResponse response, PostTweetCallback callback)
		{
			yield return null;
			string reply = TwitterService.Friendship(response == null ? null : response.Token, screenName, targetScreenName);
			callback(reply != null, reply ?? TwitterService.Unauthorized);
		}
	}
}
