/*
 * Helpers that treat a RelativeLayout's TextView children as one label and add a centered square
 * icon. Setting text writes to every TextView child, while reading returns only the first one's
 * text, or an empty string when there is none.
 */
using API = Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class RelativeLayoutExtensions
    {
        public static void SetText(this API.RelativeLayout layout, string text)
        {
            // A null layout is ignored here, unlike in GetText and WithIcon.
            if (layout == null) return;
            for (int i = 0; i < layout.ChildCount; i++)
            {
                if (layout.GetChildAt(i) is API.TextView)
                {
                    (layout.GetChildAt(i) as API.TextView).Text = text;
                }
            }
        }
        public static string GetText(this API.RelativeLayout layout)
        {
            for (int i = 0; i < layout.ChildCount; i++)
            {
                if (layout.GetChildAt(i) is API.TextView)
                {
                    return (layout.GetChildAt(i) as API.TextView).Text;
                }
            }
            return string.Empty;
        }

        public static API.RelativeLayout WithIcon(this API.RelativeLayout layout, int iconResource, int iconSize)
        {
            var iconImage = new API.ImageView(layout.Context);
            // The ImageView is added before its parameters are set; CenterInParent centers it,
            // with iconSize as both width and height.
            layout.AddView(iconImage);
            iconImage.LoadImageResource(layout.Context, iconResource);
            iconImage.SetRelativeLayoutParameters(iconSize, iconSize,
                new LayoutRuleInfo[] { new LayoutRuleInfo(Android.Widget.LayoutRules.CenterInParent) });
            return layout;
        }
    }
}
