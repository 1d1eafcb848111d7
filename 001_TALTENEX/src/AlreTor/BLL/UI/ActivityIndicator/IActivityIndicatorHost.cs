using System;
using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.UI.ActivityIndicator;

/// <summary>
/// An activity indicator host is an ISSView that can be positioned inside another ISSView. The activity indicator view will be running for the duration of the time it is attached to a defined host view (as opposed to a global, top-level activity indicator that belongs to the view controller), and be automatically positioned on screen to overlay and center on the host.
/// In order for it to be recognized as a host, its `this.ActivityIndicatorHostId` property must be set by the developer
/// </summary>
public interface IActivityIndicatorHost
{
    /// <summary>
    /// Gets or sets a non-visual identifier for the purpose of inferring this child view to be an activity indicator host
    /// </summary>
    string ActivityIndicatorHostId { get; set; }

    /// <summary>
    /// Called when the spinner starts and when it finishes, for example to disable input on the
    /// host in the meantime.
    /// </summary>
    Action OnActivitySpinnerShowing { get; set; }
    Action OnActivitySpinnerFinished { get; set; }

    /// <summary>
    /// With showIndicator set to false, the host is still marked as busy but no spinner is drawn. A
    /// null tintColor keeps the appearance's own colour.
    /// </summary>
    void SetActivityInProgress(bool activityInProgress, bool showIndicator = true, ActivityIndicatorAppearance indicatorAppearance = ActivityIndicatorAppearance.SpinnerCenterLabelHidden, ColorInfo tintColor = null);
}
