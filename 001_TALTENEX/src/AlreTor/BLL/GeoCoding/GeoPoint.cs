namespace AlreTor.BLL.GeoCoding
{
    /// <summary>
    /// A position on Earth in decimal degrees (WGS 84).
    /// </summary>
    public class GeoPoint
    {
        /// <summary>The middle of Denmark, where a map of the country is centred.</summary>
        public static GeoPoint DK_CENTER => new GeoPoint(56.2639, 9.5018);

        /// <summary>The association's headquarters (Brøndby).</summary>
        public static GeoPoint TALTENEX_HQ => new GeoPoint(55.6496, 12.4178);

        public GeoPoint()
        {
        }

        public GeoPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        /// <summary>When the position was measured; default when it is not a measured fix.</summary>
        public System.DateTime Obtained { get; set; }

        public double Longitude { get; set; }

        public override string ToString() => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"{Latitude},{Longitude}");
    }
}
