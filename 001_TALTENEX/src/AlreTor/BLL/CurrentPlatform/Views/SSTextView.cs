/*
 * A TextView that takes content two ways. The Text setter shows a plain string, or parses it as
 * HTML when it contains markup. The AddAttributed* methods instead append styled chunks to a
 * SpannableTextBuilder created on first use. Those chunks show nothing until RenderAttributedText
 * builds and assigns the spannable. The builder is kept afterwards, so later additions plus
 * another render show every chunk so far, and ResetAll drops the builder and base style to start
 * over. Every constructor applies the default line spacing multiplier and normal hyphenation
 * through PreInit.
 */
using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;
using AlignmentSpanStandard = Android.Text.Style.AlignmentSpanStandard;
using AbsoluteSizeSpan = Android.Text.Style.AbsoluteSizeSpan;
using ForegroundColorSpan = Android.Text.Style.ForegroundColorSpan;
using RelativeSizeSpan = Android.Text.Style.RelativeSizeSpan;
using UnderlineSpan = Android.Text.Style.UnderlineSpan;
using StyleSpan = Android.Text.Style.StyleSpan;
using ComplexUnitType = Android.Util.ComplexUnitType;
using TypefaceStyle = Android.Graphics.TypefaceStyle;
using AndroidX.Core.Text;

namespace AlreTor.BLL.CurrentPlatform.Views
{
	public class SSTextView : TextView
	{
		/// <summary>
		/// Set true by every constructor except the Context-only one.
		/// </summary>
		bool _fromLayoutFile;
		/// <summary>
		/// Null until the first attributed call creates it; ResetAll sets it back to null.
		/// </summary>
		public SpannableTextBuilder _builder;

		TextStyleSettings _baseSpannableTextStyleSettings;

		/// <summary>
		/// The last finite limit passed to SetMaxLines, reapplied by RenderAttributedText.
		/// </summary>
		int? _customMaxLines;

		#region Properties

		public new string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				try
				{
					// Entity-like sequences such as "&amp;" or "&#39;" are decoded first so they
					// display as characters.
					var htmlEncodedStringLikely = value != null && Regex.IsMatch(value, "&[a-zA-Z0-9#]+;");
					var text = value;
					if (htmlEncodedStringLikely)
					{
						text = text.FromHtmlEncoded();
					}
					// The markup check runs on the original value, not the decoded text; tagged
					// input is shown through HtmlText.
					if (value.ContainsHtml())
					{
						HtmlText = text;
					}
					else
					{
						base.Text = text;
					}
				}
				catch
				{
					// Any exception while decoding or parsing falls back to showing the raw value.
					base.Text = value;
				}
			}
		}

		public string HtmlText
		{
			set
			{
				// Write-only; legacy-mode parsing turns the markup into a spanned value that
				// replaces the current text.
				var displayText = HtmlCompat.FromHtml(value, HtmlCompat.FromHtmlModeLegacy);
				TextFormatted = displayText;
			}
		}

		/// <summary>
		/// Empty only when there is no plain text and no builder holds spans.
		/// </summary>
		public bool IsEmpty => this.Text.NullOrEmpty() && (_builder == null || !_builder.HasSpans);

		public bool AddDebugBackgroundColorSpan { get; set; }

		#endregion

		#region Constructors

		public SSTextView(Context context) : base(context)
		{
			PreInit();
		}

		public SSTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			_fromLayoutFile = true;

			PreInit();
		}

		public SSTextView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
		{
			_fromLayoutFile = true;

			PreInit();
		}

		public SSTextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			_fromLayoutFile = true;

			PreInit();
		}

		public SSTextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			_fromLayoutFile = true;

			PreInit();
		}

		#endregion

		void PreInit()
		{
			this.SetLineSpacingMultiplier(AppResources.GetDefaultTextLineSpacingMultiplier());

			this.HyphenationFrequency = HyphenationFrequency.Normal;
		}

		#region Fixes

		public void SetTextSize(float textSize)
		{
			// Sizes passed here are taken as scale-independent pixels.
			SetTextSize(ComplexUnitType.Sp, textSize);
		}

		#endregion

		#region Custom setter

		public void SetFont(Typeface typeface, float textSize)
		{
			this.SetTypeface(typeface, TypefaceStyle.Normal);
			SetTextSize(textSize);
		}

		public void SetFont(Typeface typeface, float textSize, Color textColor)
		{
			this.SetTypeface(typeface, TypefaceStyle.Normal);
			SetTextSize(textSize);
			SetTextColor(textColor);
		}

		/// <summary>
		/// Android lifts the limit by passing int.MaxValue, as SetSingleLine(false) in the new-line
		/// methods does, so only smaller values are recorded.
		/// </summary>
		public override void SetMaxLines(int maxLines)
		{
			base.SetMaxLines(maxLines);

			if (maxLines < int.MaxValue)
			{
				_customMaxLines = maxLines;
			}
		}

		#endregion


		#region Attributed Text

		void InitBuilderIfNeeded()
		{
			// The view's own size in sp, the unit of the sizes passed in.
			InitBuilderIfNeeded(this.TextSize / Resources.DisplayMetrics.ScaledDensity);
		}

		/// <summary>
		/// The base style is fixed by the first size seen after creation or a reset, and the view's
		/// own text size is set to it. With chunks at 14 then 20, the base stays 14 and the second
		/// chunk carries its own size span of 20.
		/// </summary>
		void InitBuilderIfNeeded(float textSize)
		{
			if (_builder == null)
			{
				_builder = new SpannableTextBuilder(this.GetRawTextSize());
			}
			if (_baseSpannableTextStyleSettings == null)
			{
				_baseSpannableTextStyleSettings = new TextStyleSettings() { SizeRaw = textSize };
				SetTextSize(textSize);
			}
			_builder.BaseSpannableTextStyleSettings = _baseSpannableTextStyleSettings;
		}

		#region AddAttributedText

		/// <summary>
		/// Every AddAttributed overload returns on null text before touching the builder, so a null
		/// chunk never fixes the base size.
		/// </summary>
		public void AddAttributedText(string text, float size, bool bold, Color color)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			if (bold)
			{
				_builder.Append(text, new ForegroundColorSpan(color), new StyleSpan(TypefaceStyle.Bold), _builder.GetTextSizeSpan(size));
			}
			else
			{
				_builder.Append(text, new ForegroundColorSpan(color), _builder.GetTextSizeSpan(size));
			}
		}

		public void AddAttributedText(string text, Typeface font, float size, Color color)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var colorSpan = new ForegroundColorSpan(color);
			var fontSpan = _builder.GetFontStyleSpan(font);
			var sizeSpan = _builder.GetTextSizeSpan(size);
			_builder.Append(text, colorSpan, fontSpan, sizeSpan);
		}

		public void AddAttributedText(string text, Typeface font, float size, Color color, int lineSpacing)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var colorSpan = new ForegroundColorSpan(color);
			var fontSpan = _builder.GetFontStyleSpan(font);
			var sizeSpan = _builder.GetTextSizeSpan(size);
			// The span pairs the spacing with the view's line spacing multiplier as it is at the
			// time of this call.
			var lineSpan = new LineSpaceSpan(lineSpacing, this.LineSpacingMultiplier);
			_builder.Append(text, colorSpan, fontSpan, sizeSpan, lineSpan);
		}

		public void AddAttributedText(string text, Typeface font, float size, Color color, TextAlignment alignment)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			// The mapping depends on the view's Gravity at the time of the call, through
			// GetAttributedTextAlignment.
			var alignmentSpan = new AlignmentSpanStandard(GetAttributedTextAlignment(alignment));
			var sizeSpan = _builder.GetTextSizeSpan(size);
			_builder.Append(text, new ForegroundColorSpan(color), _builder.GetFontStyleSpan(font), sizeSpan, alignmentSpan);
		}

		public void AddAttributedText(string text, Typeface font, float size, Color color, TextAlignment alignment, int lineSpacing)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var colorSpan = new ForegroundColorSpan(color);
			var fontSpan = _builder.GetFontStyleSpan(font);
			var sizeSpan = _builder.GetTextSizeSpan(size);
			var alignmentSpan = new AlignmentSpanStandard(GetAttributedTextAlignment(alignment));
			var lineSpan = new LineSpaceSpan(lineSpacing, this.LineSpacingMultiplier);
			_builder.Append(text, colorSpan, fontSpan, sizeSpan, alignmentSpan, lineSpan);
		}

		/// <summary>
		/// Both WithHeight overloads append the same spans; only the parameter order and span order
		/// differ.
		/// </summary>
		public void AddAttributedTextWithHeight(string text, float size, Typeface font, Color color, int lineHeight)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			_builder.Append(text, new ForegroundColorSpan(color), _builder.GetTextSizeSpan(size), _builder.GetFontStyleSpan(font), _builder.GetLineHeightSpan(lineHeight));
		}

		public void AddAttributedTextWithHeight(string text, Typeface font, float size, Color color, int lineHeight)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var sizeSpan = _builder.GetTextSizeSpan(size);
			_builder.Append(text, new ForegroundColorSpan(color), _builder.GetFontStyleSpan(font), sizeSpan, _builder.GetLineHeightSpan(lineHeight));
		}

		public void AddAttributedUnderlineText(string text, Typeface font, float size, Color color)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var sizeSpan = _builder.GetTextSizeSpan(size);
			_builder.Append(text, new ForegroundColorSpan(color), _builder.GetFontStyleSpan(font), sizeSpan, new UnderlineSpan());
		}

		public void AddAttributedUnderlineText(string text, Typeface font, float size, Color color, TextAlignment alignment)
		{
			if (text == null)
			{
				return;
			}

			InitBuilderIfNeeded(size);
			var alignmentSpan = new AlignmentSpanStandard(GetAttributedTextAlignment(alignment));
			var sizeSpan = _builder.GetTextSizeSpan(size);
			_builder.Append(text, new ForegroundColorSpan(color), _builder.GetFontStyleSpan(font), sizeSpan, alignmentSpan, new UnderlineSpan());
		}

		#endregion

		#region AddAttributedNewLine

		public void AddAttributedNewLine()
		{
			// Multiline mode is switched on so the break can show; this lifts the line limit,
			// which RenderAttributedText restores from _customMaxLines.
			SetSingleLine(false);

			InitBuilderIfNeeded();

			// A fixed line-break font takes precedence over a dynamic one; with neither, a bare
			// newline is appended.
			if (_builder.FixedLineBreakFont != null)
			{
				var fontSpan = _builder.GetFontStyleSpan(_builder.FixedLineBreakFont.Value.Item1);
				var sizeSpan = _builder.GetTextSizeSpan(_builder.FixedLineBreakFont.Value.Item2);
				_builder.AppendNewLine(fontSpan, sizeSpan);
			}
			else if (_builder.DynamicLineBreakFont != null)
			{
				var fontSpan = _builder.GetFontStyleSpan(_builder.DynamicLineBreakFont.Value.Item1);
				var sizeSpan = _builder.GetTextSizeSpan(_builder.DynamicLineBreakFont.Value.Item2);
				_builder.AppendNewLine(fontSpan, sizeSpan);
			}
			else
			{
				_builder.AppendNewLine();
			}
		}

		[Obsolete("As of 18.10.2023, use the parameterless AddAttributedNewLine overload, and instead add linespacing to the preceding attributed text")]
		public void AddAttributedNewLine(int withExtraSpace)
		{
			SetSingleLine(false);

			InitBuilderIfNeeded();
			_builder.AppendNewLine(withExtraSpace);
		}

		[Obsolete("As of 18.10.2023, use the parameterless AddAttributedNewLine overload, and instead add linespacing to the preceding attributed text")]
		public void AddAttributedNewLine(float withExtraSpace)
		{
			SetSingleLine(false);

			InitBuilderIfNeeded();
			_builder.AppendNewLine(withExtraSpace.RoundedInt());
		}

		/// <summary>
		/// Single-line mode is turned off even when count is zero or negative and no line is added.
		/// </summary>
		public void AddAttributedNewLines(int count)
		{
			SetSingleLine(false);

			for (int i = 0; i < count; i++)
			{
				AddAttributedNewLine();
			}
		}


		#endregion

		public void AddInlineImage(Drawable imageDrawable, ColorInfo tintColor)
		{
			if (imageDrawable == null)
			{
				return;
			}

			InitBuilderIfNeeded();

			// The image is placed as a span centered within its line.
			var imageSpan = new ImageSpan(imageDrawable, SpanAlign.Center);
			_builder.AppendImage(imageSpan);
		}

		public void RenderAttributedText()
		{
			if (_builder != null)
			{
				// Restores the recorded limit, which SetSingleLine(false) calls may have lifted.
				if (_customMaxLines.HasPositiveValue())
				{
					SetMaxLines(_customMaxLines.Value);
				}
				// Without a builder nothing changes; the builder stays in place after building.
				TextFormatted = _builder.Build();
			}
		}

		public void RenderAttributedText(AttributedTextItem[] items)
		{
			// Clears existing content first, so the items replace it rather than extend it; each
			// item uses the alignment overload of AddAttributedText.
			ResetAll();

			items.ForEach(x =>
			{
				AddAttributedText(x.Text, x.Font, x.TextSize, x.TextColor.NativeColor(), x.Alignment);
			});

			RenderAttributedText();
		}

		/// <summary>
		/// Center maps to centered. Right on a left-gravity view and Left on a right-gravity view
		/// map to the opposite side, and everything else stays normal. HasFlag tests bits, so Start
		/// gravity, which contains Left's bits, also counts as Left.
		/// </summary>
		Android.Text.Layout.Alignment GetAttributedTextAlignment(TextAlignment alignment)
		{
			var v = Android.Text.Layout.Alignment.AlignNormal;

			if (alignment == AlreTor.BLL.TextAlignment.Center)
			{
				v = Android.Text.Layout.Alignment.AlignCenter;
			}
			else if (Gravity.HasFlag(GravityFlags.Left) && alignment == AlreTor.BLL.TextAlignment.Right)
			{
				v = Android.Text.Layout.Alignment.AlignOpposite;
			}
			else if (Gravity.HasFlag(GravityFlags.Right) && alignment == AlreTor.BLL.TextAlignment.Left)
			{
				v = Android.Text.Layout.Alignment.AlignOpposite;
			}

			return v;
		}

		void ResetAttributedText()
		{
			this.TextFormatted = null;
		}

		/// <summary>
		/// Clears the formatted and plain text and drops the builder and base style, so the next
		/// attributed call starts fresh; returns the view for chaining.
		/// </summary>
		public SSTextView ResetAll()
		{
			ResetAttributedText();

			this.Text = "";
			_builder = null;
			_baseSpannableTextStyleSettings = null;
			return this;
		}

		#endregion
	}
}
