/*
 * Hosts a ZXing camera surface that looks for QR codes and raises OnScanResult with one ScanResult
 * for each detection. The constructor builds the options, sizes the surface to the given screen
 * size and starts scanning. Two flags track three states: scanning, paused and stopped. Each
 * detection pauses or stops the camera before the event is raised, so callers must resume scanning
 * themselves.
 */
using Android.Content;
using Android.Graphics;
using System.Collections.Generic;
using System;
using Android.Widget;
using Android.Util;
using ZXing;
using ZXing.Mobile;
using DrawSize = System.Drawing.Size;
using Android.Views;
using Result = ZXing.Result;

namespace AlreTor.Scanner
{
    public class ScannerView : RelativeLayout
    {
        public bool IsScanning => _isScanning;
        public bool IsPaused => _isPaused;
        public bool AutoStartScanning { get; set; } = true;
        public bool ContinuousScanning { get; set; } = true;
        private ZXingSurfaceView _zxingView;
        private MobileBarcodeScanningOptions _options;
        private bool _isScanning = false;
        private bool _isPaused = false;
        private readonly ScanType[] _types = { ScanType.Barcode };
        private DrawSize _screenSize;

        public event EventHandler<ScanResult[]> OnScanResult;

        public ScannerView(Context context, DrawSize screenSize) : base(context)
        {
            _screenSize = screenSize;
            // SetupScanner runs inside the constructor, so AutoStartScanning still holds its
            // initial value of true here, and scanning starts as soon as the view is created.
            SetupScanner();
        }

        public ScannerView(Context context, DrawSize screenSize, ScanType types) : base(context)
        {
            _screenSize = screenSize;
            _types = [types];
            SetupScanner();
        }

        private void SetupScanner()
        {
            // The format list holds QR_CODE alone, and Utils picks the camera resolution from the
            // list the camera offers.
            _options = new()
            {
                PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE },
                UseNativeScanning = true,
                DelayBetweenAnalyzingFrames = 1, //1ms
                DelayBetweenContinuousScans = 1, //1ms
                TryHarder = false,
                CameraResolutionSelector = Utils.SelectLowestResolutionMatchingDisplayAspectRatio,
            };

            _zxingView = new ZXingSurfaceView(Context, _options);
            // The surface takes the passed screen size and is centred vertically in this layout.
            _zxingView.LayoutParameters = new RelativeLayout.LayoutParams(_screenSize.Width, _screenSize.Height);
            (_zxingView.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterVertical);
            AddView(_zxingView);

            if (AutoStartScanning)
                StartScanning();
        }

        private void HandleScanResult(Result result)
        {
            // The camera is halted before handlers run, so in continuous mode a handler must call
            // ResumeScanning to receive the next code.
            if (!ContinuousScanning)
                StopScanning();
            else
                PauseScanning();

            try
            {
                var scanResult = new ScanResult(result.Text);
                OnScanResult?.Invoke(this, [scanResult]);
            }
            catch (Exception ex)
            {
                // Reached when reading result.Text fails or a handler throws; in the second case,
                // handlers are invoked again with an error result.
                var scanErrorResult = new ScanResult(ex);
                OnScanResult?.Invoke(this, [scanErrorResult]);
            }
        }

        public void StartScanning()
        {
            // A paused view reports IsScanning as false, so this call restarts the ZXing view
            // instead of resuming its analysis.
            if (IsScanning)
                return;

            _zxingView.StartScanning(scanResult => HandleScanResult(scanResult), _options);
            _isScanning = true;
            _isPaused = false;
        }

        public void StopScanning()
        {
            if (!IsScanning && !IsPaused)
                return;

            _zxingView.StopScanning();
            _isScanning = false;
            _isPaused = false;
        }

        /// <summary>
        /// Paused counts as not scanning; StopScanning after a pause still stops the ZXing view.
        /// </summary>
        public void PauseScanning()
        {
            if (!IsScanning)
                return;

            _zxingView.PauseAnalysis();
            _isScanning = false;
            _isPaused = true;
        }

        public void ResumeScanning()
        {
            if (IsScanning)
                return;

            // From the stopped state there is no analysis to resume, so a full start is done.
            if (!IsPaused)
            {
                StartScanning();
                return;
            }

            _zxingView.ResumeAnalysis();
            _isScanning = true;
            _isPaused = false;
        }
    }
}
