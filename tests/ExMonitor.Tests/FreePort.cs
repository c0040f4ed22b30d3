using System.Net;
using System.Net.Sockets;

namespace ExMonitor.Tests
{
    internal static class FreePort
    {
        /// <summary>
        /// A port of 127.0.0.1 that nothing listens on at the time of the call.
        /// </summary>
        public static int Next()
        {
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int nPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();
            return nPort;
        }
    }
}
