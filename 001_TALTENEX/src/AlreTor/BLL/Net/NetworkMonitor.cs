/*
 * Tracks connectivity through Plugin.Connectivity and republishes what it learns on the ReactiveUI
 * MessageBus. Shared returns a lazily created instance. StartMonitoring subscribes to connectivity
 * changes, and each change is added to ChangeHistory and sent under the
 * "NetworkMonitor_ConnectivityChanged" contract. PingDomain and CheckConnection probe a fixed host
 * on port 80 with a 5000 ms timeout, store the outcome in DomainReachableState and broadcast it
 * under "NetworkMonitor_DomainReachableStateUpdated".
 */
using System;
using System.Collections.Generic;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using ReactiveUI;
using System.Threading.Tasks;

namespace AlreTor.BLL.Net
{
	public class NetworkMonitor
	{
		private static NetworkMonitor instance;
		public List<ConnectivityChangedEventArgs> ChangeHistory { get; private set; }
		public bool IsConnected { get; private set; }

		public event EventHandler<NetworkMonitorEventArgs> MonitoringStarted;
		public event EventHandler<NetworkMonitorEventArgs> MonitoringStopped;
		public event EventHandler<NetworkMonitorEventArgs> InternetConnected;
		public event EventHandler<NetworkMonitorEventArgs> InternetDisonnected;

	    public ReachableState DomainReachableState { get; private set; }

	    public enum ReachableState
	    {
            Undefined,
            Reachable,
            Unreachable
	    }

		/// <summary>
		/// Creates the instance on first use; because the constructor is public, other instances
		/// with their own history can also exist.
		/// </summary>
		private static NetworkMonitor GetShared()
		{
			if (instance == null)
			{
				instance = new NetworkMonitor();
			}

			return instance;
		}
	    public static NetworkMonitor Shared
	    {
	        get
	        {
	            return GetShared();
	        }
	    }

		/// <summary>
		/// DomainReachableState stays Undefined until a probe finishes.
		/// </summary>
		public NetworkMonitor()
		{
			ChangeHistory = new List<ConnectivityChangedEventArgs>();
			IsConnected = CrossConnectivity.Current.IsConnected;
		    DomainReachableState = ReachableState.Undefined;
		}

		/// <summary>
		/// Removing the handler first stops it from being attached twice when StartMonitoring is
		/// called repeatedly; removing a handler that was never attached does nothing.
		/// </summary>
		public void StartMonitoring()
		{
			StopMonitoring();

			CrossConnectivity.Current.ConnectivityChanged += CrossConnectivity_Current_ConnectivityChanged;
		}

		public void StopMonitoring()
		{
			CrossConnectivity.Current.ConnectivityChanged -= CrossConnectivity_Current_ConnectivityChanged;
		}

		void CrossConnectivity_Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
		{
			ChangeHistory.Add(e);

			MessageBus.Current.SendMessage<ConnectivityChangedEventArgs>(e, "NetworkMonitor_ConnectivityChanged");
		}

	    public async void PingDomain()
	    {
	        await Task.Run(() => 
                DomainReachableState = CrossConnectivity.Current.IsRemoteReachable("www.club-portal.example", 80, 5000).Result ? ReachableState.Reachable : ReachableState.Unreachable);

            MessageBus.Current.SendMessage<ReachableState>(DomainReachableState, "NetworkMonitor_DomainReachableStateUpdated");
        }

	    /// <summary>
	    /// Runs the same probe as PingDomain but can be awaited, updating DomainReachableState
	    /// inside the task and returning true only for Reachable.
	    /// </summary>
	    public async Task<bool> CheckConnection()
	    {
	        var connected = false;

	        await Task.Run(() => {
                connected = (DomainReachableState = CrossConnectivity.Current.IsRemoteReachable("www.club-portal.example", 80, 5000).Result ? ReachableState.Reachable : ReachableState.Unreachable) == ReachableState.Reachable;
	        });

	        MessageBus.Current.SendMessage<ReachableState>(DomainReachableState, "NetworkMonitor_DomainReachableStateUpdated");

	        return connected;
	    }

		public class NetworkMonitorEventArgs : EventArgs
		{
			public NetworkMonitorEventArgs() 
			{
			}
		}
	}
}
