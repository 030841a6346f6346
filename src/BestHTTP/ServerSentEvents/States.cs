/*
 * The states an EventSource can report, from Initial to Closed.
 */
namespace BestHTTP.ServerSentEvents
{
    public enum States
    {
        Initial,

        Connecting,
        Open,
        Retrying,

        Closing,
        Closed
    }
}
