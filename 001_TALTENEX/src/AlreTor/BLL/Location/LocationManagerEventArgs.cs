/*
 * Carries the data for every LocationManager event. Each constructor fills only its own subset, so
 * unset members stay null and Availability stays Undefined. Provider is a plain string here, not
 * the LocationManager.Provider enum.
 */
using System;
using AlreTor.BLL.GeoCoding;

namespace AlreTor.BLL.Location
{
	public class LocationManagerEventArgs : EventArgs
	{
		public LocationManagerEventArgs() {}
		public LocationManagerEventArgs( GeoPoint gp )
		{
			this.Location = gp;
		}

		public LocationManagerEventArgs( LocationManager.ServiceAvailability availability )
		{
			Availability = availability;
		}
		public LocationManagerEventArgs( LocationManager.ServiceAvailability availability, string provider )
		{
			Availability = availability;
			Provider = provider;
		}

		public LocationManagerEventArgs( string provider )
		{
			Provider = provider;
		}

		public GeoPoint Location { get; set; }
		public LocationManager.ServiceAvailability Availability { get; set; }
		public string Provider { get; set; }
	}
}
