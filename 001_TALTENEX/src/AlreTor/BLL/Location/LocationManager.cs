/*
 * Base for location sources. Subclasses override the start, stop and request methods, which do
 * nothing here. They also write the protected-set properties and call the protected Raise helpers
 * to notify subscribers. SetLocation is the public path that replaces Location and raises
 * LocationChanged.
 */
using System;
using System.Collections.Generic;

using AlreTor.BLL.GeoCoding;

namespace AlreTor.BLL.Location
{
	public abstract class LocationManager
    {
		#region member variables

		protected long updateFrequencyMS;
		protected int movementThresholdMeters;

		#endregion

		#region nested types

		/// <summary>
		/// Undefined is 0, so it is the value any LocationManagerEventArgs built without an
		/// availability carries.
		/// </summary>
		public enum ServiceAvailability
		{
			Undefined = 0,
			Available,
			Unavailable,
			TemporarilyUnavailable
		}

		public enum Provider
		{
			/// <summary>
			/// GPS is 0, so CurrentProvider reads GPS until a subclass sets it.
			/// </summary>
			GPS = 0,
			Network
		}
		#endregion

		#region events
		public event EventHandler<LocationManagerEventArgs> Initialized;
		/// <summary>
		/// Each Raise helper checks for subscribers first, because invoking an event with no
		/// handlers attached throws a NullReferenceException.
		/// </summary>
		protected void RaiseInitialized()
		{
			if( Initialized != null )
			{
				Initialized( this, new LocationManagerEventArgs() );
			}
		}

		/// <summary>
		/// The nullable result is passed directly as the event argument instead of being wrapped in
		/// LocationManagerEventArgs.
		/// </summary>
		public event EventHandler<bool?> PermissionRequestComplete;
		protected void RaisePermissionRequestComplete( bool? authorized )
		{
			if( PermissionRequestComplete != null ){
				PermissionRequestComplete( this, authorized );
			}
		}

		public event EventHandler<LocationManagerEventArgs> LocationChanged;
		protected void RaiseLocationChanged( GeoPoint location )
		{
			if( LocationChanged != null )
			{
				LocationChanged( this, new LocationManagerEventArgs( location ) );
			}
		}

		public event EventHandler<LocationManagerEventArgs> StatusChanged;
		protected void RaiseStatusChanged( ServiceAvailability availability )
		{
			if( StatusChanged != null )
			{
				StatusChanged( this, new LocationManagerEventArgs( availability ) );
			}
		}

		protected void RaiseStatusChanged( ServiceAvailability availability, string provider )
		{
			if( StatusChanged != null )
			{
				StatusChanged( this, new LocationManagerEventArgs( availability, provider ) );
			}
		}

		public event EventHandler<LocationManagerEventArgs> ProviderEnabled;
		protected void RaiseProviderEnabled( string provider )
		{
			if( ProviderEnabled != null )
			{
				ProviderEnabled( this, new LocationManagerEventArgs( provider ) );
			}
		}

		public event EventHandler<LocationManagerEventArgs> ProviderDisabled;
		protected void RaiseProviderDisabled( string provider )
		{
			if( ProviderDisabled != null )
			{
				ProviderDisabled( this, new LocationManagerEventArgs( provider ) );
			}
		}
		#endregion

		#region constructors

		/// <summary>
		/// Defaults to a 2000 ms update interval and a 1 m movement threshold.
		/// </summary>
		public LocationManager()
		{
			updateFrequencyMS = 2000;
			movementThresholdMeters = 1;
		}

		public LocationManager( long updateFrequencyMS, int movementThresholdMeters )
		{
			this.updateFrequencyMS = updateFrequencyMS;
			this.movementThresholdMeters = movementThresholdMeters;
		}

		/// <summary>
		/// Unlike the other constructors, this one sets neither field, so the interval and
		/// threshold stay 0, and it raises no LocationChanged.
		/// </summary>
		public LocationManager( GeoPoint location )
		{
			Location = location;
		}

		#endregion

		#region properties

		public bool ServicesEnabled { get; protected set; }
		public GeoPoint Location { get; protected set; }
		public bool IsRunning { get; protected set; }

		public bool HasLocation
		{
			get
			{
				// Counts a location only when both coordinates are non-zero. A point with a
				// latitude or longitude of exactly zero reports false.
				return Location != null && Location.Latitude != 0 && Location.Longitude != 0;
			}
		}

		public Provider CurrentProvider { get; protected set; }
		/// <summary>
		/// Stays null until a subclass assigns it, since no constructor here creates the list.
		/// </summary>
		public List<Provider> AvailableProviders { get; protected set; }

		#endregion

		#region virtual methods

		public virtual void StartUpdating() {}
		public virtual void StopUpdating() {}

		public virtual void RequestUpdate() {}
		#endregion

		/// <summary>
		/// LocationChanged fires on every call, even when the new point equals the old one or is
		/// null.
		/// </summary>
		public void SetLocation( GeoPoint location )
		{
			Location = location;
			RaiseLocationChanged( Location );
		}
	}
}
