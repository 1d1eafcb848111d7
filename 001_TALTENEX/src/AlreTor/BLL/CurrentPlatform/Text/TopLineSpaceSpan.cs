/*
 * Provides a span that adjusts the first and last lines it covers and otherwise draws its text
 * unchanged. ChooseHeight edits the font metrics only for lines whose start or end matches the
 * span's own range. Draw and GetSize just render and measure the covered text with the given
 * paint.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class TopLineSpaceSpan : ReplacementSpan, ILineHeightSpan
    {
        int _topLineSpace;

        public TopLineSpaceSpan(int topLineSpace)
        {
            _topLineSpace = topLineSpace;
        }

        #region ILineHeightSpan

        public void ChooseHeight(Java.Lang.ICharSequence text, int start, int end, int spanstartv, int lineHeight, Paint.FontMetricsInt fm)
        {
            // Find out if this is the first display line
            Android.Text.ISpanned spanned = text as Android.Text.ISpanned;

            if (spanned != null)
            {
                // A line counts as the first one when it starts where the span starts. Ascent is
                // negative, so adding a positive value moves it toward the baseline.
                if (spanned.GetSpanStart(this) == start)
                {
                    fm.Ascent = fm.Ascent + _topLineSpace;
                }

                // Find out if this is the last display line
                if (spanned.GetSpanEnd(this) == end)
                {
                    // A line counts as the last one when it ends where the span ends. Bottom is
                    // extended by the same amount.
                    fm.Bottom = fm.Bottom + _topLineSpace;
                }
            }
        }

        #endregion

        #region implemented abstract members of ReplacementSpan

        public override void Draw(Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Android.Graphics.Paint paint)
        {
            var textSize = paint.TextSize;
            
            MeasureText(paint, text, start, end);
            canvas.DrawText(text, start, end, x, y, paint);
        }

        /// <summary>
        /// The width is the measured text width, rounded. fm is left unchanged.
        /// </summary>
        public override int GetSize(Paint paint, Java.Lang.ICharSequence text, int start, int end, Paint.FontMetricsInt fm)
        {
            return paint.MeasureText(text, start, end).RoundedInt();
        }

        private float MeasureText(Paint paint, Java.Lang.ICharSequence text, int start, int end)
        {
            return paint.MeasureText(text, start, end);
        }

        #endregion
    }
}
