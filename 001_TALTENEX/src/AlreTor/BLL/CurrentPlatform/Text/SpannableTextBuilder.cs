/*
 * Builds a styled Android string by recording plain text in a StringBuilder and recording span
 * ranges beside it. Each Append call stores the current length as the start index, and Build then
 * lays every recorded range over one new SpannableStringBuilder. Line breaks get their own font
 * and size spans, so text that follows keeps the intended style. A process-wide cached line-break
 * font is set by the first constructor call and reused by every later builder.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.Text;
using Android.Text.Style;
using Android.Graphics;

using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Helpers;

using static AlreTor.BLL.SSLib;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    /* SEE:
     * https://stackoverflow.com/questions/2958662/android-is-it-possible-to-add-spannable-image-to-textview
     * https://www.geeksforgeeks.org/spannablestringbuilder-in-android-with-examples/
     * https://android-developers.googleblog.com/2009/02/text-displays-in-android-canvas-has.html
     */

    public class SpannableTextBuilder
    {
        /// <summary>
        /// Static and filled only once: later constructors reuse the first font and size, even when
        /// they pass a different rawTextSize.
        /// </summary>
        static (Typeface font, float rawFontSize)? s_cachedFixedLineBreakFont;

        List<SpanSection> _spanSections;
        StringBuilder _stringBuilder;

        #region Private classes

        /// <summary>
        /// One appended run: its text, where it starts in the builder, and the spans to apply to
        /// it.
        /// </summary>
        class SpanSection {
            readonly string text;
            readonly int startIndex;
            readonly Java.Lang.Object[] spans;

            public SpanSection (string text, int startIndex, params Java.Lang.Object[] spans) {
                this.spans = spans;
                this.text = text;
                this.startIndex = startIndex;
            }

            public void Apply (SpannableStringBuilder spanStringBuilder) {
                if (spanStringBuilder == null) {
                    return;
                }

                foreach (var span in spans) {
                    // InclusiveExclusive extends the span over text inserted at its start but not
                    // at its end. The range is [startIndex, startIndex + text.Length).
                    spanStringBuilder.SetSpan(
                        span, startIndex, startIndex + text.Length, SpanTypes.InclusiveExclusive);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is also true after a plain AppendNewLine, which records a section with no spans.
        /// </summary>
        public bool HasSpans { 
            get {
                return _spanSections.NotNullAndAny();
            }
        }

        /// <summary>
        /// Is the base size that GetTextSizeSpan turns into relative sizes. Without it, size spans
        /// are neutral.
        /// </summary>
        public TextStyleSettings BaseSpannableTextStyleSettings { get; set; }

        /// <summary>
        /// Is filled by the constructor, so AppendNewLine uses it unless a caller sets it to null.
        /// </summary>
        public (Typeface font, float rawFontSize)? FixedLineBreakFont { get; set; }

        /// <summary>
        /// Is used only when FixedLineBreakFont has no value.
        /// </summary>
        internal (Typeface font, float rawFontSize)? DynamicLineBreakFont { get; set; }

        #endregion

        #region Constructor

        public SpannableTextBuilder () : this(14f)
        {
        }

        public SpannableTextBuilder (float rawTextSize)
        {
            _stringBuilder = new StringBuilder();
            _spanSections = new List<SpanSection>();

            // The first builder in the process sets the cache. Every builder then copies it into
            // its own FixedLineBreakFont.
            s_cachedFixedLineBreakFont ??= (AppResources.GetAppFont(SystemFontWeight.Regular), rawTextSize);
            FixedLineBreakFont = (s_cachedFixedLineBreakFont.Value.font, s_cachedFixedLineBreakFont.Value.rawFontSize);
        }

        #endregion

        #region Appending content

        /// <summary>
        /// The start index is taken before the text is added. For example, after "Hi " (length 3),
        /// Append("you", span) covers 3..6. Without spans, only the text is stored.
        /// </summary>
        public SpannableTextBuilder Append (string text, params Java.Lang.Object[] spans) {
            if (spans.NotNullAndAny()) {
                _spanSections.Add(new SpanSection(text, _stringBuilder.Length, spans));
            }

            _stringBuilder.Append(text);
            return this;
        }

        public SpannableTextBuilder AppendNewLine () {
            // This adds a new line which it styles according to the set properties,
            // because otherwise you would end up in a different line while not having the the styled text 
            // properly transitioned to the newly appended text.
            if (this.FixedLineBreakFont.HasValue) {
                // The fixed font is preferred, then the dynamic one, then an unstyled break.
                var fontSpan = GetFontStyleSpan(this.FixedLineBreakFont.Value.font);
                var sizeSpan = GetTextSizeSpan(this.FixedLineBreakFont.Value.rawFontSize);

                return AppendNewLine(fontSpan, sizeSpan);
            }

            if (this.DynamicLineBreakFont.HasValue) {
                var fontSpan = GetFontStyleSpan(this.DynamicLineBreakFont.Value.font);
                var sizeSpan = GetTextSizeSpan(this.DynamicLineBreakFont.Value.rawFontSize);

                return AppendNewLine(fontSpan, sizeSpan);
            }

            // This section has no spans, so Apply sets nothing for it.
            _spanSections.Add(new SpanSection(
                '\n'.ToString(), _stringBuilder.Length));

            _stringBuilder.Append('\n'.ToString());

            return this;
        }

        public SpannableTextBuilder AppendNewLine (params Java.Lang.Object[] spans) { 
            _spanSections.Add(new SpanSection(
                '\n'.ToString(), _stringBuilder.Length, spans));

            _stringBuilder.Append('\n');
            return this;
        }

        /// <summary>
        /// A positive value adds that much extra space below the break, converted with Px. Zero or
        /// less falls back to the normal styled break.
        /// </summary>
        [Obsolete("18-10-2023")]
        public SpannableTextBuilder AppendNewLine(int withExtraSpace)
        {
            if (withExtraSpace > 0)
            {
                var newLineString = '\n'.ToString();

                _spanSections.Add(new SpanSection(
                    newLineString, _stringBuilder.Length, new LineHeightSpan2(withExtraSpace.Px())));

                _stringBuilder.Append(newLineString);
            }
            else
            {
                AppendNewLine();
            }

            return this;
        }
        
        /// <summary>
        /// A count of zero or less appends nothing.
        /// </summary>
        public SpannableTextBuilder AppendNewLines (int count) { 
            for(int i=0; i<count; i++){
                AppendNewLine();
            }
            
            return this;
        }

        public SpannableTextBuilder AppendImage (Android.Text.Style.ImageSpan imageSpan) {
            return AppendImage(imageSpan, "_");
        }

        /// <summary>
        /// The replace string is real text in the result. Its length sets how many characters the
        /// image span covers.
        /// </summary>
        public SpannableTextBuilder AppendImage (Android.Text.Style.ImageSpan imageSpan, string replaceString) {
            _spanSections.Add(new SpanSection(replaceString, _stringBuilder.Length, imageSpan));

            _stringBuilder.Append(replaceString);
            return this;
        }

        public SpannableTextBuilder AppendImage (CenterImageSpan imageSpan) {
            return AppendImage(imageSpan, "_");
        }

        public SpannableTextBuilder AppendImage (CenterImageSpan imageSpan, string replaceString) {
            _spanSections.Add(new SpanSection(replaceString, _stringBuilder.Length, imageSpan));

            _stringBuilder.Append(replaceString);
            return this;
        }

        /// <summary>
        /// A new SpannableStringBuilder is made on each call, with sections applied in append
        /// order. The builder's own state is not changed, so Build can be called again.
        /// </summary>
        public SpannableStringBuilder Build () {
            var ssb = new SpannableStringBuilder(_stringBuilder.ToString());
            _spanSections.ForEachIfNotNull(x => x.Apply(ssb));

            return ssb;
        }

        #endregion

        #region font style management

        public Android.Text.Style.MetricAffectingSpan GetFontStyleSpan (Typeface preferedFont) {
            // The TypefaceSpan constructor that takes a Typeface exists from API 28. Below that,
            // only the bold or normal style of the font is carried over.
            if (VersionUtils.AndroidSdk.Level >= VersionUtils.Api.PIE) {
                return new Android.Text.Style.TypefaceSpan(preferedFont);
            }

            return new Android.Text.Style.StyleSpan(preferedFont.IsBold ? Android.Graphics.TypefaceStyle.Bold : Android.Graphics.TypefaceStyle.Normal);
        }

        public Java.Lang.Object GetLineHeightSpan (int height) {
            // Below API 29, the extra height is added under the line. From 29 on, the platform
            // standard span sets the line height.
            if (VersionUtils.AndroidSdk.Level < 29) {
                return new LineHeightSpan2(height);
            }

            return new Android.Text.Style.LineHeightSpanStandard(height);
        }

        public Android.Text.Style.RelativeSizeSpan GetTextSizeSpan (float inputSize) {
            if (BaseSpannableTextStyleSettings != null) {
                // The relative size is inputSize divided by the base SizeRaw. For example, 18 over
                // a base of 14 gives a span of about 1.286.
                var newStyle = new TextStyleSettings() { SizeRaw = inputSize };
                newStyle.CalculateRelativeSizeProportion(this.BaseSpannableTextStyleSettings.SizeRaw);

                return newStyle.SizeSpan;
            }

            return new RelativeSizeSpan(1.0f);
        }
        #endregion     
    }
}
