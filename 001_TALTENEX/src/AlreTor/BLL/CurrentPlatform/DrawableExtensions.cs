/*
 * Tints a drawable with a solid color in SrcIn mode. Any exception is written to the console
 * instead of being thrown, and the same drawable is returned either way.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace AlreTor.BLL.CurrentPlatform;

public static class DrawableExtensions
{
	public static Drawable? Tint(this Drawable drw, Color color)
	{
		try
		{
			// When the check passes, a PorterDuffColorFilter object is built. Otherwise the older
			// (color, mode) overload is used.
			if (VersionUtils.AndroidSdk.Check(29))
				drw.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
			else
				drw.SetColorFilter(color, PorterDuff.Mode.SrcIn);
		}
		catch (Exception ex)
		{
			ExceptionExtensions.WriteToConsole(ex, false);
		}

		return drw;
	}
}
