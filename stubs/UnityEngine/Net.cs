// Stand-in for UnityEngine.WWW/WWWForm (real HTTP; GAME_SERVER redirects) and the Android JNI bridge (AndroidJavaClass/Object).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly MultipartFormDataContent multipart = new MultipartFormDataContent();
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		bool binary;
		public Dictionary<string, string> headers { get; } = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); multipart.Add(new StringContent(value ?? ""), fieldName); }
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			binary = true;
			var c = new ByteArrayContent(contents);
			c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType ?? "application/octet-stream");
			multipart.Add(c, fieldName, fileName ?? fieldName + ".dat");
		}
		internal HttpContent Content => binary ? multipart : new FormUrlEncodedContent(fields);
		public byte[] data => Content.ReadAsByteArrayAsync().Result;
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] body = new byte[0];
		public string url { get; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public bool isDone => done;
		public float progress => done ? 1 : 0;
		public override bool keepWaiting => !done;
		public byte[] bytes => body;
		public string text => Encoding.UTF8.GetString(body);
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(body); return t; } }
		public Texture2D textureNonReadable => texture;

		public WWW(string url) : this(url, (HttpContent)null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.Content, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData ?? new byte[0]), null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, new ByteArrayContent(postData ?? new byte[0]), headers) { }
		WWW(string url, HttpContent content, Dictionary<string, string> headers)
		{
			this.url = url;
			_ = Send(Redirect(url), content, headers);
		}

		/// <summary>With GAME_SERVER set (e.g. http://127.0.0.1:5080) its scheme, host and port replace the URL's.</summary>
		public static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return url;
			var s = new Uri(server);
			return new UriBuilder(u) { Scheme = s.Scheme, Host = s.Host, Port = s.Port }.Uri.ToString();
		}

		async Task Send(string target, HttpContent content, Dictionary<string, string> headers)
		{
			try
			{
				var req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, target) { Content = content };
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using HttpResponseMessage res = await client.SendAsync(req);
				body = await res.Content.ReadAsByteArrayAsync();
				foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				foreach (var h in res.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
			done = true;
		}

		public void LoadImageIntoTexture(Texture2D tex) { if (!tex.LoadImage(body)) tex.Resize(8, 8); }
		public void Dispose() { }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString((s ?? "").Replace("+", " "));
	}

	public class AndroidJavaObject : IDisposable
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
		public void CallStatic(string methodName, params object[] args) { }
		public T Get<T>(string fieldName) => Answer<T>(className, fieldName, new object[0]);
		public T GetStatic<T>(string fieldName) => Answer<T>(className, fieldName, new object[0]);
		public void Set<T>(string fieldName, T val) { }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
