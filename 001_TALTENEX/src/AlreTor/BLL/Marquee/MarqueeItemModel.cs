/*
 * Holds one marquee entry's background image in three forms: the reference it was built from, raw
 * bytes and an Android bitmap, each set on its own.
 */
using AlreTor.BLL.Media;

namespace AlreTor.BLL.Marquee
{
    public class MarqueeItemModel
    {
        public ImageReference BackgroundImageReference { get; set; }
        public byte[] BackgroundImageBytes { get; set; }

        public Android.Graphics.Bitmap BackgroundImage { get; set; }

        #region ctors

        public MarqueeItemModel(ImageReference imageReference)
        {
            BackgroundImageReference = imageReference;
        }

        #endregion
    }
}
