// Sets this layout's width and height in pixels, like ImageViewExtensions.SetSize.
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public partial class SSConstraintLayout
    {
        public void SetSize(int width, int height)
        {
            ViewGroup.LayoutParams parameters = LayoutParameters ?? new ViewGroup.LayoutParams(width, height);
            parameters.Width = width;
            parameters.Height = height;
            LayoutParameters = parameters;
        }
    }
}
