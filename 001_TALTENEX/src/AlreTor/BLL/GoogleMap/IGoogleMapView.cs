using System;

using AlreTor.BLL.ViewModels;

namespace AlreTor.BLL.GoogleMap;

/// <summary>
/// Contract for a map view to work with <see cref="SSMapViewModel" />.
/// </summary>
public interface IGoogleMapView
{
    /// <summary>
    /// Holds reference to corresponding map view model. Use this to manipulate your map markers.
    /// </summary>
    SSMapViewModel ViewModel { get; set; }


    /// <summary>
    /// One-time use action attached to this view that is invoked when the map is ready for use
    /// </summary>
    Action MapReadyAction { get; set; }
        
        
    /// <summary>
    /// Callback for when auto zoom has started - set/overwritten by the view model thus replace this.ViewModel.AutoZoomStarted
    /// </summary>
    Action AutoZoomStarted { get; set; }
}
