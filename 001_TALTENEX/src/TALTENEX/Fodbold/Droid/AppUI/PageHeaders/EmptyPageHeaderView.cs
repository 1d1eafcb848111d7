/*
 * Header view with no content of its own beyond the base module view.
 */
using Android.Content;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class EmptyPageHeaderView : ModuleView
{
    public EmptyPageHeaderView(Context context) : base(context)
    {
    }
}
