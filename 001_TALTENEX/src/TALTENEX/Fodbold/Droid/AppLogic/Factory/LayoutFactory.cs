using Android.Content;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

public static class LayoutFactory
{
    /// <summary>
    /// The layout stacks its children vertically.
    /// </summary>
    public static LinearLayout CreateLinearLayout (Context context) {
        return new LinearLayout(context:context) {
            Orientation = Orientation.Vertical
        };
    }

    public static RelativeLayout CreateRelativeLayout (Context context) {
        return new RelativeLayout(context:context);
    }

    /// <summary>
    /// The inner SSConstraintLayout is added as a child before FillLayout is called on it, and is
    /// returned through contentLayout.
    /// </summary>
    public static RelativeLayout CreateRelativeLayout (Context context, out SSConstraintLayout contentLayout) {
        var relativeLayout = new RelativeLayout(context:context);
        contentLayout      = new SSConstraintLayout(context:context);

        relativeLayout.AddView(child:contentLayout);
        contentLayout.FillLayout();

        return relativeLayout;
    }

    /// <summary>
    /// Convert.ChangeType returns the object itself only when it already is a T. For any other
    /// ViewGroup T, which needs IConvertible, the call throws instead of converting.
    /// </summary>
    public static (RelativeLayout relativeLayout, T contentLayout) CreateRelativeLayout<T> (Context context) where T : global::Android.Views.ViewGroup
    {
        var relativeLayout = new RelativeLayout(context:context);
        var contentLayout  = new SSConstraintLayout(context:context);

        relativeLayout.AddView(child:contentLayout);
        contentLayout.FillLayout();

        return (relativeLayout, (T)System.Convert.ChangeType(value:contentLayout, conversionType: typeof(T)));
    }
}
