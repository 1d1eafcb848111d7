/*
 * Carries an image's orientation number and an optional GPS location.
 */
using AlreTor.BLL.GeoCoding;

namespace AlreTor.BLL.Media.Imaging
{
    public class ImageMetaData
    {
        public int Orientation { get; set; }

        public GeoPoint GPSLocation { get; set; }
    }
}
