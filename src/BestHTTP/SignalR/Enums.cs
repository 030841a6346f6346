using System;

namespace BestHTTP.SignalR
{
    #region Enums

    /// <summary>
    /// Explicit values 0 to 6 fix each type's number; keep them if members move.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// Doesn't contain any messages. The client defines periodic behaviors depending on this message. For example when received, sends the cached messages.
        /// </summary>
        KeepAlive = 0,

        /// <summary>
        /// JSon encoded representations of got method call messages.
        /// </summary>
        Data = 1,

        /// <summary>
        /// Concatenated multi-message array messages. This message type optimizes the transport size when concurrent messages are sent.
        /// </summary>
        Multiple = 2,

        /// <summary>
        /// Json encoded result of a method call.
        /// </summary>
        Result = 3,

        /// <summary>
        /// Json encoded failure message of a method call.
        /// </summary>
        Failure = 4,

        MethodCall = 5,

        Progress = 6
    }

    /// <summary>
    /// Numbered in listed order, from 0 (Negotiate) to 7 (Ping).
    /// </summary>
    public enum RequestTypes
    {
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }

    public enum ConnectionStates
    {
        Initial,
        Authenticating,
        Negotiating,
        Connecting,
        Connected,
        Reconnecting,
        Closed
    }

    /// <summary>
    /// Byte-backed; Protocol_2_0 is 0 and Protocol_2_2 is 2.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        Protocol_2_0,
        Protocol_2_1,
        Protocol_2_2
    }

    /// <summary>
    /// WebSocket is zero, so an unset transport reads as WebSocket.
    /// </summary>
    public enum TransportTypes
    {
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
    #endregion
}
