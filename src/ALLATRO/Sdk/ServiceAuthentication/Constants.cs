/*
 * Holds shared values for the authentication service: request header names, HTTP status codes and
 * the two server base URLs that ServiceAuthenController picks between by its sandbox flag. It also
 * holds the PlayerPrefs keys under which TokenResponse saves the token and its expiry.
 */
namespace ALLATRO.Sdk.ServiceAuthentication
{
	public class Constants
	{
		public const string HEADER_AUTH_CLIENT_KEY = "X-Auth-Client-Key";
		public const string HEADER_AUTH_SECRET_KEY = "X-Auth-Secret-Key";
		public const string HEADER_AUTH_DEVICE_ID = "X-Auth-Device-Id";
		public const string HEADER_AUTH_TOKEN = "X-Auth-Token";

		public const long HTTP_REQUEST_BAD_REQUEST = 400;
		/// <summary>
		/// ServiceAuthenController also reports this code when a login request comes back with no
		/// response at all.
		/// </summary>
		public const long HTTP_REQUEST_TIMEOUT = 408;
		public const long HTTP_UNAUTHORIZED = 401;

		public const string SERVER_SANDBOX_URL = "https://sandbox-authen.gamestudio.example";
		public const string SERVER_REAL_URL = "https://api.gamestudio.example";

		public const string SERVICE_AUTHENTICATION_TOKEN = "ALLATRO.Sdk.ServiceAuthentication_Token";
		public const string SERVICE_AUTHENTICATION_EXPIRE_IN = "ALLATRO.Sdk.ServiceAuthentication_ExpireIn";
		/// <summary>
		/// 43200 seconds is 12 hours.
		/// </summary>
		public const int TOKEN_EXPIRATION_IN_SECOND = 43200;
	}
}
