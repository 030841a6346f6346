using System.Collections.Concurrent;

using BestHTTP.Extensions;
using BestHTTP.Futures;
using BestHTTP.SignalR;
using BestHTTP.SignalRCore.Messages;
using BestHTTP.Timings;
#if !BESTHTTP_DISABLE_WEBSOCKET
using BestHTTP.WebSocket;
#endif

namespace BestHTTP.SignalRCore
{
    #region Enums

    public enum ConnectionStates
    {
        Initial,
        Authenticating,
        Negotiating,
        Connected,
        CloseInitiated,
        Closed
    }
    #endregion
}
