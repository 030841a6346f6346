using System;
using BestHTTP.Futures;

namespace BestHTTP.SignalRCore
{
    public enum TransferModes
    {
        Binary,
        Text
    }

    public enum TransportTypes
    {
#if !BESTHTTP_DISABLE_WEBSOCKET
        WebSocket
#endif
    }

    public enum TransportStates
    {
        Initial,
        Connecting,
        Connected,
        Closing,
        Failed,
        Closed
    }

    public interface ITransport
    {
        TransferModes TransferMode { get; }

        TransportTypes TransportType { get; }

        TransportStates State { get; }

        string ErrorReason { get; }

        event Action<TransportStates, TransportStates> OnStateChanged;

        void StartConnect();

        void StartClose();

        void Send(byte[] msg);
    }
}
