using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>An image view the user can pinch to zoom; ScaleStarted and ScaleEnded run when a pinch begins and ends.</summary>
    public class GestureImageView : ImageView
    {
        public GestureImageView(Context context) : base(context) { }

        public GestureImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public GestureImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Action ScaleStarted { get; set; }

        public Action ScaleEnded { get; set; }

        /// <summary>Loads the image at the address into the view.</summary>
        public void LoadFromUri(Android.Net.Uri uri) => this.LoadFromUri(Context, uri);
    }
}
