// Replacement (stubs/) for ZXing.Net.Mobile's MobileBarcodeScanningOptions: what the scanner looks
// for and how often; it builds the ZXing.Net reader that does the decoding.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public partial class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();

        public bool? TryHarder { get; set; }

        public bool UseNativeScanning { get; set; }

        public int DelayBetweenAnalyzingFrames { get; set; } = 150;

        public int DelayBetweenContinuousScans { get; set; } = 1000;

        public CameraResolutionSelectorDelegate CameraResolutionSelector { get; set; }

        public BarcodeReaderGeneric BuildBarcodeReader()
        {
            var reader = new BarcodeReaderGeneric();
            if (TryHarder.HasValue)
                reader.Options.TryHarder = TryHarder.Value;
            if (PossibleFormats != null && PossibleFormats.Count > 0)
                reader.Options.PossibleFormats = PossibleFormats;
            return reader;
        }
    }
}
