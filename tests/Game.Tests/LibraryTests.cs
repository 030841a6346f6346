/*
 * Tests helper libraries on their own: an AES wrapper and the hash helpers, the network-time
 * helper against a local game server and then an unreachable one, and a few vendored Unity
 * helpers. Each test resets or sets the shared World state, or the environment variables, that it
 * relies on.
 */
using System;
using com.dev.util.SecurityHelper;
using RenleRa.Json.Examples;
using UnityEngine;
using UnityToolbag;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void J43_AesRoundTripAndDigests()
	{
		AesEncryption aes = new AesEncryption("pass", "salt-key");
		string secret = aes.Encrypt("coins=100");
		Assert.NotEqual("coins=100", secret);
		// Encryption is deterministic for a given password and salt, so a second instance must
		// produce the same ciphertext.
		Assert.Equal(secret, new AesEncryption("pass", "salt-key").Encrypt("coins=100"));
		Assert.Equal("coins=100", aes.Decrypt(secret));
		// A wrong password and a non-base64 input both make Decrypt return null instead of
		// throwing.
		Assert.Null(new AesEncryption("other", "salt-key").Decrypt(secret));
		Assert.Null(aes.Decrypt("not base64!"));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashHelper.md5("abc"));
		Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HashHelper.sha256("abc"));
		Assert.Null(HashHelper.md5(null));
	}

	[Fact]
	public void J44_NetworkTimeOnlineAndTheLocalClockOffline()
	{
		// Online the server's UTC time comes back whatever the zone; offline the code takes the local clock as UTC+7.
		using (GameServer server = GameServer.StartLocal())
		{
			World.Reset();
			World.ClockHour(DateTime.UtcNow.Hour);
			Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
			Assert.InRange((long)DateTimeUtil.GetNistTimeInMilliseconds() / 1000 - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -300, 300);
			// Loopback port 1 should refuse the connection, which forces the offline branch;
			// ClearCachedData then makes TimeZoneInfo reread TZ.
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
			Environment.SetEnvironmentVariable("TZ", "Etc/GMT-7");
			TimeZoneInfo.ClearCachedData();
			Assert.InRange((DateTimeUtil.GetCurrentTime() - DateTime.Now).TotalMinutes, -5, 5);
			Assert.Equal(DateTime.Now.Date, DateTimeUtil.NistTimeToDatetime(0).Date);
			Environment.SetEnvironmentVariable("GAME_SERVER", null);
		}
	}

	[Fact]
	public void J45_VendoredPieces()
	{
		World.Reset();
		new JNSimpleObjectSample().Sample();
		Assert.Contains("4", Engine.Logs);
		Assert.Equal(Screen.width, UniWebViewHelper.screenWidth);
		Assert.Equal("file:///android_asset/a.html", UniWebViewHelper.streamingAssetURLForPath("a.html"));
		GameObject go = new GameObject("cached");
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		CacheBehaviour cache = go.AddComponent<CacheBehaviour>();
		// CacheBehaviour hands back the components already on its GameObject, and null for a
		// missing one such as the renderer.
		Assert.Same(body, cache.rigidbody2D);
		Assert.Same(go.transform, cache.transformH);
		Assert.Null(cache.renderer);
	}
}
