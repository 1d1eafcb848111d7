/*
 * Contract for an image view with a settable flag that forces still-image caching.
 */
namespace AlreTor.BLL.CurrentPlatform.Views;

public interface ISSImageView
{
    bool ForceStillImageCaching { get; set; }
}
