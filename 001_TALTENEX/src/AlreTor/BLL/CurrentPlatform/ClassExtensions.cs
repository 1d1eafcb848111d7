using Android.Graphics.Drawables;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// The resource delegate's image loading: the picture at the url goes into the view through
    /// Picasso, with the placeholder shown until it comes. They take any view (an image view does
    /// the loading), so a call without argument names picks the ImageViewExtensions overloads.
    /// </summary>
    public static class ClassExtensions
    {
        public static void SetImage(this Android.Views.View view, Android.Net.Uri url, Drawable placeholder = null)
        {
            if (view is not ImageView imageView) return;
            var request = Square.Picasso.Picasso.Get().Load(url);
            if (placeholder != null)
                request = request.Placeholder(placeholder);
            request.Into(imageView);
        }

        /// <summary>
        /// An empty size loads the picture as it is; otherwise it is resized to the size and
        /// cropped to fill it only for a center-crop view, else fitted inside it.
        /// </summary>
        public static void SetImage(this Android.Views.View view, Android.Net.Uri url, Drawable placeholder, System.Drawing.Size size, ImageView.ScaleType scaleType)
        {
            if (view is not ImageView imageView) return;
            var request = Square.Picasso.Picasso.Get().Load(url);
            if (placeholder != null)
                request = request.Placeholder(placeholder);
            if (!size.IsEmpty)
            {
                request = request.Resize(size.Width, size.Height);
                request = scaleType == ImageView.ScaleType.CenterCrop ? request.CenterCrop() : request.CenterInside();
            }
            request.Into(imageView);
        }
    }
}
