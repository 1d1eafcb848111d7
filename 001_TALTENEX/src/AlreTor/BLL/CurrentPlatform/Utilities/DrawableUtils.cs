/*
 * Hands out a new transparent ColorDrawable on each read, so no instance is shared.
 */
#nullable disable
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class DrawableUtils
{
  public static ColorDrawable TransparentColorDrawable
  {
    get => new ColorDrawable(Color.Transparent);
  }
}
