using AlreTor.BLL.GeoCoding;

namespace AlreTor.BLL.GoogleMap;

/// <summary>
/// Contract for a map marker that can represent itself on a <see cref="IGoogleMapView"/>.
/// </summary>
public interface IGoogleMapMarker
{
    /// <summary>
    /// Optional application-scoped ID
    /// </summary>
    string Id { get; set; }

    /// <summary>
    /// The <see cref="GeoPoint" /> of this marker that will be placed onto the map
    /// </summary>
    GeoPoint GeoPoint { get; set; }

    /// <summary>
    /// Optional marker title
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Optional marker description
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// Optional attachment; not used by internal AlreTor code at all
    /// </summary>
    object Data { get; set; }
}
