// Opens a full-screen overlay for an image and hands it to the caller to configure and show.
using System;
using Android.Content;
using OverlayView = TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView.FullScreenOverlayView;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    public static class FullScreenImageViewerExtensions
    {
        public static void ConfigureAndShowFullScreenImageViewer(this Context context, Action<OverlayView> configure)
            => configure(OverlayView.Create(context));
    }
}
