/*
 * Holds the token and lifetime parsed from the login response. It saves them to PlayerPrefs with
 * an absolute expiry time and judges validity from those saved values.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.ServiceAuthentication
{
	public class TokenResponse
	{
		[JsonProperty("x-auth-token")]
		public string accessToken;

		[JsonProperty("expires_in")]
		public int expiresIn;

		public void Save()
		{
			PlayerPrefs.SetString(Constants.SERVICE_AUTHENTICATION_TOKEN, accessToken);
			// The lifetime becomes an absolute local time: an expires_in of 3600 at 10:00 is
			// stored as 11:00.
			PlayerPrefs.SetString(Constants.SERVICE_AUTHENTICATION_EXPIRE_IN, DateTime.Now.AddSeconds(expiresIn).ToString());
		}

		public bool IsInvalid()
		{
			// This overwrites accessToken with the saved value, so the check always reflects
			// PlayerPrefs rather than the parsed field.
			accessToken = PlayerPrefs.GetString(Constants.SERVICE_AUTHENTICATION_TOKEN, string.Empty);
			string time = PlayerPrefs.GetString(Constants.SERVICE_AUTHENTICATION_EXPIRE_IN, string.Empty);
			if (String.IsNullOrEmpty(time))
			{
				return true;
			}

			DateTime expireIn = Convert.ToDateTime(time);
			// The token is invalid once the current time is past the expiry or the saved token is
			// empty.
			if (DateTime.Compare(DateTime.Now, expireIn) > 0 || String.IsNullOrEmpty(accessToken))
			{
				return true;
			}

			return false;
		}
	}
}
