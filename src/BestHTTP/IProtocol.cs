using System.IO;

#if NETFX_CORE
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
#else
using BufferPoolMemoryStream = System.IO.MemoryStream;
#endif

using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.PlatformSupport.Memory;

namespace BestHTTP
{
    public interface IProtocol
    {
        bool IsClosed { get; }

        void HandleEvents();
    }
}
