// Plain stand-in (stubs/) for ML Kit's BarcodeScanning: its client reads the barcodes of a still
// image with ZXing.Net (all formats, trying harder, several codes per image). The task completes
// with a Java list of Barcode (empty when none is found), or fails when the image cannot be read.
using System.Linq;
using Android.Gms.Tasks;
using Xamarin.Google.MLKit.Vision.Common;
using ZXing;

namespace Xamarin.Google.MLKit.Vision.BarCode
{
    public static partial class BarcodeScanning
    {
        public static IBarcodeScanner GetClient(BarcodeScannerOptions options) => new Client();

        sealed partial class Client : Java.Lang.Object, IBarcodeScanner
        {
            public Task Process(InputImage image)
            {
                var source = new TaskCompletionSource();
                try
                {
                    var bitmap = image.Bitmap;
                    var pixels = new int[bitmap.Width * bitmap.Height];
                    bitmap.GetPixels(pixels, 0, bitmap.Width, 0, 0, bitmap.Width, bitmap.Height);
                    // ARGB ints in memory order are the bytes B, G, R, A.
                    var bytes = new byte[pixels.Length * 4];
                    System.Buffer.BlockCopy(pixels, 0, bytes, 0, bytes.Length);
                    var luminance = new RGBLuminanceSource(bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);

                    var reader = new BarcodeReaderGeneric { AutoRotate = true };
                    reader.Options.TryHarder = true;
                    var found = reader.DecodeMultiple(luminance) ?? new ZXing.Result[0];
                    source.SetResult(new Android.Runtime.JavaList(found.Select(x => new Xamarin.Google.MLKit.Vision.Barcode.Common.Barcode(x.Text, x.BarcodeFormat)).ToList()));
                }
                catch (System.Exception ex)
                {
                    source.SetException(new Java.Lang.Exception(ex.Message));
                }
                return source.Task;
            }
        }
    }
}
