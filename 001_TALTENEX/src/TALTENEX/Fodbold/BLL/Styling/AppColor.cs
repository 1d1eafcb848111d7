/*
 * Defines the app's color palette as nested static classes under StyleManager.AppColor, each
 * giving a six-digit Hex string, a ColorInfo parsed from it and an Android Color converted from
 * that ColorInfo. Role classes such as SuccessColor or NegativeButton borrow another entry's Hex,
 * so editing a base color changes every role built on it. Button groups fill, text and border
 * colors for each button style, and Status maps status kinds onto palette entries. Every property
 * is computed on read: ColorInfo calls FromColorString again and Color calls ToColor again, and
 * these classes store nothing.
 */
using AlreTor.BLL.Drawing;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        public class AppColor
        {
            /// <summary>
            /// Passes the string straight to ColorInfo.FromColorString. The palette entries below
            /// supply six hex digits with no leading mark; what other formats or bad input produce
            /// is decided by that library method.
            /// </summary>
            public static ColorInfo FromHex(string hex) => ColorInfo.FromColorString(hex);

            /// <summary>
            /// Forwards the three channel values unchanged to ColorInfo.FromRGB. Nothing here
            /// checks their range, so any limits on r, g and b are those of the library.
            /// </summary>
            public static ColorInfo FromRGB(int r, int g, int b)
            {
                return ColorInfo.FromRGB(r, g, b);
            }

            /// <summary>
            /// Works like FromRGB, with the alpha taken as a float while the color channels stay
            /// ints. The values go to ColorInfo.FromRGBA without any check.
            /// </summary>
            public static ColorInfo FromRGBA(int r, int g, int b, float a)
            {
                return ColorInfo.FromRGBA(r, g, b, a);
            }

            #region Transparent
            /// <summary>
            /// Transparent is the only palette entry without a Hex string. Its ColorInfo comes
            /// directly from the drawing library's Transparent value, written with the full
            /// namespace, and Color converts that value as the other entries do.
            /// </summary>
            public static class Transparent
            {
                public static ColorInfo ColorInfo { get { return AlreTor.BLL.Drawing.ColorInfo.Transparent; } }

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }
            #endregion

            /// <summary>
            /// Only FloatingMenuMainItemBackground derives from this Hex. The Button styles take
            /// white from ColorInfo.White instead, so changing this value does not recolor button
            /// text or borders.
            /// </summary>
            public static class White
            {
                #region Hex
                public static string Hex => "FFFFFF";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class Black
            {
                #region Hex
                public static string Hex => "000000";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class Magenta
            {
                #region Hex
                public static string Hex => "FF00FF";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Shared by NeutralButton, by the text and border of Button.BlackGhost and by the
            /// border of Button.Activated, so a change here reaches all of them.
            /// </summary>
            public static class FootballBlack
            {
                #region Hex
                public static string Hex => "1D1D1D";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Backs Button.DarkGray and Status.Neutral, which FromStatus also returns for any
            /// status it does not list.
            /// </summary>
            public static class DarkGray
            {
                #region Hex
                public static string Hex => "565656";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class Gray
            {
                #region Hex
                public static string Hex => "878787";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class LightGray
            {
                #region Hex
                public static string Hex => "C6C6C6";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class BackgroundGray
            {
                #region Hex
                public static string Hex => "EDEDED";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Deep red backs BackgroundRed; it is darker than TaltenexRed and CtaRed.
            /// </summary>
            public static class DeepRed
            {
                #region Hex
                public static string Hex => "9C0F06";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Status uses this red for Failure and Negative, while the button and floating menu
            /// roles use CtaRed. The two are separate values and changing one does not change the
            /// other.
            /// </summary>
            public static class TaltenexRed {
                #region Hex
                public static string Hex => "C90B0E";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// The most widely reused red: NegativeButton, FloatingMenuMainItemForeground, the fill
            /// of Button.Primary, the text of Button.White, and both the text and border of
            /// Button.RedGhost all come from it.
            /// </summary>
            public static class CtaRed {
                #region Hex
                public static string Hex => "FD0000";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class LightRed {
                #region Hex
                public static string Hex => "F1CECE";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class AvocadoGreen
            {
                #region Hex
                public static string Hex => "E9FAC2";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Feeds PositiveButton and the fill of Button.Success. It does not feed SuccessColor,
            /// which follows GrassGreen instead.
            /// </summary>
            public static class AppleGreen
            {
                #region Hex
                public static string Hex => "6F9E00";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Reached through SuccessColor, so it also sets Status.Success, Status.Positive and
            /// the text of Button.Activated.
            /// </summary>
            public static class GrassGreen
            {
                #region Hex
                public static string Hex => "4C9D2F";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class ForestGreen
            {
                #region Hex
                public static string Hex => "147800";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Used by Button.Yellow for both its Hex and its ColorInfo, and by Status.Warning.
            /// </summary>
            public static class DangerYellow
            {
                #region Hex
                public static string Hex => "E8AF1F";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class FlameOrange
            {
                #region Hex
                public static string Hex => "FC8000";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class SkyBlue
            {
                #region Hex
                public static string Hex => "31A4F6";
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// A role rather than a color of its own. It copies GrassGreen's Hex on every read and
            /// parses it again, so its ColorInfo is built from the same string as GrassGreen's.
            /// </summary>
            public static class SuccessColor
            {
                #region Hex
                public static string Hex => AppColor.GrassGreen.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// The three button roles below each copy a base color's Hex, pointing at AppleGreen,
            /// CtaRed and FootballBlack. Pointing a role at another color means changing only its
            /// Hex line.
            /// </summary>
            public static class PositiveButton
            {
                #region Hex
                public static string Hex => AppColor.AppleGreen.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class NegativeButton
            {
                #region Hex
                public static string Hex => AppColor.CtaRed.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class NeutralButton
            {
                #region Hex
                public static string Hex => AppColor.FootballBlack.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }


            public static class BackgroundRed
            {
                #region Hex
                public static string Hex => AppColor.DeepRed.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// The floating menu's main item uses this foreground and the background below as a
            /// pair: red taken from CtaRed over white taken from AppColor.White's Hex.
            /// </summary>
            public static class FloatingMenuMainItemForeground
            {
                #region Hex
                public static string Hex => AppColor.CtaRed.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            public static class FloatingMenuMainItemBackground
            {
                #region Hex
                public static string Hex => AppColor.White.Hex;
                #endregion

                public static ColorInfo ColorInfo => ColorInfo.FromColorString(Hex);

                public static Android.Graphics.Color Color => ColorInfo.ToColor();
            }

            /// <summary>
            /// Each button style exposes three ColorInfo values, for fill, text and border, plus
            /// matching Android Colors converted from them on each read. The ghost styles keep a
            /// transparent fill and carry their color in the text and border, while the filled
            /// styles use a transparent border.
            /// </summary>
            public static class Button
            {
                public static class Primary
                {
                    public static ColorInfo ColorInfo => AppColor.CtaRed.ColorInfo;

                    public static ColorInfo TextColorInfo => ColorInfo.White;

                    public static ColorInfo BorderColorInfo => ColorInfo.Transparent;

                    /// <summary>
                    /// All three Color properties convert on each read, so a change to CtaRed shows
                    /// up here without anything to refresh.
                    /// </summary>
                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                public static class Success
                {
                    public static ColorInfo ColorInfo => AppColor.AppleGreen.ColorInfo;

                    public static ColorInfo TextColorInfo => ColorInfo.White;

                    public static ColorInfo BorderColorInfo => ColorInfo.Transparent;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                /// <summary>
                /// ColorInfo.White here does not go through AppColor.White, so this style's white
                /// fill ignores changes to AppColor.White.Hex. Only its CtaRed text follows the
                /// palette.
                /// </summary>
                public static class White
                {
                    public static ColorInfo ColorInfo => ColorInfo.White;

                    public static ColorInfo TextColorInfo => AppColor.CtaRed.ColorInfo;

                    public static ColorInfo BorderColorInfo => ColorInfo.Transparent;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                public static class BlackGhost
                {

                    public static ColorInfo ColorInfo => ColorInfo.Transparent;

                    public static ColorInfo TextColorInfo => AppColor.FootballBlack.ColorInfo;

                    public static ColorInfo BorderColorInfo => AppColor.FootballBlack.ColorInfo;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                /// <summary>
                /// Differs from BlackGhost only in its text, which comes from SuccessColor instead
                /// of FootballBlack. The fill stays transparent and the border black.
                /// </summary>
                public static class Activated
                {
                    public static ColorInfo ColorInfo => ColorInfo.Transparent;

                    public static ColorInfo TextColorInfo => AppColor.SuccessColor.ColorInfo;

                    public static ColorInfo BorderColorInfo => AppColor.FootballBlack.ColorInfo;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                /// <summary>
                /// All three values come from ColorInfo members rather than palette entries, so no
                /// Hex change in AppColor affects this style.
                /// </summary>
                public static class WhiteGhost
                {
                    public static ColorInfo ColorInfo => ColorInfo.Transparent;

                    public static ColorInfo TextColorInfo => ColorInfo.White;

                    public static ColorInfo BorderColorInfo => ColorInfo.White;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                public static class RedGhost
                {
                    public static ColorInfo ColorInfo => ColorInfo.Transparent;

                    public static ColorInfo TextColorInfo => AppColor.CtaRed.ColorInfo;

                    public static ColorInfo BorderColorInfo => AppColor.CtaRed.ColorInfo;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                /// <summary>
                /// The AppColor prefix is needed on the fill. An unqualified DarkGray here names
                /// this nested class, and its ColorInfo would then refer to itself.
                /// </summary>
                public static class DarkGray
                {
                    public static ColorInfo ColorInfo => AppColor.DarkGray.ColorInfo;

                    public static ColorInfo TextColorInfo => ColorInfo.White;

                    public static ColorInfo BorderColorInfo => ColorInfo.Transparent;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }

                /// <summary>
                /// The only button style with a Hex, which it copies from DangerYellow. Its
                /// ColorInfo comes from DangerYellow directly rather than by parsing this Hex, so
                /// the two agree only while both point at DangerYellow.
                /// </summary>
                public static class Yellow
                {
                    #region Hex
                    public static string Hex => AppColor.DangerYellow.Hex;
                    #endregion

                    public static ColorInfo ColorInfo => AppColor.DangerYellow.ColorInfo;

                    public static ColorInfo TextColorInfo => ColorInfo.White;

                    public static ColorInfo BorderColorInfo => ColorInfo.Transparent;

                    public static Android.Graphics.Color Color => ColorInfo.ToColor();

                    public static Android.Graphics.Color TextColor => TextColorInfo.ToColor();

                    public static Android.Graphics.Color BorderColor => BorderColorInfo.ToColor();
                }
            }

            /// <summary>
            /// Success and Positive share SuccessColor, and Failure and Negative share TaltenexRed,
            /// so each pair returns equal colors.
            /// </summary>
            public static class Status
            {
                public static ColorInfo Success => AppColor.SuccessColor.ColorInfo;
                public static ColorInfo Failure => AppColor.TaltenexRed.ColorInfo;
                public static ColorInfo Positive => AppColor.SuccessColor.ColorInfo;
                public static ColorInfo Negative => AppColor.TaltenexRed.ColorInfo;
                public static ColorInfo Warning => AppColor.DangerYellow.ColorInfo;
                public static ColorInfo Neutral => AppColor.DarkGray.ColorInfo;

                /// <summary>
                /// Success is answered with Positive and Failure with Negative, which give the same
                /// colors as the Success and Failure properties. Any StatusStyle value without its
                /// own arm, including one cast from an unlisted integer, falls to Neutral. For
                /// example, Failure maps to TaltenexRed, while an unmapped value maps to DarkGray.
                /// </summary>
                public static ColorInfo FromStatus(AlreTor.BLL.StatusStyle status)
                {
                    return status switch
                    {
                        AlreTor.BLL.StatusStyle.Positive => Positive,
                        AlreTor.BLL.StatusStyle.Negative => Negative,
                        AlreTor.BLL.StatusStyle.Warning => Warning,
                        AlreTor.BLL.StatusStyle.Success => Positive,
                        AlreTor.BLL.StatusStyle.Failure => Negative,
                        _ => Neutral,
                    };
                }
            }
        }
    }
}
