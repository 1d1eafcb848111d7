/*
 * Supplies default parts the full-screen overlay can ask for: button getters that return null and
 * a rounded inner content view. FullScreenOverlayView uses an instance of this class when no
 * delegate is set. It calls GetInnerContentView when all four margins are positive. The methods
 * are virtual so a subclass can supply its own views.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView
{
public class FullScreenOverlayViewDelegate
{
    /// <summary>
    /// Returning null supplies no view; a subclass overrides these to provide buttons.
    /// </summary>
    public virtual View GetPositiveButton(Context context)
    {
        return null;
    }

    public virtual View GetDestructiveButton(Context context)
    {
        return null;
    }

    public virtual View GetPositiveButton(Context context, string title)
    {
        return null;
    }

    public virtual View GetDestructiveButton(Context context, string title)
    {
        return null;
    }

    public virtual RelativeLayout GetInnerContentView(Context context)
    {   
        RelativeLayout view = new RelativeLayout(context);
        // -1 for both sizes is Android's MATCH_PARENT, so the card fills the margin-inset content
        // layout; it gets a white background with corners rounded by 7 px.
        RelativeLayout.LayoutParams p = new RelativeLayout.LayoutParams(-1, -1);
        view.LayoutParameters = p;
        view.SetRoundedBackground(StyleManager.AppColor.White.Color, 7.Px());

        return view;
    }
}
}
