/*
 * Keeps a single persistent instance that gets an access token by posting to the chosen server's
 * /login with device id and client key headers. Results go out through onSuccess and onError.
 * Awake picks the base URL and requests a token right away. The public GetAccessToken reuses the
 * saved token while TokenResponse judges it valid, and isLoading allows only one login request at
 * a time.
 */
using System;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.ServiceAuthentication
{
	public class ServiceAuthenController : MonoBehaviour
	{
		public static ServiceAuthenController Instance { get; private set; }

		public string clientKey;
		public bool isSandbox;
		public OnGetAccessTokenSuccess onSuccess;
		public OnGetAccessTokenFail onError;
		private string url;
		private TokenResponse token;
		private bool isLoading;

		void Awake()
		{
			if (Instance == null)
			{
				Instance = this;
			}
			else
			{
				// A duplicate destroys itself and returns before Init, so only the first instance
				// requests a token.
				Destroy(gameObject);
				return;
			}

			DontDestroyOnLoad(this);
			Init();
			GetAccessToken();
		}

		public void Init()
		{
			if (isSandbox)
			{
				url = Constants.SERVER_SANDBOX_URL;
			}
			else
			{
				url = Constants.SERVER_REAL_URL;
			}

			// IsInvalid reads PlayerPrefs, so a token saved in an earlier session can still count
			// as valid for this empty object.
			token = new TokenResponse();
		}

		public void GetAccessToken(bool isForceRenew = false)
		{
			// A forced renewal skips the validity check, but it still does nothing while a request
			// is already pending.
			if (isForceRenew)
			{
				Debug.Log("isForceRenew");
				// With no arguments this call binds to the private overload, which sends the
				// request.
				GetAccessToken();
			}
			else
			{
				if (token == null || token.IsInvalid())
				{
					Debug.Log("token.IsInvalid");
					GetAccessToken();
				}
				else
				{
					// A valid saved token is reported at once, during this same call.
					if (onSuccess != null)
					{
						onSuccess(token.accessToken);
					}
				}
			}
		}

		public string GetCurrentAccessToken()
		{
			// When the token is invalid, this starts a request and returns an empty string; the
			// new token arrives later through onSuccess.
			if (token == null || token.IsInvalid())
			{
				GetAccessToken(false);
				return string.Empty;
			}

			return token.accessToken;
		}

		private void GetAccessToken()
		{
			// Further calls are ignored while a request is pending; that pending callback will
			// report the result.
			if (isLoading)
			{
				return;
			}

			isLoading = true;
			var request = new HTTPRequest(new Uri(url + "/login"), HTTPMethods.Post, GetAccessTokenCallback);
			request.AddHeader(Constants.HEADER_AUTH_DEVICE_ID, GetDeviceId());
			request.AddHeader(Constants.HEADER_AUTH_CLIENT_KEY, clientKey);
			request.Send();
		}

		private void GetAccessTokenCallback(HTTPRequest request, HTTPResponse response)
		{
			isLoading = false;
			// A null response means no response was received, and it is reported as 408.
			if (response == null)
			{
				if (onError != null)
				{
					onError(Constants.HTTP_REQUEST_TIMEOUT, "Network connection problems");
				}
			}
			else
			{
				if (response.IsSuccess)
				{
					// The parsed body replaces the token and is saved together with its expiry.
					token = JsonConvert.DeserializeObject<TokenResponse>(response.DataAsText);
					token.Save();
					if (onSuccess != null)
					{
						onSuccess(token.accessToken);
					}
				}
				else
				{
					if (onError != null)
					{
						onError(response.StatusCode, response.Message + ": " + response.DataAsText);
					}
				}
			}
		}

		public string GetDeviceId()
		{
			// Reads android_id from Settings.Secure through Android Java interop classes.
			var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			var secureSettings = new AndroidJavaClass("android.provider.Settings$Secure");
			return secureSettings.CallStatic<string>("getString", contentResolver, "android_id");
		}
	}
}
