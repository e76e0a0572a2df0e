// Stand-in for BestHTTP's HTTPManager (BestHTTP.HTTPManager): the settings the game sets before its
// first request, and the one .NET HttpClient the stand-in's requests share. The connect timeout is
// applied to each new connection as it is made, so changing it later still takes effect.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly object sLock = new object();
        private static HttpClient sClient;

        public static TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);

        public static TimeSpan RequestTimeout { get; set; } = TimeSpan.FromSeconds(60);

        // Read when the first request is sent.
        public static byte MaxConnectionPerServer { get; set; } = 4;

        internal static HttpClient Client
        {
            get
            {
                lock (sLock)
                {
                    if (sClient == null)
                    {
                        var handler = new SocketsHttpHandler
                        {
                            MaxConnectionsPerServer = Math.Max((int)MaxConnectionPerServer, 1),
                            AutomaticDecompression = DecompressionMethods.All,
                            UseProxy = false,
                            ConnectCallback = ConnectAsync,
                        };
                        sClient = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
                    }
                    return sClient;
                }
            }
        }

        private static async ValueTask<System.IO.Stream> ConnectAsync(SocketsHttpConnectionContext context, CancellationToken token)
        {
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                timeout.CancelAfter(ConnectTimeout);
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, timeout.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException) when (!token.IsCancellationRequested)
                {
                    socket.Dispose();
                    throw new ConnectTimeoutException(context.DnsEndPoint, ConnectTimeout);
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
            return new NetworkStream(socket, true);
        }
    }

    // Thrown inside the stand-in when a connection isn't made within HTTPManager.ConnectTimeout.
    internal sealed class ConnectTimeoutException : Exception
    {
        public ConnectTimeoutException(DnsEndPoint endPoint, TimeSpan timeout)
            : base("Connecting to " + endPoint.Host + ":" + endPoint.Port + " timed out after " + timeout.TotalSeconds + "s")
        {
        }
    }
}
