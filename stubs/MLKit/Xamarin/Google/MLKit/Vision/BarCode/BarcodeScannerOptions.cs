// Plain stand-in (stubs/) for ML Kit's BarcodeScannerOptions: every format is looked for.
namespace Xamarin.Google.MLKit.Vision.BarCode
{
    public partial class BarcodeScannerOptions : Java.Lang.Object
    {
        BarcodeScannerOptions(bool allPotentialBarcodes) { AllPotentialBarcodesEnabled = allPotentialBarcodes; }

        public bool AllPotentialBarcodesEnabled { get; }

        public partial class Builder : Java.Lang.Object
        {
            bool allPotentialBarcodes;

            public Builder EnableAllPotentialBarcodes()
            {
                allPotentialBarcodes = true;
                return this;
            }

            public BarcodeScannerOptions Build() => new BarcodeScannerOptions(allPotentialBarcodes);
        }
    }
}
