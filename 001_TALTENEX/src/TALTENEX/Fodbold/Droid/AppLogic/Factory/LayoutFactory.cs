/*
 * Creates container layouts: a vertical LinearLayout, a bare RelativeLayout, or a RelativeLayout
 * holding one content layout that is attached first and then given FillLayout.
 */
using Android.Content;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

public static class LayoutFactory
{
    public static LinearLayout CreateLinearLayout (Context context) {
        return new LinearLayout(context:context) {
            Orientation = Orientation.Vertical
        };
    }

    public static RelativeLayout CreateRelativeLayout (Context context) {
        return new RelativeLayout(context:context);
    }

    public static RelativeLayout CreateRelativeLayout (Context context, out SSConstraintLayout contentLayout) {
        var relativeLayout = new RelativeLayout(context:context);
        contentLayout      = new SSConstraintLayout(context:context);

        // The content layout is added before FillLayout is called on it, so it already has the
        // relative layout as its parent when filled.
        relativeLayout.AddView(child:contentLayout);
        contentLayout.FillLayout();

        return relativeLayout;
    }

    /// <summary>
    /// The content layout is a T built with the context; for T the SSConstraintLayout or one of its
    /// bases it is an SSConstraintLayout.
    /// </summary>
    public static (RelativeLayout relativeLayout, T contentLayout) CreateRelativeLayout<T> (Context context) where T : global::Android.Views.ViewGroup
    {
        var relativeLayout = new RelativeLayout(context:context);
        // Any other T, such as FrameLayout, is built by reflection through its constructor that
        // takes a Context. Without such a constructor, Activator.CreateInstance throws
        // MissingMethodException.
        var contentLayout  = typeof(T).IsAssignableFrom(typeof(SSConstraintLayout)) ? (T)(global::Android.Views.ViewGroup)new SSConstraintLayout(context:context) : (T)System.Activator.CreateInstance(typeof(T), context);

        relativeLayout.AddView(child:contentLayout);
        contentLayout.FillLayout();

        return (relativeLayout, contentLayout);
    }
}
