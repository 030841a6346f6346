// Stand-in for the BestHTTP types and namespaces that the vendored src/BestHTTP files name but lack (declarations only).
namespace BestHTTP.Connections { public class ConnectionBase { } }
namespace BestHTTP.Connections.Intenral { internal class Placeholder { } }
namespace BestHTTP.Caching { internal class Placeholder { } }
namespace BestHTTP.Cookies { internal class Placeholder { } }
namespace BestHTTP.HostSetting { internal class Placeholder { } }
namespace BestHTTP.PlatformSupport.Memory { internal class Placeholder { } }
namespace BestHTTP.PlatformSupport.TcpClient { internal class Placeholder { } }
namespace BestHTTP.Timings { internal class Placeholder { } }
namespace BestHTTP.WebSocket { internal class Placeholder { } }
namespace BestHTTP.SecureProtocol.Asn1.Pkcs { internal class Placeholder { } }
namespace BestHTTP.Futures { public interface IFuture<T> { } }
namespace BestHTTP.ServerSentEvents { public class EventSource { } public class Message { } }
namespace BestHTTP.SignalR { public class Connection { } }
namespace BestHTTP.SignalR.Authentication { public interface IAuthenticationProvider { } }
namespace BestHTTP.SignalR.Hubs { public class Hub { } }
namespace BestHTTP.SignalR.Messages
{
	public class ClientMessage { }
	/// <summary>
	/// These are empty here, unlike BestHTTP, where these SignalR messages carry the hub call, its
	/// result, progress or error.
	/// </summary>
	public class MethodCallMessage { }
	public class FailureMessage { }
	public class ProgressMessage { }
	public class ResultMessage { }
}
namespace BestHTTP.SignalR.Transports { public class TransportBase { } public enum TransportStates { } }
namespace BestHTTP.SignalRCore { public interface IAuthenticationProvider { } }
namespace BestHTTP.SignalRCore.Messages { public enum MessageTypes { } }
