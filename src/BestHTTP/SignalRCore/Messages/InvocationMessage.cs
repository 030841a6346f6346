/*
 * Plain data for an invocation: message type, id, a nonblocking flag, the target name and the
 * arguments.
 */
namespace BestHTTP.SignalRCore.Messages
{
    public struct InvocationMessage
    {
        public MessageTypes type;

        public string invocationId;
        public bool nonblocking;
        
        public string target;

        public object[] arguments;
    }
}
