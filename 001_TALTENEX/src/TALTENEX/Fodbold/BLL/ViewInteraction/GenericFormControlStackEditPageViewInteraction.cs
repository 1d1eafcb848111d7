using AlreTor.BLL.ControlConfiguration;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

/// <summary>
/// Configuration for a page in edit mode, containing any kind of form controls organized vertically in a stack
/// </summary>
public class GenericFormControlStackEditPageViewInteraction : GenericViewEditPageViewInteractionBase
{
    #region Properties
    /// <summary>
    /// Stored as an array, so the controls are copied once when the page is built.
    /// </summary>
    public IControlConfiguration[] Controls { get; set; }
    #endregion

    #region Constructors
    /// <summary>
    /// Configuration for a page in edit mode, containing any kind of form controls organized vertically in a stack
    /// </summary>
    public GenericFormControlStackEditPageViewInteraction(IEnumerable<IControlConfiguration> controls)
    {
        // A null sequence throws here; an empty one gives a page with no controls.
        Controls = controls.ToArray();
    }

    /// <summary>
    /// Configuration for a page in edit mode, containing any kind of form controls organized vertically in a stack
    /// </summary>
    public GenericFormControlStackEditPageViewInteraction(string title, IEnumerable<IControlConfiguration> controls)
    {
        // The title is set before the controls, but neither depends on the other.
        ViewTitle = title;
        Controls = controls.ToArray();
    }

    /// <summary>
    /// Configuration for a page in edit mode, containing any kind of form controls organized vertically in a stack
    /// </summary>
    public GenericFormControlStackEditPageViewInteraction(string title, string subtitle, IEnumerable<IControlConfiguration> controls)
    {
        ViewTitle = title;
        ViewSubtitle = subtitle;
        Controls = controls.ToArray();
    }
    #endregion
}
