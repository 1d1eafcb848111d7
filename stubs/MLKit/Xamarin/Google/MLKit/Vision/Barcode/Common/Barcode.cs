// Plain stand-in (stubs/) for ML Kit's Barcode: one barcode found in an image.
namespace Xamarin.Google.MLKit.Vision.Barcode.Common
{
    public partial class Barcode : Java.Lang.Object
    {
        internal Barcode(string rawValue, ZXing.BarcodeFormat format)
        {
            RawValue = rawValue;
            ZXingFormat = format;
        }

        public string RawValue { get; }

        /// <summary>The format as ZXing.Net, which read the barcode, names it.</summary>
        public ZXing.BarcodeFormat ZXingFormat { get; }
    }
}
