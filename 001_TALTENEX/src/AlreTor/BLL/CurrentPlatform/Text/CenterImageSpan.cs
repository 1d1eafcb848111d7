/*
 * Provides an image span that sits in a line of text without changing the line's height. GetSize
 * reports the text font's own metrics, so the line keeps the text's height while the span takes
 * the drawable's width. Draw then shifts the drawable vertically so it sits roughly centred on the
 * text.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Style;
using Java.Lang;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class CenterImageSpan : ImageSpan
    {
        public CenterImageSpan(Android.Content.Context context, int drawableRes) : base(context, drawableRes)
        {
        }

        public CenterImageSpan(Drawable drawable) : base(drawable)
        {
        }

        /// <summary>
        /// The line height follows the paint's font and not the image, because all four metrics are
        /// copied into fm. The returned width is the right edge of the drawable's bounds.
        /// </summary>
        public override int GetSize(Paint paint, ICharSequence text, int start, int end, Paint.FontMetricsInt fm)
        {
            Rect bounds = GetDrawable().Bounds;

            if (fm != null)
            {
                Paint.FontMetricsInt paintFontMetrics = paint.GetFontMetricsInt();

                fm.Ascent = paintFontMetrics.Ascent;
                fm.Descent = paintFontMetrics.Descent;
                fm.Top = paintFontMetrics.Top;
                fm.Bottom = paintFontMetrics.Bottom;
            }

            return bounds.Right;
        }

        public override void Draw(Canvas canvas, ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint)
        {
            Drawable d = GetDrawable();

            // The translation is applied between Save and Restore so that it does not shift
            // anything drawn on the canvas after this span.
            canvas.Save();

            int drawableHeight = d.IntrinsicHeight;

            int fontAscent = paint.GetFontMetricsInt().Ascent;
            int fontDescent = paint.GetFontMetricsInt().Descent;

            // The drawable is aligned to the line bottom, then moved by half the difference
            // between its height and the text height (descent minus the negative ascent). For
            // example, with bottom=100, bounds bottom=40, height=40, ascent=-30 and descent=8, the
            // result is 100-40+(40-8-30)/2 = 61. The division is integer division and truncates.
            int transY = bottom - d.Bounds.Bottom + ((drawableHeight - fontDescent + fontAscent) / 2);

            canvas.Translate(x, transY);
            d.Draw(canvas);
            canvas.Restore();
        }

        private Drawable GetDrawable()
        {
            return Drawable;
        }
    }
}
