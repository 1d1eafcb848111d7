// Plain Android stand-in (stubs/): the connectivity plugin on this machine: connected while a network interface is up;
// a remote is reachable when a TCP connection to it opens in time. ConnectivityChanged is raised by nothing here.
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public partial class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            try
            {
                using var client = new TcpClient();
                var connect = client.ConnectAsync(host, port);
                return await Task.WhenAny(connect, Task.Delay(msTimeout)) == connect && client.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
