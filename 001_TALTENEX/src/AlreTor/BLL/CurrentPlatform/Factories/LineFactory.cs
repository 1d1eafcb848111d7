/*
 * Draws a solid-colored rectangle by giving an empty RelativeLayout a background color, with its
 * position and size taken from the inherited GetLayoutParams.
 */
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
	public class LineFactory<TLayoutParams> : UIFactory<TLayoutParams>
	{
		public RelativeLayout Create(Context context, int x, int y, int w, int h, Android.Graphics.Color color)
		{
			RelativeLayout line = new RelativeLayout(context)
			{
				LayoutParameters = GetLayoutParams(x, y, w, h)
			};

			line.SetBackgroundColor(color);

			return line;
		}
	}
}
