// Stand-in for UnityEngine.WWW/WWWForm (real HTTP; GAME_SERVER redirects) and the Android JNI bridge (AndroidJavaClass/Object).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		// Only handed to FB.API, which reads no form fields.
		public void AddField(string fieldName, string value) { }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { }
	}

	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] body = new byte[0];
		public string error { get; private set; }
		public override bool keepWaiting => !done;
		public string text => System.Text.Encoding.UTF8.GetString(body);
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(body); return t; } }

		public WWW(string url) { _ = Send(Redirect(url)); }

		/// <summary>With GAME_SERVER set (e.g. http://127.0.0.1:5080) its scheme, host and port replace the URL's: the one redirect of
		/// every request (WWW, BestHTTP, and the game's own System.Net requests through GameServerRequests).</summary>
		public static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return url;
			var s = new Uri(server);
			return new UriBuilder(u) { Scheme = s.Scheme, Host = s.Host, Port = s.Port }.Uri.AbsoluteUri;
		}

		async Task Send(string target)
		{
			try
			{
				using HttpResponseMessage res = await client.GetAsync(target);
				body = await res.Content.ReadAsByteArrayAsync();
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
			done = true;
		}

		public void LoadImageIntoTexture(Texture2D tex) { if (!tex.LoadImage(body)) tex.Resize(8, 8); }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
	}

	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		// A plain device: objects chain (no other app installed: no launch intent), "android_id" answers the device id, everything else the default.
		static T Answer<T>(string cls, string name, object[] args)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return name == "getLaunchIntentForPackage" ? default : (T)(object)new AndroidJavaObject(cls + "." + name);
			if (typeof(T) == typeof(string) && Array.IndexOf(args, "android_id") >= 0) return (T)(object)SystemInfo.deviceUniqueIdentifier;
			return default;
		}
		public T Call<T>(string methodName, params object[] args) => Answer<T>(className, methodName, args);
		public void Call(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(className, methodName, args);
		public T GetStatic<T>(string fieldName) => Answer<T>(className, fieldName, new object[0]);
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// The game's own System.Net requests (network check, NIST time) follow GAME_SERVER; installed when the engine starts.
#pragma warning disable SYSLIB0014
	sealed class GameServerRequests : System.Net.IWebRequestCreate
	{
		public System.Net.WebRequest Create(Uri uri) => System.Net.WebRequest.CreateHttp(WWW.Redirect(uri.AbsoluteUri));

		internal static void Install()
		{
			foreach (string p in new[] { "http://", "https://" }) System.Net.WebRequest.RegisterPrefix(p, new GameServerRequests());
		}
	}
}
