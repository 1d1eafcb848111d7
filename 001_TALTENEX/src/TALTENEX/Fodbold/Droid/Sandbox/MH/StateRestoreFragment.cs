/*
 * Sandbox page with a yellow background that shows a confirmation dialog the first time it
 * resumes. Its only action, "Yup", restarts the app at RootActivity and finishes the current
 * activity.
 */
using AndroidX.Fragment.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils;

namespace TALTENEX.Fodbold.Droid.Sandbox.MH;

public class StateRestoreFragment : FragmentBase
{
    public StateRestoreFragment()
    {
        PageBackgroundColor = AppColor.DangerYellow.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
    }
    protected override void OnFirstResume()
    {
        base.OnFirstResume();
        ShowConfirmation(Context, "Restore", "Genstart", new[]
        {
            new SSAction("Yup", _ =>
            {
                var intent = new Intent(Context, typeof(RootActivity));
                // ClearTop means that if RootActivity is already in the task, the activities above
                // it are removed instead of a new one being stacked on top.
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                // Finishing the current activity keeps it from staying behind the restarted root.
                Activity.Finish();
            })
        });
    }
}
