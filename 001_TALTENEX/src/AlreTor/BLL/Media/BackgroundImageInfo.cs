/*
 * Describes where a background image sits: the image reference, its size, its horizontal and
 * vertical alignment, and offsets, all as plain settable values.
 */
namespace AlreTor.BLL.Media
{
    public class BackgroundImageInfo
    {
        public ImageReference Image { get; set; }

        public float Width { get; set; }
        public float Height { get; set; }

        public HorizontalAlignment AlignmentX { get; set; }
        public VerticalAlignment AlignmentY { get; set; }

        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
    }
}
