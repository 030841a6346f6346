// Stand-in for the Facebook SDK (Facebook.Unity): signed out by default; a login signs in the account of stubs/account.json (as a user accepting the dialog), and the Graph answers from that file and what the game posted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; private set; }
		public string TokenString { get; private set; }
		/// <summary>
		/// Here the permissions are dropped and the token is made from the user id; the SDK's
		/// AccessToken holds the token Facebook issued, its expiry and the granted permissions.
		/// </summary>
		public AccessToken(string userId, IEnumerable<string> permissions) { UserId = userId; TokenString = "token-" + userId; }
	}

	class FBResult : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public Texture2D Texture { get; set; }
		public IDictionary<string, object> ResultDictionary { get { return string.IsNullOrEmpty(RawResult) ? null : FB.Parse(JsonDocument.Parse(RawResult).RootElement) as IDictionary<string, object>; } }
		public FBResult(object raw) { RawResult = raw == null ? null : JsonSerializer.Serialize(raw); }
	}

	public static class FB
	{
		static StandIn initRunner;
		public static bool IsInitialized { get { return initRunner != null; } }
		public static bool IsLoggedIn { get; private set; }
		// The signed-in user's posted score (-1: none), kept by the service, and what the game posted.
		public static int TestScore { get { return Account.Sent(ScoreKey(Me), -1); } set { Account.Send(ScoreKey(Me), value); } }
		static string ScoreKey(Account.Facebook me) { return "facebook.score." + me.id; }
		public static readonly List<string> TestPosts = new List<string>();
		static Account.Facebook Me { get { return Account.Current.facebook; } }

		internal static void Reset()
		{
			initRunner = null;
			IsLoggedIn = false;
			AccessToken.CurrentAccessToken = null;
			TestPosts.Clear();
		}


		static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			StandIn.Later(() => { if (callback != null) callback(result); });
		}

		/// <summary>
		/// onHideUnity is never called here and no app id is checked; the SDK calls that delegate
		/// when Facebook UI covers or uncovers the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			StandIn.Later(() => { initRunner = StandIn.Runner; if (onInitComplete != null) onInitComplete(); });
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Does nothing here; the SDK logs an app activation event for Facebook analytics.
		/// </summary>
		public static void ActivateApp() { }

		/// <summary>
		/// Read and publish logins behave the same here and ignore which permissions are asked; in
		/// the SDK, each requests its own kind of permission.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			StandIn.Later(() =>
			{
				Account.Facebook me = Me;
				if (me == null) { if (callback != null) callback(new FBResult(new Dictionary<string, object> { { "cancelled", true } }) { Cancelled = true }); return; }
				IsLoggedIn = true;
				AccessToken.CurrentAccessToken = new AccessToken(me.id, permissions);
				if (callback != null) callback(new FBResult(new Dictionary<string, object> { { "user_id", me.id }, { "access_token", AccessToken.CurrentAccessToken.TokenString } }));
			});
		}

		/// <summary>
		/// No request dialog opens and the message and title are ignored; the SDK shows a dialog in
		/// which the user picks or confirms the recipients.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			if (!IsLoggedIn) { Answer(callback, new FBResult(null) { Cancelled = true }); return; }
			List<string> ids = to == null ? new List<string>() : to.ToList();
			TestPosts.Add("request:" + string.Join(",", ids));
			Answer(callback, new FBResult(new Dictionary<string, object> { { "request", TestPosts.Count.ToString() }, { "to", ids } }));
		}

		/// <summary>
		/// No share dialog opens and only the link is recorded; the SDK shows the feed dialog with
		/// the caption, description and picture.
		/// </summary>
		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			if (!IsLoggedIn) { Answer(callback, new FBResult(null) { Cancelled = true }); return; }
			TestPosts.Add("feed:" + link);
			string id = Me.id + "_" + TestPosts.Count;
			Answer(callback, new FBResult(new Dictionary<string, object> { { "id", id } }));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, object formData = null)
		{
			StandIn.Later(() =>
			{
				FBResult r = Graph(query, method, formData);
				if (callback != null) callback(r);
			});
		}

		static Dictionary<string, object> User(string id, string name) { return new Dictionary<string, object> { { "id", id }, { "name", name } }; }

		static FBResult Graph(string query, HttpMethod method, object formData)
		{
			if (!IsLoggedIn) return new FBResult(null) { Error = "An active access token must be used to query information about the current user." };
			Account.Facebook me = Me;
			string[] parts = query.Split('?');
			string[] path = parts[0].Trim('/').Split('/');
			Dictionary<string, string> args = parts.Length < 2 ? new Dictionary<string, string>() : parts[1].Split('&').Select(a => a.Split('=')).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "");
			int limit = args.ContainsKey("limit") ? int.Parse(args["limit"]) : int.MaxValue;
			int pic = Array.IndexOf(path, "picture");
			if (pic > 0)
			{
				string id = path[pic - 1] == "me" ? me.id : path[pic - 1];
				if (id != me.id && !me.friends.Concat(me.invitable).Any(f => f.id == id)) return new FBResult(null) { Error = "Unknown user " + id };
				int w = args.ContainsKey("width") ? int.Parse(args["width"]) : 200, h = args.ContainsKey("height") ? int.Parse(args["height"]) : w;
				// The texture is blank, at the asked size; the Graph API returns the user's
				// profile image.
				return new FBResult(null) { Texture = new Texture2D(w, h) };
			}
			string p = string.Join("/", path);
			if (p == "me" && method == HttpMethod.GET)
			{
				Dictionary<string, object> user = User(me.id, me.name);
				string[] fields = args.ContainsKey("fields") ? args["fields"].Split(',').Select(f => f.Split('.')[0]).ToArray() : new string[0];
				if (fields.Contains("first_name")) user["first_name"] = me.name.Split(' ')[0];
				// Graph leaves out a field the user has no value for or has not granted (age_range needs user_age_range).
				if (fields.Contains("age_range") && me.age_range != null) user["age_range"] = me.age_range.ToDictionary(r => r.Key, r => (object)r.Value);
				if (fields.Contains("friends")) user["friends"] = new Dictionary<string, object> { { "data", new List<object>() }, { "summary", new Dictionary<string, object> { { "total_count", me.friends.Count + me.invitable.Count } } } };
				return new FBResult(user);
			}
			if (p == "me/scores" && method == HttpMethod.POST)
			{
				IDictionary<string, string> form = formData as IDictionary<string, string>;
				if (form == null || !form.ContainsKey("score")) return new FBResult(null) { Error = "(#100) Param score is required" };
				Account.Send(ScoreKey(me), int.Parse(form["score"]));
				return new FBResult(new Dictionary<string, object> { { "success", true } });
			}
			if ((p == "me/scores" || p == "app/scores") && method == HttpMethod.GET)
			{
				List<Account.Person> all = new List<Account.Person>();
				int posted = Account.Sent(ScoreKey(me), -1);
				if (posted >= 0) all.Add(new Account.Person { id = me.id, name = me.name, score = posted });
				if (p == "app/scores") all.AddRange(me.friends.Where(f => f.score >= 0));
				return Data(all.OrderByDescending(f => f.score).Select(f => (object)new Dictionary<string, object> { { "score", f.score }, { "user", User(f.id, f.name) } }));
			}
			if (p == "me/invitable_friends")
				return Data(me.invitable.Take(limit).Select(f => (object)new Dictionary<string, object> { { "id", f.id }, { "name", f.name },
					{ "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + f.id + "/picture?width=128&height=128" } } } } } }));
			if (path.Length == 3 && p.StartsWith("me/likes/"))
				return Data(me.likes.Where(l => l == path[2]).Select(l => (object)new Dictionary<string, object> { { "id", l } }));
			if (p == "me/photos" && method == HttpMethod.POST)
			{
				TestPosts.Add("photo");
				return new FBResult(new Dictionary<string, object> { { "id", TestPosts.Count.ToString() }, { "post_id", me.id + "_" + TestPosts.Count } });
			}
			return new FBResult(null) { Error = "Unsupported request: " + method + " " + query };
		}

		static FBResult Data(IEnumerable<object> items) { return new FBResult(new Dictionary<string, object> { { "data", items.ToList() } }); }

		internal static object Parse(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Parse(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Parse).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
