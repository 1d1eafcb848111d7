// The width-to-height ratio of each named SizeFormat.
namespace AlreTor.BLL
{
    public static class SizeFormatExtensions
    {
        /// <summary>
        /// Width divided by height: 16/9 for a display, 85.60/53.98 for an ID-1 credit card, 1 for a
        /// square.
        /// </summary>
        public static float AspectRatio(this SizeFormat format)
        {
            switch (format)
            {
                case SizeFormat.StandardDisplay_16_9:
                    return 16f / 9f;
                case SizeFormat.CreditCard:
                    return 85.60f / 53.98f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// The height that gives the given width this format's aspect ratio.
        /// </summary>
        public static float GetHeight(this SizeFormat format, float width) => width / format.AspectRatio();
    }
}
