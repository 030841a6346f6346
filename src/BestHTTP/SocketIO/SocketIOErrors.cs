namespace BestHTTP.SocketIO
{
    #region Enums

    /// <summary>
    /// Explicit values 0 to 6 keep each error's number fixed when members move; UnknownTransport,
    /// being zero, is also the default of an unset field.
    /// </summary>
    public enum SocketIOErrors
    {
        /// <summary>The transport is not supported by the server.</summary>
        UnknownTransport = 0,
        /// <summary>This is not a socket.io connection error, but a custom one: The socket.io session uses an invalid SID.</summary>
        UnknownSid = 1,
        /// <summary>This is not a socket.io connection error, but a custom one: The protocol is not supported by socket.io.</summary>
        BadHandshakeMethod = 2,
        /// <summary>The server received an event/error that cannot be handled.</summary>
        BadRequest = 3,
        /// <summary>The server has an internal error. Please file an issue at github if meet this error.</summary>
        Internal = 4,
        /// <summary>The error came from an event handler.</summary>
        User = 5,
        /// <summary>It's a custom error from the server, and the ExtraData export a string from the payload.</summary>
        Custom = 6
    }
    #endregion
}
