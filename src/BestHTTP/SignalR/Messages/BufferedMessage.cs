using System;

namespace BestHTTP.SignalR.Messages
{
    using BestHTTP.Extensions;
    using BestHTTP.SignalR.Hubs;
    using BestHTTP.SignalR.JsonEncoders;

    /// <summary>
    /// Common interface for method invocation messages.
    /// </summary>
    public interface IHubMessage
    {
        /// <summary>
        /// Id of the message
        /// </summary>
        ulong InvocationId { get; }
    }

    /// <summary>
    /// Common interface for server messages.
    /// </summary>
    public interface IServerMessage
    {
        /// <summary>
        /// Message's type.
        /// </summary>
        MessageTypes Type { get; }

        /// <summary>
        /// Parse and deserializes the message.
        /// </summary>
        void Parse(object data);
    }
}
