/*
 * Holds the HTML info block line spacing and converts SystemFontWeight values to
 * MontserratFontWeight through ToEnum.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        public static float HtmlInfoBlockLineSpacing => 1.6f;

		public static MontserratFontWeight ToMontserratFontWeight(this SystemFontWeight weight) => weight.ToEnum<MontserratFontWeight>();
    }
}
