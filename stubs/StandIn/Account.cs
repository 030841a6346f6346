// The accounts the sign-in stand-ins sign in and the outside world they see (friends and their scores, invitable friends, pages liked,
// accounts followed, channels subscribed): read, each time it is asked, from account.json beside the program (stubs/account.json) or the file ACCOUNT_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

class Account
{
	public class Person { public string id { get; set; } public string name { get; set; } public long score { get; set; } = -1; }
	public class Facebook : Person { public List<Person> friends { get; set; } = new List<Person>(); public List<Person> invitable { get; set; } = new List<Person>(); public List<string> likes { get; set; } = new List<string>(); public Dictionary<string, int> age_range { get; set; } }
	public class Twitter : Person { public List<string> follows { get; set; } = new List<string>(); }
	public class Games : Person { public List<string> subscriptions { get; set; } = new List<string>(); }
	public Facebook facebook { get; set; }
	public Twitter twitter { get; set; }
	public Games games { get; set; }

	static string FilePath
	{
		get
		{
			string path = Environment.GetEnvironmentVariable("ACCOUNT_FILE");
			return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "account.json") : path;
		}
	}

	public static Account Current { get { return File.Exists(FilePath) ? JsonSerializer.Deserialize<Account>(File.ReadAllText(FilePath)) : new Account(); } }

	// What the game sent a service (a posted score, saved games), kept under a key naming the service and account, across launches as the
	// service's servers would: in sent.json beside the accounts file.
	public static string SentFile { get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FilePath)), "sent.json"); } }

	static Dictionary<string, JsonElement> AllSent() =>
		File.Exists(SentFile) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(SentFile)) : new Dictionary<string, JsonElement>();

	public static T Sent<T>(string key, T none) => AllSent().TryGetValue(key, out JsonElement e) ? e.Deserialize<T>() : none;

	public static void Send<T>(string key, T value)
	{
		Dictionary<string, JsonElement> all = AllSent();
		all[key] = JsonSerializer.SerializeToElement(value);
		File.WriteAllText(SentFile, JsonSerializer.Serialize(all));
	}

	// The PIN Twitter's authorize page shows for a request token (the Twitter stand-in and the server stand-in both derive it).
	public static string TwitterPin(string requestToken) => (BitConverter.ToUInt32(SHA256.HashData(Encoding.UTF8.GetBytes(requestToken ?? "")), 0) % 10000000).ToString("D7");
}
