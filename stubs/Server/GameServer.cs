// Stand-in for the game's web server (auth login, more-games list, popup ads, ad logs, images, Twitter's PIN page, YouTube subscriptions): answers from its own state and stubs/account.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	public class Call { public string Method, Path, Body; public NameValueCollection Query, Headers; }
	public class Reply { public int Status = 200; public string Type = "application/json"; public byte[] Body; }

	readonly HttpListener listener = new HttpListener();
	public string Url { get; }
	public bool Verbose;
	/// <summary>Handlers by path; a key ending in '/' serves every path below it, one starting with '*' every path ending in the rest. Add new routes here.</summary>
	public readonly Dictionary<string, Func<Call, Reply>> Routes = new Dictionary<string, Func<Call, Reply>>();
	public readonly List<string> Requests = new List<string>();
	public readonly List<string> AdLogs = new List<string>();
	/// <summary>Issued tokens and when they expire.</summary>
	public readonly Dictionary<string, DateTime> Tokens = new Dictionary<string, DateTime>();
	public int TokenSeconds = 43200;
	/// <summary>More-games entries in the reply's keys: 1 background, 2 icon, 3 store url, 4 get id, 5 name, 6 description, 7 bundle, 8 reward.</summary>
	public readonly List<Dictionary<string, object>> MoreGames = new List<Dictionary<string, object>>();
	/// <summary>Popup ads by placement id, in the reply's keys: 1 id, 2 ad type, 3 group, 4 cards, 5 reward.</summary>
	public readonly Dictionary<int, Dictionary<string, object>> Popups = new Dictionary<int, Dictionary<string, object>>();
	/// <summary>Member-info and IAP-log posts ("path body") sent with ApiKey.</summary>
	public readonly List<string> SdkPosts = new List<string>();
	public string ApiKey = "game-api-key";

	public GameServer(string prefix)
	{
		Url = prefix.TrimEnd('/');
		listener.Prefixes.Add(Url + "/");
		string[] names = { "Zombie Arena", "Speedy Panda", "Cell Destroyer" };
		for (int i = 0; i < names.Length; i++)
		{
			string n = "game" + (i + 1);
			MoreGames.Add(new Dictionary<string, object> { ["1"] = Url + "/images/" + n + "_bg.png", ["2"] = Url + "/images/" + n + "_icon.png",
				["3"] = "https://play.google.com/store/apps/details?id=com.example." + n, ["4"] = "get-" + n, ["5"] = names[i],
				["6"] = names[i] + ", another game of the studio", ["7"] = "com.example." + n, ["8"] = i == 0 ? 100 : 0 });
		}
		// Placement id n has ad type n: 1 full popup, 2 partial popup, 3 AdMob interstitial, 4 Unity interstitial, 5 AdMob video, 6 Unity video.
		for (int type = 1; type <= 6; type++)
			Popups[type] = new Dictionary<string, object> { ["1"] = type, ["2"] = type, ["3"] = "group-popup" + type, ["5"] = type * 10,
				["4"] = MoreGames.Take(type == 1 ? 3 : type == 2 ? 1 : 0).Select(g => new Dictionary<string, object>
					{ ["1"] = g["5"], ["2"] = g["1"], ["3"] = g["3"], ["4"] = g["4"], ["5"] = g["7"], ["6"] = 50 }).ToList() };

		// A page like the one the game's network check reads (google.com).
		Routes["/"] = c => new Reply { Type = "text/html", Body = Encoding.UTF8.GetBytes("<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\"></html>") };
		foreach (string path in new[] { "/member/info", "/iap/log" })
			Routes[path] = c =>
			{
				if (c.Method != "POST" || c.Headers["X-API-KEY"] != ApiKey) return Json(new { error = 401 }, 401);
				lock (SdkPosts) SdkPosts.Add(c.Path + " " + c.Body);
				return Json(new { error = 0 });
			};
		// Network time (DateTimeUtil): this server's clock in ms since 1970, in the page form its pattern reads.
		Routes["/actualtime.cgi"] = c => new Reply { Type = "text/xml", Body = Encoding.UTF8.GetBytes("<timestamp time=\"" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "\"/>") };
		Routes["/youtube/v3/subscriptions"] = c => Json(new { items = Account.Current.games?.subscriptions.Contains(c.Query["forChannelId"] ?? "") == true ? new object[] { new { id = "sub-" + c.Query["forChannelId"] } } : new object[0] });
		// Twitter's authorize page: the user accepts, and the page shows the PIN for the request token.
		Routes["/oauth/authorize"] = c => new Reply { Type = "text/html", Body = Encoding.UTF8.GetBytes("<html><body><p>Authorized. Enter this PIN:</p><code>"
			+ Account.TwitterPin(c.Query["oauth_token"]) + "</code></body></html>") };
		Routes["*/picture"] = c => new Reply { Type = "image/png", Body = Png(128, 128) };
		Routes["/login"] = Login;
		Routes["/moregames/get"] = c => Authorized(c, () => MoreGameList(c));
		Routes["/popup/get"] = c => Authorized(c, () => int.TryParse(c.Query["id"], out int id) && Popups.TryGetValue(id, out var p)
			? Json(new { error = 0, content = p }) : Json(new { error = 1 }));
		foreach (string kind in new[] { "show", "click", "close" })
			Routes["/log/" + kind] = c => { lock (AdLogs) AdLogs.Add(kind + " " + c.Body); return Json(new { error = 0 }); };
		Routes["/images/"] = c => c.Path.EndsWith(".png") ? new Reply { Type = "image/png", Body = Png(64, 64) } : null;
	}

	Reply Login(Call c)
	{
		if (c.Method != "POST" || string.IsNullOrEmpty(c.Headers["X-Auth-Device-Id"])) return Json(new { error = 400 }, 400);
		string token = Guid.NewGuid().ToString("N");
		lock (Tokens) Tokens[token] = DateTime.UtcNow.AddSeconds(TokenSeconds);
		return Json(new Dictionary<string, object> { ["x-auth-token"] = token, ["expires_in"] = TokenSeconds });
	}

	Reply Authorized(Call c, Func<Reply> answer)
	{
		string token = c.Headers["X-Auth-Token"] ?? "";
		lock (Tokens) if (!Tokens.TryGetValue(token, out DateTime end) || end < DateTime.UtcNow) return Json(new { error = 401 }, 401);
		return answer();
	}

	Reply MoreGameList(Call c)
	{
		int.TryParse(c.Query["offset"], out int offset);
		int limit = int.TryParse(c.Query["limit"], out int l) && l > 0 ? l : MoreGames.Count;
		return Json(new { error = 0, content = new Dictionary<string, object> { ["1"] = "group-moregames", ["2"] = MoreGames.Skip(offset).Take(limit) } });
	}

	public static Reply Json(object o, int status = 200) => new Reply { Status = status, Body = JsonSerializer.SerializeToUtf8Bytes(o) };

	public GameServer Start()
	{
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Handle(ctx));
			}
		});
		return this;
	}

	void Handle(HttpListenerContext ctx)
	{
		HttpListenerRequest r = ctx.Request;
		Reply reply;
		try
		{
			Call c = new Call { Method = r.HttpMethod, Path = r.Url.AbsolutePath, Query = r.QueryString, Headers = r.Headers,
				Body = new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd() };
			lock (Requests) Requests.Add(c.Method + " " + r.Url.PathAndQuery);
			Func<Call, Reply> route = Routes.TryGetValue(c.Path, out var f) ? f
				: Routes.FirstOrDefault(k => k.Key.Length > 1 && (k.Key.EndsWith("/") && c.Path.StartsWith(k.Key) || k.Key[0] == '*' && c.Path.EndsWith(k.Key.Substring(1)))).Value;
			reply = route?.Invoke(c) ?? Json(new { error = 404 }, 404);
		}
		catch (Exception e) { reply = Json(new { error = 500, message = e.Message }, 500); }
		if (Verbose) Console.WriteLine(r.HttpMethod + " " + r.Url.PathAndQuery + " -> " + reply.Status);
		ctx.Response.StatusCode = reply.Status;
		ctx.Response.ContentType = reply.Type;
		ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
		ctx.Response.Close();
	}

	/// <summary>Starts a server on a free local port.</summary>
	public static GameServer StartLocal()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return new GameServer("http://127.0.0.1:" + port + "/").Start();
	}

	public void Dispose() { listener.Close(); }

	public static void Main(string[] args)
	{
		using (GameServer s = new GameServer(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/") { Verbose = true }.Start())
		{
			Console.WriteLine("Game server stand-in listening on " + s.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	// A plain grey PNG.
	static byte[] Png(int w, int h)
	{
		MemoryStream png = new MemoryStream(), raw = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", Be(w).Concat(Be(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
		using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			for (int y = 0; y < h; y++) { z.WriteByte(0); z.Write(Enumerable.Repeat((byte)128, w).ToArray()); }
		Chunk(png, "IDAT", raw.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] data)
	{
		byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xFFFFFFFF;
		foreach (byte b in td)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
		}
		s.Write(Be(data.Length));
		s.Write(td);
		s.Write(Be((int)~crc));
	}

	static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
}
