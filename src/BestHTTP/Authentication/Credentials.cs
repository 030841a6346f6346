/*
 * Stores an authentication type, user name and password, none of which can change after
 * construction. The two-argument constructor sets the type to AuthenticationTypes.Unknown.
 */
namespace BestHTTP.Authentication
{
    /// <summary>
    /// Information to be able to be authenticate with headers.
    /// </summary>
    public sealed class Credentials
    {
        public Credentials(string userName, string password)
            : this(AuthenticationTypes.Unknown, userName, password)
        { }

        public Credentials(AuthenticationTypes type, string userName, string password)
        {
            this.Type = type;
            this.UserName = userName;
            this.Password = password;
        }

        /// <summary>
        /// The setters are private, so new credentials mean creating a new instance.
        /// </summary>
        public AuthenticationTypes Type { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
    }
}
