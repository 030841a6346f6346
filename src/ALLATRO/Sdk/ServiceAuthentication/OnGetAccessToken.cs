/*
 * Callback shapes for an access-token request: the token on success, or a code and message on
 * failure.
 */
namespace ALLATRO.Sdk.ServiceAuthentication
{
	public delegate void OnGetAccessTokenSuccess(string accessToken);
	public delegate void OnGetAccessTokenFail(long code, string message);
}
