/*
 * What a hub offers its Connection: sending calls, checking whether a message id was sent,
 * closing, and handling incoming calls and messages.
 */
namespace BestHTTP.SignalR.Hubs
{
    using BestHTTP.SignalR.Messages;

    public interface IHub
    {
        Connection Connection { get; set; }

        bool Call(ClientMessage msg);

        bool HasSentMessageId(ulong id);

        void Close();

        void OnMethod(MethodCallMessage msg);

        void OnMessage(IServerMessage msg);
    }
}
