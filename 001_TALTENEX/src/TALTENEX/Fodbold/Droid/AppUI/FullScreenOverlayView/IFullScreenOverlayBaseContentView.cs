using System;

namespace TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView
{
    /// <summary>The content of a full-screen overlay: it tells the overlay when it timed out and when to close.</summary>
    public interface IFullScreenOverlayBaseContentView
    {
        event EventHandler<EventArgs> TimedOut;

        event EventHandler<EventArgs> CloseOverlay;
    }
}
