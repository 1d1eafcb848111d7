/*
 * Style class with no state and only a parameterless constructor.
 */
using Android.Graphics;

namespace TALTENEX.Fodbold.BLL.Styling.Legacy
{
    public class UIStyle
    {
        public UIStyle()
        {
        }
    }
}
