/*
 * Registers an activity-result launcher on a dialog fragment, and builds a new-task VIEW intent
 * for a given URI.
 */
#nullable disable
using Android.Content;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Fragment.App;
using System;

#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class MobilePayUtils
{
  private static ActivityResultLauncher _mobilePayLauncher;

  public static void Init(DialogFragment fragment)
  {
    // AndroidX needs this registration before the fragment starts. Each call replaces the shared
    // launcher.
    MobilePayUtils._mobilePayLauncher = fragment.RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new SSActivityResultCallback((Action<ActivityResult>) null));
  }

  public static void Launch(Android.Net.Uri uri)
  {
    new Intent("android.intent.action.VIEW", uri).AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
  }
}
