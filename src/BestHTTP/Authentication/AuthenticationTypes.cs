/*
 * HTTP authentication schemes: Basic, Digest, or Unknown as the zero default.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,

        Basic,

        Digest
    }
}
