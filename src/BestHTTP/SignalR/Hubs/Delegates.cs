/*
 * Callback signatures for a Hub. An incoming method call comes either as a MethodCallMessage or as
 * a name and arguments. Failure, progress and result replies each come with the ClientMessage they
 * answer.
 */
namespace BestHTTP.SignalR.Hubs
{
    using BestHTTP.SignalR.Messages;

    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);

    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);

    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
}
