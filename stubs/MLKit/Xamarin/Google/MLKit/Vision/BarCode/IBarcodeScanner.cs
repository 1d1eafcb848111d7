// Plain stand-in (stubs/) for ML Kit's barcode scanner client.
namespace Xamarin.Google.MLKit.Vision.BarCode
{
    public partial interface IBarcodeScanner
    {
        Android.Gms.Tasks.Task Process(Xamarin.Google.MLKit.Vision.Common.InputImage image);
    }
}
