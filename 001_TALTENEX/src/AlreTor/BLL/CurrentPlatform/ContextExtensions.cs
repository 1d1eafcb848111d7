/*
 * Gives any Android Context short calls for alerts, confirmations, success messages, toasts, a
 * busy spinner and resource lookups by name. Dialog and spinner calls pass straight to DialogUtils
 * with their arguments unchanged, except that the message-only alert supplies an empty title.
 * Toasts are made directly with the platform Toast. The resource lookups resolve names against the
 * context's own package.
 */
using Android.Content;
using AlreTor.BLL.CurrentPlatform.Utilities;
using Application = Android.App.Application;
using Toast = Android.Widget.Toast;

namespace AlreTor.BLL.CurrentPlatform;

public static class ContextExtensions
{
	/// <summary>
	/// The dialog that DialogUtils returns is dropped here. Use ShowAlert when the caller needs to
	/// keep or dismiss it.
	/// </summary>
	public static void ShowAlertDialog(this Context ctx, string message)
	{
		DialogUtils.ShowAlert(ctx, message, "");
	}

	public static void ShowAlertDialog(this Context ctx, string message, string title)
	{
		DialogUtils.ShowAlert(ctx, message, title);
	}

	public static AndroidX.AppCompat.App.AlertDialog ShowAlert(this Context ctx, string message, string caption)
		=> DialogUtils.ShowAlert(ctx, message, caption);

	public static AndroidX.AppCompat.App.AlertDialog ShowAlert(this Context ctx, string message, string caption, string cancelButtonTitle,
		string[] otherButtonTitles, bool isCancelable, System.Action dismissedAction)
		=> DialogUtils.ShowAlert(ctx, message, caption, cancelButtonTitle, otherButtonTitles, isCancelable, dismissedAction);

	public static void ShowSuccess(this Context ctx, string message) => DialogUtils.ShowSuccess(ctx, message);

	/// <summary>
	/// Takes the two button titles as int values rather than strings. Either action may be null.
	/// </summary>
	public static void ShowConfirmation(
		this Context ctx,
		string title,
		string message,
		int button1TitleResource,
		int button2TitleResource,
		Action<AndroidX.AppCompat.App.AlertDialog>? button1Action,
		Action<AndroidX.AppCompat.App.AlertDialog>? button2Action
	)
	{
		DialogUtils.ShowConfirmation(ctx, title, message, button1TitleResource, button2TitleResource, button1Action, button2Action);
	}

	public static void ShowConfirmation(
		this Context ctx,
		string title,
		string message,
		string button1Title,
		string button2Title,
		Action<AndroidX.AppCompat.App.AlertDialog>? button1Action,
		Action<AndroidX.AppCompat.App.AlertDialog>? button2Action
	)
	{
		DialogUtils.ShowConfirmation(ctx, title, message, button1Title, button2Title, button1Action, button2Action);
	}

	public static void ShowConfirmation(
		this Context ctx,
		string title,
		string message,
		string button1Title,
		string button2Title,
		string button3Title,
		Action<AndroidX.AppCompat.App.AlertDialog>? button1Action,
		Action<AndroidX.AppCompat.App.AlertDialog>? button2Action,
		Action<AndroidX.AppCompat.App.AlertDialog>? button3Action
	)
	{
		DialogUtils.ShowConfirmation(ctx, title, message, button1Title, button2Title, button3Title, button1Action, button2Action, button3Action);
	}

	public static void ShowToast(this Context ctx, string message)
	{
		ctx.ShowToast(message, ToastLength.Long);
	}

	public static void ShowToast(this Context ctx, string message, ToastLength toastLength)
	{
		// The toast is shown at once and not returned, so the caller cannot cancel it early.
		Toast.MakeText(ctx, message, toastLength).Show();
	}

	#region Busy display
	/// <summary>
	/// Pair with DismissHud on the same context. Both go through the shared DialogUtils.Hud.
	/// </summary>
	public static void ShowSpinnerHud(this Context context)
	{
		DialogUtils.Hud.ShowSpinner(context);
	}

	public static void DismissHud(this Context context)
	{
		DialogUtils.Hud.Dismiss(context);
	}
	#endregion


	#region Reflection Helpers
	/// <summary>
	/// The name is lowercased first, so "LoginButton" is looked up as "loginbutton". GetIdentifier
	/// returns 0 when the package has no resource of that name and type.
	/// </summary>
	public static int GetIdResourceIdentifier(this Context ctx, string resourceName)
	{
		return ctx.Resources!.GetIdentifier(resourceName.ToLower(), "id", ctx.PackageName);
	}

	/// <summary>
	/// Uses the same lowercased lookup, for type layout. For example, "Main" finds layout "main" or
	/// yields 0.
	/// </summary>
	public static int GetLayoutResourceIdentifier(this Context ctx, string resourceName)
	{
		return ctx.Resources!.GetIdentifier(resourceName.ToLower(), "layout", ctx.PackageName);
	}

	public static int GetDrawableResourceIdentifier(this Context ctx, string resourceName)
	{
		return ctx.Resources!.GetIdentifier(resourceName.ToLower(), "drawable", ctx.PackageName);
	}

	public static int GetAnimResourceIdentifier(this Context ctx, string resourceName)
	{
		return ctx.Resources!.GetIdentifier(resourceName.ToLower(), "anim", ctx.PackageName);
	}

	/// <summary>
	/// Unlike the other lookups, this one keeps the name's case, so dotted mixed-case style names
	/// are matched exactly as written.
	/// </summary>
	public static int GetStyleResourceIdentifier(this Context ctx, string resourceName)
	{
		return ctx.Resources!.GetIdentifier(resourceName, "style", ctx.PackageName);
	}
	#endregion
}
