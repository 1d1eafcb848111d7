/*
 * Returns the plain arithmetic mean of the points' latitudes and longitudes.
 */
using AlreTor.BLL.GeoCoding;
using System.Collections.Generic;

namespace AlreTor.BLL.Utilities
{
    public static class GeoCodingUtils
    {
        public static GeoPoint GetGeoCentroid(this List<GeoPoint> geopoints)
        {
            double[] centroidCoords = new double[2];
            
            foreach (var gp in geopoints)
            {
                centroidCoords[0] += gp.Latitude;
                centroidCoords[1] += gp.Longitude;
            }

            // An empty list divides 0 by 0, so both coordinates come out NaN; a null list throws
            // at the foreach.
            centroidCoords[0] = centroidCoords[0] / geopoints.Count;
            centroidCoords[1] = centroidCoords[1] / geopoints.Count;

            return new GeoPoint()
            {
                Latitude = centroidCoords[0],
                Longitude = centroidCoords[1]
            };
        }
    }
}
