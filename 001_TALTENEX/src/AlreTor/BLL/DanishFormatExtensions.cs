using System.Globalization;

namespace AlreTor.BLL
{
    /// <summary>
    /// Amounts and distances as Danish text: "." groups thousands, "," marks decimals.
    /// </summary>
    public static class DanishFormatExtensions
    {
        private static readonly NumberFormatInfo _danish = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };

        /// <summary>
        /// The amount in kroner, e.g. "1.234,50 kr."; a whole amount shows no øre ("150 kr.")
        /// unless alwaysShowDecimals is set ("150,00 kr.").
        /// </summary>
        public static string ToDanishCurrency(this decimal amount, bool alwaysShowDecimals = false)
        {
            var format = alwaysShowDecimals || decimal.Truncate(amount) != amount ? "N2" : "N0";
            return amount.ToString(format, _danish) + " kr.";
        }

        /// <summary>The amount in kroner (see above), or "" where it is null.</summary>
        public static string ToDanishCurrency(this decimal? amount, bool alwaysShowDecimals = false) =>
            amount.HasValue ? amount.Value.ToDanishCurrency(alwaysShowDecimals) : string.Empty;

        /// <summary>
        /// The distance in km, whole by default ("16 km"), with one decimal where withDecimal is set
        /// ("15,7 km").
        /// </summary>
        public static string ToDanishKilometersDisplay(this double kilometers, bool withDecimal = false) =>
            kilometers.ToString(withDecimal ? "N1" : "N0", _danish) + " km";
    }
}
