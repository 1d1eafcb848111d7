// Plain Android stand-in (stubs/): Plugin.Connectivity's entry point; Current answers from this machine's network.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static partial class CrossConnectivity
    {
        private static readonly Lazy<IConnectivity> current = new Lazy<IConnectivity>(() => new ConnectivityImplementation());

        public static IConnectivity Current => current.Value;
    }
}
