using System.Collections.Generic;

using BestHTTP.SignalR.Hubs;

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// A common interface for user selectable Json encoders.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        /// Encodes an object into a Json string.
        /// </summary>
        string Encode(object obj);

        /// <summary>
        /// Returns the whole message context as a Dictionary.
        /// </summary>
        IDictionary<string, object> DecodeMessage(string json);

    }
}
