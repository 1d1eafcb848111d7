// Plain Android stand-in (stubs/): text spans; each keeps what it was made with. Nothing draws.
namespace Android.Text.Style
{
    public abstract partial class CharacterStyle : Java.Lang.Object
    {
        /// <summary>
        /// Empty, and ForegroundColorSpan, BackgroundColorSpan, UnderlineSpan, StrikethroughSpan
        /// and RelativeSizeSpan don't override it, so drawing leaves the paint as it was; on
        /// Android these spans set the paint's colour, background colour, underline, strike-through
        /// or size.
        /// </summary>
        public virtual void UpdateDrawState(TextPaint tp) { }
    }

    public abstract partial class MetricAffectingSpan : CharacterStyle
    {
        /// <summary>
        /// Empty, and only RelativeSizeSpan overrides it, so AbsoluteSizeSpan, StyleSpan and
        /// TypefaceSpan leave the paint's size and typeface as they were, where Android sets them.
        /// </summary>
        public virtual void UpdateMeasureState(TextPaint textPaint) { }
    }

    public partial class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(int color) { ForegroundColor = color; }

        public ForegroundColorSpan(Android.Graphics.Color color) : this(color.ToArgb()) { }

        public int ForegroundColor { get; }
    }

    public partial class BackgroundColorSpan : CharacterStyle
    {
        public BackgroundColorSpan(int color) { BackgroundColor = color; }

        public BackgroundColorSpan(Android.Graphics.Color color) : this(color.ToArgb()) { }

        public int BackgroundColor { get; }
    }

    public partial class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }

        public float SizeChange { get; }

        public override void UpdateMeasureState(TextPaint textPaint) => textPaint.TextSize *= SizeChange;
    }

    public partial class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) : this(size, false) { }

        public AbsoluteSizeSpan(int size, bool dip)
        {
            Size = size;
            Dip = dip;
        }

        public int Size { get; }

        public bool Dip { get; }
    }

    public partial class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; }

        public Android.Graphics.TypefaceStyle Style { get; }
    }

    public partial class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }

        public TypefaceSpan(Android.Graphics.Typeface typeface)
        {
            Typeface = typeface;
            Family = typeface?.FamilyName;
        }

        public string Family { get; }

        public Android.Graphics.Typeface Typeface { get; }
    }

    public partial class UnderlineSpan : CharacterStyle
    {
    }

    public partial class StrikethroughSpan : CharacterStyle
    {
    }

    public abstract partial class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
    }

    public partial class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }

        public string URL { get; }

        public override void OnClick(Android.Views.View widget) => widget?.Context?.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }

    public abstract partial class ReplacementSpan : MetricAffectingSpan
    {
        public abstract int GetSize(Android.Graphics.Paint paint, Java.Lang.ICharSequence text, int start, int end, Android.Graphics.Paint.FontMetricsInt fm);

        public abstract void Draw(Android.Graphics.Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Android.Graphics.Paint paint);
    }

    public abstract partial class DynamicDrawableSpan : ReplacementSpan
    {
        public const int AlignBottom = 0;
        public const int AlignBaseline = 1;
        public const int AlignCenter = 2;

        protected DynamicDrawableSpan() { }

        protected DynamicDrawableSpan(int verticalAlignment) { VerticalAlignment = verticalAlignment; }

        public int VerticalAlignment { get; }

        public abstract Android.Graphics.Drawables.Drawable Drawable { get; }

        /// <summary>The drawable's width; the line is made at least as tall as the drawable.</summary>
        public override int GetSize(Android.Graphics.Paint paint, Java.Lang.ICharSequence text, int start, int end, Android.Graphics.Paint.FontMetricsInt fm)
        {
            var bounds = Drawable?.Bounds ?? new Android.Graphics.Rect();
            if (fm != null)
            {
                fm.Ascent = -bounds.Bottom;
                fm.Descent = 0;
                fm.Top = fm.Ascent;
                fm.Bottom = 0;
            }
            return bounds.Right;
        }

        /// <summary>
        /// Draws nothing; Android's DynamicDrawableSpan draws the drawable on the canvas at x,
        /// placed by VerticalAlignment.
        /// </summary>
        public override void Draw(Android.Graphics.Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Android.Graphics.Paint paint) { }
    }

    public partial class ImageSpan : DynamicDrawableSpan
    {
        public ImageSpan(Android.Graphics.Drawables.Drawable drawable, SpanAlign verticalAlignment) : this(drawable, (int)verticalAlignment) { }

        readonly Android.Graphics.Drawables.Drawable drawable;

        public ImageSpan(Android.Graphics.Drawables.Drawable drawable) { this.drawable = drawable; }

        public ImageSpan(Android.Graphics.Drawables.Drawable drawable, int verticalAlignment) : base(verticalAlignment) { this.drawable = drawable; }

        /// <summary>No drawable resources are read here: the image is an empty colour drawable.</summary>
        public ImageSpan(Android.Content.Context context, int resourceId)
        {
            ResourceId = resourceId;
            drawable = new Android.Graphics.Drawables.ColorDrawable();
        }

        public ImageSpan(Android.Content.Context context, int resourceId, int verticalAlignment) : base(verticalAlignment)
        {
            ResourceId = resourceId;
            drawable = new Android.Graphics.Drawables.ColorDrawable();
        }

        public ImageSpan(Android.Content.Context context, Android.Graphics.Bitmap bitmap)
        {
            drawable = new Android.Graphics.Drawables.BitmapDrawable(context?.Resources, bitmap);
            drawable.SetBounds(0, 0, bitmap?.Width ?? 0, bitmap?.Height ?? 0);
        }

        public int ResourceId { get; }

        public override Android.Graphics.Drawables.Drawable Drawable => drawable;
    }

    public partial interface IParagraphStyle : Android.Runtime.IJavaObject
    {
    }

    public partial interface ILineHeightSpan : IParagraphStyle, IWrapTogetherSpan
    {
        void ChooseHeight(Java.Lang.ICharSequence text, int start, int end, int spanstartv, int lineHeight, Android.Graphics.Paint.FontMetricsInt fm);
    }

    public partial interface ILineHeightSpanWithDensity : ILineHeightSpan
    {
        void ChooseHeight(Java.Lang.ICharSequence text, int start, int end, int spanstartv, int lineHeight, Android.Graphics.Paint.FontMetricsInt fm, TextPaint paint);
    }

    public partial interface IWrapTogetherSpan : IParagraphStyle
    {
    }

    /// <summary>Makes each line the given height: the extra height goes above the text.</summary>
    public partial class LineHeightSpanStandard : Java.Lang.Object, ILineHeightSpan
    {
        public LineHeightSpanStandard(int height) { Height = height; }

        public int Height { get; }

        public void ChooseHeight(Java.Lang.ICharSequence text, int start, int end, int spanstartv, int lineHeight, Android.Graphics.Paint.FontMetricsInt fm)
        {
            var originHeight = fm.Descent - fm.Ascent;
            if (originHeight <= 0)
                return;
            var ratio = Height * 1.0f / originHeight;
            fm.Descent = (int)System.Math.Round(fm.Descent * ratio);
            fm.Ascent = fm.Descent - Height;
        }
    }

    public partial interface IAlignmentSpan : IParagraphStyle
    {
        Layout.Alignment Alignment { get; }
    }

    public partial class AlignmentSpanStandard : Java.Lang.Object, IAlignmentSpan
    {
        public AlignmentSpanStandard(Layout.Alignment align) { Alignment = align; }

        public Layout.Alignment Alignment { get; }
    }
}

namespace Android.Text.Style
{
    public enum SpanAlign
    {
        Bottom = 0,
        Baseline = 1,
        Center = 2
    }
}
