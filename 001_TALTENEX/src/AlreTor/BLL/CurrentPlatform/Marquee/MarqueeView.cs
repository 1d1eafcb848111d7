// A plain horizontal strip that shows the marquee items' images side by side at the given height.
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using AlreTor.BLL.Marquee;

namespace AlreTor.BLL.CurrentPlatform.Marquee
{
    /// <summary>
    /// Shows each marquee item as one image in a row, at the height given to the constructor.
    /// </summary>
    public class MarqueeView : LinearLayout
    {
        readonly int _itemHeight;
        readonly LinearLayout _strip;
        readonly Context _context;

        public MarqueeView(Context context, int itemHeight) : base(context)
        {
            _itemHeight = itemHeight;
            _context = context;
            // Images go into this inner strip rather than into the view itself, so Start can clear
            // them without touching the outer layout.
            _strip = new LinearLayout(context) { Orientation = Android.Widget.Orientation.Horizontal };
            AddView(_strip);
        }

        public void Start(List<MarqueeItemModel> items)
        {
            // Cleared first, so calling Start again replaces the earlier images instead of adding
            // to them.
            _strip.RemoveAllViews();
            foreach (var item in items)
            {
                var image = new ImageView(_context);
                // The width follows the image and the height is fixed at _itemHeight.
                image.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, _itemHeight);
                // A bitmap already held wins over the reference; an item with neither still adds
                // an image view, just with no picture.
                if (item.BackgroundImage != null)
                    image.SetImageBitmap(item.BackgroundImage);
                else if (item.BackgroundImageReference?.Reference is string url)
                    image.SetImage(Android.Net.Uri.Parse(url));
                _strip.AddView(image);
            }
        }
    }
}
