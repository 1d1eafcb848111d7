/*
 * Holds line-metric spans that reshape lines by editing the FontMetricsInt the layout passes in.
 * LineHeightSpan forces a target height and keeps glyph tops visible. LineHeightSpan2 adds space
 * below a line. LineSpaceSpan adds space above a line and can take some back below.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

using Java.Lang;

using Math = System.Math;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    // source: http://stackoverflow.com/questions/15173850/android-how-to-set-proper-line-spacing-with-textview
    // source: https://medium.com/google-developer-experts/exploring-spansandroid-ee9fd2e8b3fc
    // source: https://stackoverflow.com/questions/56911855/android-y10-sdk-returns-the-deprecated-warning-when-i-call-the-method
    // underline https://www.journaldev.com/13466/android-text-styling

    public class LineHeightSpan : Java.Lang.Object, Android.Text.Style.ILineHeightSpanWithDensity
    {
        readonly int _height;
        /// <summary>
        /// The ratio is computed lazily and cached per instance. Zero means it has not been
        /// computed yet.
        /// </summary>
        float _proportion;

        public LineHeightSpan(int height)
        {
            _height = height;
        }

        #region ILineHeightSpan

        public void ChooseHeight(ICharSequence text, int start, int end, int spanstartv, int v, Paint.FontMetricsInt fm, TextPaint paint)
        {
            // With a paint, _height is treated as density-independent and scaled to pixels.
            // Without one, it is used as pixels.
            int size = _height;

            if(paint != null)
            {
                size = (size * paint.Density).RoundedInt();
            }

            // When the natural line is shorter than the target, only the top is moved up to reach
            // the target height.
            if (fm.Bottom - fm.Top < size)
            {
                fm.Top = fm.Bottom - size;
                fm.Ascent = fm.Ascent - size;
            }
            else
            {
                if (_proportion == 0f)
                {
                    // The ratio is measured once at 100px: the capital-letter bounds top divided
                    // by the paint ascent. This gives how much of the top metric the glyphs really
                    // use.
                    Paint p = new Paint();
                    p.TextSize = 100f;
                    Rect r = new Rect();
                    p.GetTextBounds("ABCDEFG", 0, 7, r);
                    _proportion = r.Top / p.Ascent();
                }

                // Example: with size=40, Top=-50, Descent=10 and a proportion of 0.7,
                // topNeeded=35. Then 40-10<35 but 40>=35, so the middle branch sets Top=Ascent=-35
                // and Bottom=Descent=5.
                int topNeeded = (int)Math.Ceiling(-fm.Top * _proportion);

                if (size - fm.Descent >= topNeeded)
                {
                    fm.Top = fm.Bottom - size;
                    fm.Ascent = fm.Descent - size;
                }
                else if (size >= topNeeded)
                {
                    fm.Top = fm.Ascent = -topNeeded;
                    fm.Bottom = fm.Descent = fm.Top + size;
                }
                else
                {
                    // The target cannot even hold the glyph tops, so the whole height is put above
                    // the baseline.
                    fm.Top = fm.Ascent = -size;
                    fm.Bottom = fm.Descent = 0;
                }
            }
        }

        public void ChooseHeight(ICharSequence text, int start, int end, int spanstartv, int v, Paint.FontMetricsInt fm)
        {
            // Passing a null paint skips density scaling.
            ChooseHeight(text, start, end, spanstartv, v, fm, null);
        }

        #endregion
    }

    [System.Obsolete]
    public class LineHeightSpan2 : Java.Lang.Object, ILineHeightSpan
    {
        int _height;

        public LineHeightSpan2(int height)
        {
            _height = height;
        }

        #region ILineHeightSpan

        public void ChooseHeight(ICharSequence text, int start, int end,int spanstartv, int v, Paint.FontMetricsInt fm)
        {
            // Grows the line downward by adding _height to both bottom metrics.
            fm.Bottom += _height;
            fm.Descent += _height;
        }

        #endregion
    }


    /// <summary>
    /// Adds vertical space above the line
    /// </summary>
    public class LineSpaceSpan : Java.Lang.Object, ILineHeightSpan
    {
        readonly int _space;
        readonly int _bottomDecentAdjust;

        /// <summary>
        /// For multiplier m other than 1, the adjustment is round((m-1)*100/m). For example, m=1.5
        /// gives 33 and m=0.5 gives -100. For m=1 it stays 0.
        /// </summary>
        public LineSpaceSpan(int space, float multiplier)
        {
            _space = space;

            if(multiplier != 1.0f)
            {
                float multiplierLess1 = multiplier - 1.0f;
                _bottomDecentAdjust = (multiplierLess1 * 100.0f / multiplier).RoundedInt();
            }
        }

        #region ILineHeightSpan


        public void ChooseHeight(ICharSequence text, int start, int end, int spanstartv, int v, Paint.FontMetricsInt fm)
        {
            // A zero or negative space leaves the metrics untouched.
            if (_space > 0)
            {
                fm.Ascent -= _space;
                fm.Top -= _space;                

                if(_bottomDecentAdjust != 0)
                {
                    // The Percent value, taken from _space and the adjustment, is subtracted from
                    // both bottom metrics. With a negative adjustment, this grows them instead.
                    fm.Descent -= _space.Percent(_bottomDecentAdjust);
                    fm.Bottom -= _space.Percent(_bottomDecentAdjust);
                }
            }
        }

        #endregion
    }
}
