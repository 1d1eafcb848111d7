using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.UI;

/// <summary>
/// A touch visual effect view implements a view overlay that will change the graphichal state of a set of managed graphical elements when touching the view, hence creating the impression or appearance that the entire group changes simultaneously.
/// 
/// This visual effect is implemented natively over the set of supported platform SS Mobile UI elements, i.e.: SSButton etc.
/// </summary>
public interface ITouchVisualEffectView
{
    /// <summary>
    /// The effect applied to the managed elements while the view is touched.
    /// </summary>
    TouchVisualEffect TouchDownVisualEffect { get; set; }
    /// <summary>
    /// Colours for the touch-down effect. The background colour is used separately from the
    /// foreground effect colour.
    /// </summary>
    ColorInfo TouchDownVisualEffectColor { get; set; }
    ColorInfo TouchDownVisualEffectBackgroundColor { get; set; }
}
