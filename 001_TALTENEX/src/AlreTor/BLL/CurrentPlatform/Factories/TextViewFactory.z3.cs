// Plain, left-aligned text view that can keep its text on one line to fit its width.
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Factories;

public partial class TextViewFactory<TLayoutParams>
{
    public TextView Create(Context context, string text, int x, int y, int width, int height, Color color, int fontSize, bool adjustTextSizeToFit)
    {
        TextView tv = Create(context, text, x, y, width, height, color, fontSize, false, GravityFlags.Left, false);
        if (adjustTextSizeToFit)
        {
            tv.SetSingleLine(true);
        }
        return tv;
    }
}
