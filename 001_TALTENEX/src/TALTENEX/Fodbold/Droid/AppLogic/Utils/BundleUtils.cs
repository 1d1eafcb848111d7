/*
 * Saves and restores the app's global state through an Android Bundle, as one string under the
 * "saved_global" key.
 */
using Android.OS;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class BundleUtils
{
	public static void PutCommonSavedInstanceData(ref Bundle outState)
	{
		var globalState = Global.GetStateRestorableData();

		// The caller's variable is replaced with a fresh Bundle, so anything already put into it
		// is dropped.
		outState = new Bundle();
		outState.PutBoolean("fodbold_saved_instance_state", true);
		outState.PutString("saved_global", globalState);
	}


	public static void RestoreCommonSavedInstanceData(Bundle savedInstanceState)
	{
		SSLogger.Log(savedInstanceState);

		// A bundle without the key leaves global state untouched.
		if (savedInstanceState.ContainsKey("saved_global"))
		{
			Global.RestoreState(savedInstanceState.GetString("saved_global"));
		}
	}
}
