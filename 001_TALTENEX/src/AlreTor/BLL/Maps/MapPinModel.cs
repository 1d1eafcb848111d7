/*
 * Holds the data for one map pin and has no behaviour of its own. Constructors that take
 * coordinates build a new GeoPoint from them, and the others leave GeoPoint null.
 */
using AlreTor.BLL.GeoCoding;

namespace AlreTor.BLL.Maps
{
    public class MapPinModel
    {
        /// <summary>
        /// Undefined is 0, so pins built without a pinType argument report Undefined.
        /// </summary>
        public enum MapPinType
        {
            Undefined = 0,
            MyLocation = 1,
            Target = 2
        }

        public string Id { get; set; }
        public GeoPoint GeoPoint { get; set; }
        /// <summary>
        /// Data and NativeImage are typed object, so whatever the caller supplies is kept as given
        /// and must be cast back by whoever reads it.
        /// </summary>
        public object Data { get; set; }

        public string Title { get; set; }
        public string Subtitle { get;set; }
        public string IconName { get; set; }
        public object NativeImage { get; set; }
        public MapPinType PinType { get; set; }

        #region constructors

        public MapPinModel()
        {

        }
        
        public MapPinModel( double lat, double lng, string title )
        {
            this.GeoPoint = new GeoPoint( lat, lng );
            this.Title = title;
        }

        public MapPinModel( double lat, double lng, string title, object data )
        {
            this.GeoPoint = new GeoPoint( lat, lng );
            this.Title = title;
            this.Data = data; 
        }

        public MapPinModel( MapPinType pinType )
        {
            this.PinType = pinType;
        }

        public MapPinModel( MapPinType pinType, double lat, double lng, string title )
        {
            this.PinType = pinType;
            this.GeoPoint = new GeoPoint( lat, lng );
            this.Title = title;
        }

        public MapPinModel( MapPinType pinType, double lat, double lng, string title, object data )
        {
            this.PinType = pinType;
            this.GeoPoint = new GeoPoint( lat, lng );
            this.Title = title;
            this.Data = data;
        }
        #endregion
    }
}
