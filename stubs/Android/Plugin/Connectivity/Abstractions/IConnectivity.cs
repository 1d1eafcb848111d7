// Plain Android stand-in (stubs/): Plugin.Connectivity's connectivity interface (the members the callers use).
using System.Threading.Tasks;

namespace Plugin.Connectivity.Abstractions
{
    public partial interface IConnectivity
    {
        bool IsConnected { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;

        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
    }
}
