/*
 * Supplies Montserrat typefaces and text sizes for the app's text styles. Each weight method asks
 * AppResources.GetFont for one MontserratFontWeight, FromSystemFontWeight routes the shared
 * SystemFontWeight enum onto those methods, and the nested style classes pair a fixed float size
 * with one weight. GetAdjustedHeaderTitleFontSize shrinks a header size for long titles, by a
 * fraction for each extra character, and keeps the result between a floor and the base size.
 * Nothing is stored here; every call or property read fetches the typeface from AppResources
 * again.
 */
using System.Net.Http.Headers;

using Android.Graphics;
using AlreTor.BLL;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        #region class AppFont ------------------------------------------------------------------
        public partial class AppFont
        {
            /// <summary>
            /// Each weight method is a one-line lookup. Whether GetFont loads the typeface anew or
            /// reuses one is decided in AppResources, not here.
            /// </summary>
            public static Typeface Black()
            {
                return AppResources.GetFont(MontserratFontWeight.Black);
            }

            public static Typeface Bold()
            {
                return AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static Typeface ExtraBold()
            {
                return AppResources.GetFont(MontserratFontWeight.ExtraBold);
            }

            public static Typeface ExtraLight()
            {
                return AppResources.GetFont(MontserratFontWeight.ExtraLight);
            }

            public static Typeface Italic()
            {
                return AppResources.GetFont(MontserratFontWeight.Italic);
            }

            public static Typeface Light()
            {
                return AppResources.GetFont(MontserratFontWeight.Light);
            }

            public static Typeface Medium()
            {
                return AppResources.GetFont(MontserratFontWeight.Medium);
            }

            public static Typeface Regular()
            {
                return AppResources.GetFont(MontserratFontWeight.Regular);
            }

            public static Typeface SemiBold()
            {
                return AppResources.GetFont(MontserratFontWeight.SemiBold);
            }

            public static Typeface Thin()
            {
                return AppResources.GetFont(MontserratFontWeight.Thin);
            }

            /// <summary>
            /// Maps by explicit cases rather than by the name-based conversion in
            /// ToMontserratFontWeight. A SystemFontWeight value without a case, or one cast from an
            /// unlisted integer, therefore gets Regular instead of failing. Italic has no
            /// SystemFontWeight case and can be reached only through Italic().
            /// </summary>
            public static Typeface FromSystemFontWeight(AlreTor.BLL.SystemFontWeight weight)
            {
                switch (weight)
                {
                    case SystemFontWeight.Thin: return Thin();
                    case SystemFontWeight.ExtraLight: return ExtraLight();
                    case SystemFontWeight.Light: return Light();
                    case SystemFontWeight.Regular: return Regular();
                    case SystemFontWeight.Medium: return Medium();
                    case SystemFontWeight.SemiBold: return SemiBold();
                    case SystemFontWeight.Bold: return Bold();
                    case SystemFontWeight.ExtraBold: return ExtraBold();
                    case SystemFontWeight.Black: return Black();
                    default: return Regular();
                }
            }




            /// <summary>
            /// Returns a text size of 26 for texts of up to 16 characters,
            /// and then decreasing by one for every 2.5 characters after,
            /// never going below 18.
            /// </summary>
            /// <param name="text"></param>
            /// <returns></returns>
            public static float GetAdjustedHeaderTitleFontSize(string text)
            {
                float defaultSize = 26f;
                float minSize = 18f;
                int thresholdLength = 16;

                // This overload fixes the base at 26, the floor at 18 and the threshold at 16, and
                // keeps the 2.5 divider, so both entry points share one formula.
                return GetAdjustedHeaderTitleFontSize(text, defaultSize, minSize, thresholdLength);
            }


            ///
            /// A more generic function to do the same as the previous one, except that it
            /// lets you set a base font size and an absolute minimum cap.
            ///
            ///
            public static float GetAdjustedHeaderTitleFontSize(string text, float baseSize, float minSize, int thresholdLength, float divider = 2.5f)
            {
                // Texts at or under the threshold keep the base size. Past it, the whole number of
                // extra characters is divided by the float divider, so the size drops in
                // fractions. With the defaults, a 17-character title gives 26 - 1/2.5 = 25.6 and a
                // 21-character title gives 26 - 5/2.5 = 24. A 40-character title gives 26 - 24/2.5
                // = 16.4, which Clamp raises to 18. A null text throws on text.Length.
                if (text.Length > thresholdLength)
                {
                    int charactersOver = text.Length - thresholdLength;
                    return (baseSize - charactersOver / divider).Clamp(minSize, baseSize);
                }
                else
                {
                    return baseSize;
                }
            }
        }
        #endregion

        #region class AppFont subclasses ------------------------------------------------------------------
        public partial class AppFont
        {

            /// <summary>
            /// Sizes in these classes are plain floats with no Px conversion, unlike Dimension.
            /// Headings H1 to H5 run from 32 down to 18, all bold, so H2 equals the default header
            /// title size and H5 equals its floor.
            /// </summary>
            public static class H1
            {
                #region Size
                public static float Size => 32f;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class H2
            {
                #region Size
                public static float Size => 26f;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class H3
            {
                #region Size
                public static float Size => 22f;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class H4
            {
                #region Size
                public static float Size => 20f;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class H5
            {
                #region Size
                public static float Size => 18f;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            /// <summary>
            /// The body sizes step down 16, 14 and 12 in the regular weight. BodySmall shares its
            /// size with ListItemSubtitle and ListItemDateSmall, which differ from it only in
            /// weight.
            /// </summary>
            public static class BodyLarge
            {
                #region Size
                public static float Size => 16;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Regular);
            }

            public static class Body
            {
                #region Size
                public static float Size => 14;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Regular);
            }

            public static class BodySmall
            {
                #region Size
                public static float Size => 12;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Regular);
            }

            /// <summary>
            /// ListItemTitle and ListSectionHeader share size 17 and differ only in weight,
            /// SemiBold against Bold.
            /// </summary>
            public static class ListItemTitle
            {
                #region Size
                public static float Size => 17;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.SemiBold);
            }

            public static class ListSectionHeader
            {
                #region Size
                public static float Size => 17;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            /// <summary>
            /// GroupTitle matches BodyLarge in size but uses SemiBold, and GroupTitleSmall at 13
            /// sits between Body and BodySmall.
            /// </summary>
            public static class GroupTitle
            {
                #region Size
                public static float Size => 16;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.SemiBold);
            }

            public static class GroupTitleSmall
            {
                #region Size
                public static float Size => 13;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.SemiBold);
            }

            public static class ListItemSubtitle
            {
                #region Size
                public static float Size => 12;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Light);
            }

            /// <summary>
            /// At 28, PageHeaderTitle is larger than the 26 used by H2 and by the default header
            /// title size, and smaller than H1.
            /// </summary>
            public static class PageHeaderTitle
            {
                #region Size
                public static float Size => 28;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class ListItemDateLarge
            {
                #region Size
                public static float Size => 21;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.Bold);
            }

            public static class ListItemDateSmall
            {
                #region Size
                public static float Size => 12;
                #endregion

                public static Typeface Font => AppResources.GetFont(MontserratFontWeight.SemiBold);
            }

        }
        #endregion
    }
}
