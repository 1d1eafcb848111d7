/*
 * Defines a RelativeLayout base for overlay content. It exposes TimedOut and CloseOverlay events,
 * which subclasses fire through the protected Raise helpers, and it keeps the hosting
 * FullScreenOverlayView once SetHost is called.
 */
using System;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView
{
    /// <summary>
    /// Base class for the content view of the FullScreenOverlayView.
    /// </summary>
    public class FullScreenOverlayBaseContentView : RelativeLayout, IFullScreenOverlayBaseContentView
    {       
        /// <summary>
        /// Null until SetHost is called, so subclasses cannot use it from their constructor.
        /// </summary>
        protected FullScreenOverlayView host;

        public event EventHandler<EventArgs> TimedOut;
        protected void RaiseTimedOut()
        {
            TimedOut.Raise(this);
        }

        public event EventHandler<EventArgs> CloseOverlay;
        protected void RaiseCloseOverlay()
        {
            CloseOverlay.Raise(this);
        }


        public FullScreenOverlayBaseContentView(Context context) : base(context)
        {

        }

        public void SetHost(FullScreenOverlayView host)
        {
            this.host = host;
        }
    }
}
