/*
 * Holds corner radii for card views and list cells, each converted by Px on every read.
 */
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        public class CornerRadius {
            public static int CardView => 10.Px();
            public static int ListCell => 5.Px();
        }
    }
}
