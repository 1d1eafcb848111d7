// Replacement (stubs/) for ZXing.Net.Mobile's ZXingSurfaceView: the camera preview that decodes
// each preview frame with ZXing.Net while analysis runs, and hands each code read to the scan
// callback. There is no camera here: the device (the host) delivers preview frames through
// OnPreviewFrame.
using System;

namespace ZXing.Mobile
{
    public partial class ZXingSurfaceView : Android.Views.View
    {
        Action<Result> scanResultCallback;
        BarcodeReaderGeneric reader;
        long? lastResultTicks;

        public ZXingSurfaceView(Android.Content.Context context, MobileBarcodeScanningOptions options) : base(context)
        {
            ScanningOptions = options ?? new MobileBarcodeScanningOptions();
        }

        public MobileBarcodeScanningOptions ScanningOptions { get; private set; }

        public bool IsAnalyzing { get; private set; }

        public void StartScanning(Action<Result> scanResultCallback, MobileBarcodeScanningOptions options = null)
        {
            ScanningOptions = options ?? ScanningOptions;
            reader = ScanningOptions.BuildBarcodeReader();
            this.scanResultCallback = scanResultCallback;
            IsAnalyzing = true;
        }

        public void StopScanning()
        {
            scanResultCallback = null;
            IsAnalyzing = false;
        }

        public void PauseAnalysis() => IsAnalyzing = false;

        public void ResumeAnalysis() => IsAnalyzing = true;

        /// <summary>
        /// A preview frame from the camera, in NV21 (the first width x height bytes are the
        /// luminance). A code read within DelayBetweenContinuousScans of the last one is dropped.
        /// </summary>
        public void OnPreviewFrame(byte[] data, int width, int height)
        {
            if (!IsAnalyzing || scanResultCallback == null)
                return;

            var result = reader.Decode(new PlanarYUVLuminanceSource(data, width, height, 0, 0, width, height, false));
            if (result == null || Environment.TickCount64 - lastResultTicks < ScanningOptions.DelayBetweenContinuousScans)
                return;

            lastResultTicks = Environment.TickCount64;
            scanResultCallback(result);
        }
    }
}
