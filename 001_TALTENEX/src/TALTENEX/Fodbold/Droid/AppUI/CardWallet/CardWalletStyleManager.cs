/*
 * Defines the text styles and a background color for the card wallet screens. Each text role maps
 * to a fixed base font size. A factory method for that role builds a new TextStyleSettings object
 * with the role's size, color and weight, and can rescale it against another style's size. Apply
 * then writes such a settings object onto an Android TextView. Nothing here is mutable shared
 * state: the readonly size fields feed both the factories and the nested Size accessors.
 */
using Android.Content;
using Android.Views;

using Square.Picasso;
using AlreTor.BLL.CurrentPlatform.Text;
using TALTENEX.Fodbold.BLL.Styling;
using Android.Widget;
using Android.Runtime;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public static class CardWalletStyleManager
	{
		/// <summary>
		/// Built from red, green and blue components (249, 227, 86) on each read. The
		/// three-argument constructor takes no alpha, so the color is fully opaque.
		/// </summary>
		public static global::Android.Graphics.Color SponsorDiscountBackgroundColor { get { return new Android.Graphics.Color(249, 227, 86); } }

		/// <summary>
		/// Each role has two overloads. The parameterless one forwards null, and the other one
		/// optionally rescales against another style. The color helpers below skip the role sizes
		/// and take a caller-chosen size.
		/// </summary>
		public static class TextStyle
		{
			/// <summary>
			/// Apply passes Size to SetTextSize in dip, so these base values are
			/// density-independent pixels. For example, a headline renders at 17dip. Callout,
			/// Footnote and the three Title sizes have no factory here and are read only through
			/// the Size class.
			/// </summary>
			private static readonly int FontBaseSizeHeadline = 17;
			private static readonly int FontBaseSizeSubheadline = 15;
			private static readonly int FontBaseSizeBody = 17;
			private static readonly int FontBaseSizeCallout = 16;
			private static readonly int FontBaseSizeCaption1 = 12;
			private static readonly int FontBaseSizeCaption2 = 11;
			private static readonly int FontBaseSizeCaption3 = 10;
			private static readonly int FontBaseSizeCaption4 = 9;
			private static readonly int FontBaseSizeFootnote = 13;
			private static readonly int FontBaseSizeTitle1 = 28;
			private static readonly int FontBaseSizeTitle2 = 22;
			private static readonly int FontBaseSizeTitle3 = 20;
			private static readonly int FontBaseSizeListItemTitle = 14;
			private static readonly int FontBaseSizeListItemDetail = 12;

			public static TextStyleSettings GetHeadline()
			{
				// Null means no reference style, so RelativeSizeProportion keeps its initial value
				// of 1.
				return GetHeadline(null);
			}

			public static TextStyleSettings GetHeadline(TextStyleSettings relativeTo)
			{
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.Black.Color,
					Size = FontBaseSizeHeadline,
					Bold = true,
					RelativeSizeProportion = 1,
				};

				// Only relativeTo.Size is read; the reference style's color and weight are
				// ignored. For example, GetHeadline(GetBody()) hands 17 to
				// CalclulateRelativeSizeProportion. Skipping this block leaves the proportion at
				// 1.
				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetSubheadline()
			{
				return GetSubheadline(null);
			}

			public static TextStyleSettings GetSubheadline(TextStyleSettings relativeTo)
			{
				// Same pattern as the headline, but at 15dip, in DarkGray and not bold.
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeSubheadline,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetBoldSubheadline()
			{
				return GetBoldSubheadline(null);
			}

			public static TextStyleSettings GetBoldSubheadline(TextStyleSettings relativeTo)
			{
				// Differs from GetSubheadline only in setting Bold.
				var style = new TextStyleSettings()
				{
					Bold = true,
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeSubheadline,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetBody()
			{
				return GetBody(null);
			}

			public static TextStyleSettings GetBody(TextStyleSettings relativeTo)
			{
				// Body shares the headline's 17dip size but uses DarkGray and regular weight, so
				// the two are told apart by color and weight rather than size.
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeBody,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetBoldBody()
			{
				return GetBoldBody(null);
			}

			public static TextStyleSettings GetBoldBody(TextStyleSettings relativeTo)
			{
				// Differs from GetBody only in setting Bold.
				var style = new TextStyleSettings()
				{
					Bold = true,
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeBody,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetCaption1()
			{
				return GetCaption1(null);
			}

			public static TextStyleSettings GetCaption1(TextStyleSettings relativeTo)
			{
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeCaption1,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetBoldCaption1()
			{
				return GetBoldCaption1(null);
			}

			public static TextStyleSettings GetBoldCaption1(TextStyleSettings relativeTo)
			{
				// Differs from GetCaption1 only in setting Bold.
				var style = new TextStyleSettings()
				{
					Bold = true,
					Color = StyleManager.AppColor.DarkGray.Color,
					Size = FontBaseSizeCaption1,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetCaption2()
			{
				return GetCaption2(null);
			}

			public static TextStyleSettings GetCaption2(TextStyleSettings relativeTo)
			{
				// Caption2, Caption3 and Caption4 use FootballBlack instead of DarkGray and step
				// down in size: 11, 10 and 9 dip.
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.FootballBlack.Color,
					Size = FontBaseSizeCaption2,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetCaption3()
			{
				return GetCaption3(null);
			}

			public static TextStyleSettings GetCaption3(TextStyleSettings relativeTo)
			{
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.FootballBlack.Color,
					Size = FontBaseSizeCaption3,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetCaption4()
			{
				return GetCaption4(null);
			}

			public static TextStyleSettings GetCaption4(TextStyleSettings relativeTo)
			{
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.FootballBlack.Color,
					Size = FontBaseSizeCaption4,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetListItemTitle()
			{
				return GetListItemTitle(null);
			}

			public static TextStyleSettings GetListItemTitle(TextStyleSettings relativeTo)
			{
				// List item titles are bold Black at 14dip. The matching detail style is regular
				// FootballBlack at 12dip.
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.Black.Color,
					Size = FontBaseSizeListItemTitle,
					Bold = true,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			public static TextStyleSettings GetListItemDetail()
			{
				return GetListItemDetail(null);
			}

			public static TextStyleSettings GetListItemDetail(TextStyleSettings relativeTo)
			{
				var style = new TextStyleSettings()
				{
					Color = StyleManager.AppColor.FootballBlack.Color,
					Size = FontBaseSizeListItemDetail,
					Bold = false,
					RelativeSizeProportion = 1,
				};

				if (relativeTo != null)
				{
					style.CalclulateRelativeSizeProportion(relativeTo.Size);
				}

				return style;
			}

			/// <summary>
			/// These five helpers differ only in the palette color they hand to Bold. The size
			/// comes straight from the caller and is never rescaled.
			/// </summary>
			public static TextStyleSettings BoldBlack(int size)
			{
				return Bold(size, StyleManager.AppColor.Black.Color);
			}

			public static TextStyleSettings BoldWhite(int size)
			{
				return Bold(size, StyleManager.AppColor.White.Color);
			}

			public static TextStyleSettings BoldDarkGray(int size)
			{
				return Bold(size, StyleManager.AppColor.DarkGray.Color);
			}

			public static TextStyleSettings BoldGray(int size)
			{
				return Bold(size, StyleManager.AppColor.Gray.Color);
			}

			public static TextStyleSettings BoldLightGray(int size)
			{
				return Bold(size, StyleManager.AppColor.LightGray.Color);
			}

			/// <summary>
			/// There is no relativeTo parameter, so the proportion is fixed at 1 and any scaling is
			/// left to the caller.
			/// </summary>
			public static TextStyleSettings Bold(int size, global::Android.Graphics.Color color)
			{
				return new TextStyleSettings()
				{
					Bold = true,
					Color = color,
					Size = size,
					RelativeSizeProportion = 1,
				};
			}

			public static TextStyleSettings RegularBlack(int size)
			{
				return Regular(size, StyleManager.AppColor.Black.Color);
			}

			/// <summary>
			/// The parameter is named fontSize here, but it is used exactly like size in the
			/// sibling helpers.
			/// </summary>
			public static TextStyleSettings RegularWhite(int fontSize)
			{
				return Regular(fontSize, StyleManager.AppColor.White.Color);
			}

			public static TextStyleSettings RegularDarkGray(int size)
			{
				return Regular(size, StyleManager.AppColor.DarkGray.Color);
			}

			public static TextStyleSettings RegularGray(int size)
			{
				return Regular(size, StyleManager.AppColor.Gray.Color);
			}

			public static TextStyleSettings RegularLightGray(int size)
			{
				return Regular(size, StyleManager.AppColor.LightGray.Color);
			}

			/// <summary>
			/// Italic and Bold are not assigned, so they keep whatever defaults TextStyleSettings
			/// gives them.
			/// </summary>
			public static TextStyleSettings Regular(int size, global::Android.Graphics.Color color)
			{
				return new TextStyleSettings()
				{
					Color = color,
					Size = size,
					RelativeSizeProportion = 1,
				};
			}

			/// <summary>
			/// Applies size first, then typeface, then color, reading only Size, Italic, Bold and
			/// Color. RelativeSizeProportion is not used by this method.
			/// </summary>
			public static void Apply(TextStyleSettings setting, global::Android.Widget.TextView textView)
			{
				textView.SetTextSize(global::Android.Util.ComplexUnitType.Dip, setting.Size);

				// Italic is tested first so that both flags can combine into BoldItalic. For
				// example, Italic=true with Bold=false gives Italic, and Italic=false with
				// Bold=true gives Bold. None of the factories in this class set Italic.
				if (setting.Italic)
				{
					if (setting.Bold)
					{
						// A null typeface with a style makes Android use its default family in
						// that style, so any custom font already set on the view is replaced.
						textView.SetTypeface(null, global::Android.Graphics.TypefaceStyle.BoldItalic);
					}
					else
					{
						textView.SetTypeface(null, global::Android.Graphics.TypefaceStyle.Italic);
					}
				}
				else if (setting.Bold)
				{
					textView.SetTypeface(null, global::Android.Graphics.TypefaceStyle.Bold);
				}
				else
				{
					// Normal is set explicitly, so a recycled TextView that was bold or italic
					// before is reset.
					textView.SetTypeface(null, global::Android.Graphics.TypefaceStyle.Normal);
				}

				textView.SetTextColor(setting.Color);
			}

			/// <summary>
			/// Exposes the base sizes read-only so callers can get the numbers without building a
			/// settings object. Each property returns the matching private field unchanged.
			/// </summary>
			public static class Size
			{
				public static int Headline { get { return FontBaseSizeHeadline; } }
				public static int Subheadline { get { return FontBaseSizeSubheadline; } }
				public static int Body { get { return FontBaseSizeBody; } }
				public static int Callout { get { return FontBaseSizeCallout; } }
				public static int Caption1 { get { return FontBaseSizeCaption1; } }
				public static int Caption2 { get { return FontBaseSizeCaption2; } }
				public static int Caption3 { get { return FontBaseSizeCaption3; } }
				public static int Caption4 { get { return FontBaseSizeCaption4; } }
				public static int Footnote { get { return FontBaseSizeFootnote; } }
				public static int Title1 { get { return FontBaseSizeTitle1; } }
				public static int Title2 { get { return FontBaseSizeTitle2; } }
				public static int Title3 { get { return FontBaseSizeTitle3; } }
				public static int ListItemTitle { get { return FontBaseSizeListItemTitle; } }
				public static int ListItemDetail { get { return FontBaseSizeListItemDetail; } }
			}
		}

		/// <summary>
		/// A constant 0 on every read.
		/// </summary>
		public static int cardBorderWidth
		{
			get
			{
				return 0;
			}
		}
	}
}
