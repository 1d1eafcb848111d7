// Plain Android stand-in (stubs/): Plugin.Connectivity's connectivity change event and its arguments.
using System;

namespace Plugin.Connectivity.Abstractions
{
    public partial class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);
}
