using System;
using System.Collections.Generic;
using AlreTor.BLL.GeoCoding;
using AlreTor.BLL.GoogleMap;
using ReactiveUI;

namespace AlreTor.BLL.Maps
{
    /// <summary>
    /// Only the properties with backing fields raise change notifications. The plain
    /// auto-properties (address parts, coordinates, camera, UserLocation) notify nothing, so a
    /// change to them after binding goes unseen.
    /// </summary>
    public class MapModel : ReactiveObject
    {
        #region member variables

        /// <summary>
        /// RaiseAndSetIfChanged compares the stored reference. Adding to or removing from a list
        /// already assigned raises no change; assign a new list instead.
        /// </summary>
        private List<GeoPoint> _geoPoints;
        private GeoPoint _targetGeoPoint;
        private bool _showMyLocation;
        private List<IGoogleMapMarker> _markers;

        private MapPinModel _targetPin;
        /// <summary>
        /// Backs both PrimaryPins and the obsolete Pins. A set through either one changes both, but
        /// the notification names only the property that was set.
        /// </summary>
        private List<MapPinModel> _primaryPins;
        private List<MapPinModel> _extraPins;

        /// <summary>
        /// Held as an int, unlike the string Zip, so a zip text must be parsed before it is
        /// assigned.
        /// </summary>
        private int _nativeNavigationZip;
        private string _nativeNavigationCity;
        private string _nativeNavigationDescription;
        private string _nativeNavigationAddress;

        #endregion

        #region properties

        public string MapsApiKey { get; set; }

        /// <summary>
        /// The name of the location/venue.
        /// </summary>
        public string LocationName { get; set; }

        /// <summary>
        /// Address without zip and city.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Zip code. Example: 5000
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// City real name. Example: Odense C
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Local name for the city. Example: Odense C
        /// </summary>
        public string LocalCity { get; set; }

        /// <summary>
        /// Zip code and local city name. Example 5000 Odense C
        /// </summary>
        public string ZipCity { get; set; }

        /// <summary>
        /// Country. Example: Denmark
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Latitude value
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude value
        /// </summary>
        public double Longitude { get; set; }


        public string ID { get; set; }
        public string Number { get; set; }

        /// <summary>
        /// Null only when all three parts are NullOrEmpty. Otherwise the parts are joined with
        /// commas and empty parts are kept.
        /// </summary>
        public string GeoLocateSearchString
        {
            get
            {
                if( Address.NullOrEmpty() && Zip.NullOrEmpty() && City.NullOrEmpty() )
                {
                    return null;
                }
                else
                {
                    // Example: Address null, Zip "5000", City "Odense C" gives ",5000,Odense C".
                    return string.Format( "{0},{1},{2}", Address, Zip, City );
                }

            }
        }


        /// <summary>
        /// First result will be used as the primary geopoint if multiple points are found in geolocation
        /// </summary>
        public List<GeoPoint> GeoPoints
            { get => _geoPoints; set => this.RaiseAndSetIfChanged(ref _geoPoints, value); }

        /// <summary>
        /// Determines the map center and the default map pin location
        /// </summary>
        public GeoPoint TargetGeoPoint
            { get => _targetGeoPoint; set => this.RaiseAndSetIfChanged(ref _targetGeoPoint, value); }

        /// <summary>
        /// Initial map camera zoom level
        /// </summary>
        public double InitialCameraZoom { get; set; } = 1250;

        /// <summary>
        /// Initial map camera location
        /// </summary>
        public GeoPoint InitialCameraLocation { get; set; } = GeoPoint.DK_CENTER;

        public GeoPoint UserLocation { get; set; }

        /// <summary>
        /// Controls wether or not the MapControl should show the dedicated "Current Location" mypin.
        /// </summary> 
        public bool ShowMyLocation
            { get => _showMyLocation; set => this.RaiseAndSetIfChanged(ref _showMyLocation, value); }

        public List<IGoogleMapMarker> Markers
            { get => _markers; set => this.RaiseAndSetIfChanged(ref _markers, value); }

        public string NativeNavigationAddress
            { get => _nativeNavigationAddress; set => this.RaiseAndSetIfChanged(ref _nativeNavigationAddress, value); }

        public int NativeNavigationZip
            { get => _nativeNavigationZip; set => this.RaiseAndSetIfChanged(ref _nativeNavigationZip, value); }
    
        public string NativeNavigationCity
            { get=> _nativeNavigationCity; set => this.RaiseAndSetIfChanged(ref _nativeNavigationCity, value); }

        public string NativeNavigationDescription
            { get => _nativeNavigationDescription; set => this.RaiseAndSetIfChanged(ref _nativeNavigationDescription, value); }

        /// <summary>
        /// Main map pin
        /// </summary>
        public MapPinModel TargetPin
            { get => _targetPin; set => this.RaiseAndSetIfChanged(ref _targetPin, value); }

        /// <summary>
        /// List of map pins. 
        /// </summary>
        [Obsolete( "Use the property 'PrimaryPins'" )]
        public List<MapPinModel> Pins
            { get => _primaryPins; set => this.RaiseAndSetIfChanged(ref _primaryPins, value); }

        /// <summary>
        /// List of map pins.
        /// </summary>
        public List<MapPinModel> PrimaryPins 
            { get => _primaryPins; set => this.RaiseAndSetIfChanged(ref _primaryPins, value); }

        /// <summary>
        /// List of map pins.
        /// </summary>
        public List<MapPinModel> ExtraPins 
            { get => _extraPins; set => this.RaiseAndSetIfChanged(ref _extraPins, value); }

        #endregion
    }

}
