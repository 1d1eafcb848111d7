/*
 * Two helpers for the scanner: one picks a camera resolution whose aspect ratio is close to the
 * display's, and the other renders a string as a square QR code bitmap.
 */
using System.Collections.Generic;
using System.Linq;
using ZXing.Mobile;
using Android.Content;
using Android.Views;
using Android.Graphics;
using ZXing;
using ZXing.QrCode;
using Xamarin.Google.MLKit.Vision.BarCode;
using Xamarin.Google.MLKit.Vision.Common;
using System;
using Android.Gms.Tasks;
using Android.Runtime;
using Xamarin.Google.MLKit.Vision.Barcode.Common;
using System.Linq.Expressions;

namespace AlreTor.Scanner
{
    public static class Utils
    {
        public static CameraResolution SelectLowestResolutionMatchingDisplayAspectRatio(List<CameraResolution> availableResolutions)
        {
            CameraResolution result = null;
            double aspectTolerance = 0.1;
            // In portrait the display height is used as height, otherwise the width, so both
            // orientations give the same ratio.
            var displayOrientationHeight = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Orientation == Microsoft.Maui.Devices.DisplayOrientation.Portrait ? Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Height : Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Width;
            var displayOrientationWidth = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Orientation == Microsoft.Maui.Devices.DisplayOrientation.Portrait ? Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Width : Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Height;
            var targetRatio = displayOrientationHeight / displayOrientationWidth;

            // The method keeps resolutions within 0.1 of the target ratio and picks the one whose
            // Height is nearest this value. For example, a 1080x1920 display gives 1.78; of
            // 1280x720 and 1920x1080, the latter wins (difference 840 against 1200). It returns
            // null if no resolution matches.
            var targetHeight = displayOrientationHeight;
            var minDiff = double.MaxValue;

            //Find Aspect Ratio
            foreach (var r in availableResolutions.Where(r => Math.Abs((double)r.Width / r.Height - targetRatio) < aspectTolerance))
            {
                // The strict comparison keeps the first of equally near resolutions.
                if (Math.Abs(r.Height - targetHeight) < minDiff)
                {
                    minDiff = Math.Abs(r.Height - targetHeight);
                    result = r;
                }
            }

            return result;
        }

        public static Bitmap GetQRCodeImage(string data, int size)
        {
            var format = BarcodeFormat.QR_CODE;
            var writer = new QRCodeWriter();
            // The matrix is size by size pixels, and BitmapRenderer turns it into an Android
            // Bitmap.
            var bitMatrix = writer.encode(data, format, size, size);
            var renderer = new BitmapRenderer();
            return renderer.Render(bitMatrix, format, data);
        }
    }
}
