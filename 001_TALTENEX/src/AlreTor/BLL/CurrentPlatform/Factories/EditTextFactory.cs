/*
 * Builds a styled EditText in one call, setting its text, hint, alignment, color, optional bold
 * weight, and a font size in scaled pixels (sp).
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics.Drawables;
using System.Reactive.Concurrency;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
	public static class EditTextFactory
	{
		public static EditText Create(Context context, string text, string hint, int width, int height, Color color, int fontSize, bool bold, GravityFlags textAlignment)
		{
			EditText tv = new EditText(context);
			tv.Text = text;
			tv.Hint = hint;
			tv.Gravity = textAlignment;
			tv.SetTextColor(color);
			tv.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);

			if (bold)
			{
				// A null typeface keeps the current font family and applies only the bold style.
				tv.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
			}
			// The layout parameters are RelativeLayout ones whatever the caller, so the view suits
			// a RelativeLayout parent.
			tv.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(width, height);

			return tv;
		}
	}
}
