/*
 * Small EditText helpers. Clear sets the given default text rather than an empty string, and Tint
 * can also color the text itself.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform;

public static class EditTextExtensions
{
	public static void Clear(this EditText et, string defaultText)
	{
		et.Text = defaultText;
	}

	#region Display

	public static void Tint(this EditText t, Color color, bool tintText)
	{
		// Calls the one-argument Tint on the field, then colors the text only when tintText is
		// true.
		t.Tint(color);

		if (tintText) t.SetTextColor(color);
	}
	#endregion
}
