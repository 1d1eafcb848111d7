using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewInteraction;

/// <summary>
/// Configuration for a page in edit mode
/// </summary>
public class GenericViewEditPageViewInteractionBase : RxViewInteractionConfiguration
{
    #region Properties
    public ColorInfo PageBackgroundColorInfo { get; set; }
    public BackgroundImageInfo PageBackgroundImage { get; set; }
    public bool PageBackgroundInContentView { get; set; }
    /// <summary>
    /// Pages render a header unless this is turned off explicitly.
    /// </summary>
    public bool RenderPageHeader { get; set; } = true; //Default true
    #endregion

    #region Constructors
    /// <summary>
    /// Configuration for a page in edit mode
    /// </summary>
    public GenericViewEditPageViewInteractionBase() { }

    /// <summary>
    /// Configuration for a page in edit mode having a background color on the main edit view
    /// </summary>
    public GenericViewEditPageViewInteractionBase(ColorInfo pageBackgroundColorInfo)
    {
        PageBackgroundColorInfo = pageBackgroundColorInfo;
    }

    /// <summary>
    /// Configuration for a page in edit mode having a background image on the main edit view
    /// </summary>
    public GenericViewEditPageViewInteractionBase(ImageReference pageBackgroundImage)
    {
        // Only the image is set; the other BackgroundImageInfo fields keep their defaults.
        PageBackgroundImage = new BackgroundImageInfo() { Image = pageBackgroundImage };
    }
    #endregion
}
