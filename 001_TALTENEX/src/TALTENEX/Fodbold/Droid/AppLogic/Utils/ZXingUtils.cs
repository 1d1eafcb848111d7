using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using Microsoft.Maui.Devices;
using AlreTor.BLL.CurrentPlatform.Utilities;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class ZXingUtils
    {
        /// <summary>
        /// Executing "lowest viable superiority".
        /// Finds the lowest available camera resolution that matches the aspect ratio with some tolerance and is higher or equals the current device height 
        /// E.g. iPhone 16 3:1 ratio
        /// -Tolerance +Tolerance
        /// 2.9   - 3.1
        /// E.g. iPhone 21 9: 9 / 21 = 0.42857142857142855
        /// -Tolerance +Tolerance
        /// 0.4 - 0.45
        /// </summary>
        /// <returns>The lowest resolution matching display aspect ratio index.</returns>
        /// <param name="availableResolutions">Available resolutions.</param>
        public static CameraResolution SelectLowestResolutionMatchingDisplayAspectRatio (List<CameraResolution> availableResolutions)
        {
            // Selected resolution object
            CameraResolution resolution = null;

            // With an aspect tolerance of 0.1 
            double aspectTolerance = 0.1;

            // Height and width are swapped for non-portrait orientations, so the ratio is always
            // long side over short side.
            double displayOrientationHeight = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait ? DeviceDisplay.MainDisplayInfo.Height : DeviceDisplay.MainDisplayInfo.Width;
            double displayOrientationWidth = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait ? DeviceDisplay.MainDisplayInfo.Width : DeviceDisplay.MainDisplayInfo.Height;
            double targetRatio = displayOrientationHeight / displayOrientationWidth;
            double minimumCandidateResolution = displayOrientationHeight;
            double minimumResolution = double.MaxValue;
            foreach (CameraResolution availableResolution in availableResolutions.Where (r => Math.Abs (((double)r.Width / r.Height) - targetRatio) < aspectTolerance))
            {
                if (Math.Abs (availableResolution.Height - minimumCandidateResolution) < minimumResolution) {
                    minimumResolution = Math.Abs (availableResolution.Height - minimumCandidateResolution);
                    resolution = availableResolution;
                }
            }

            return resolution;
        }
    }
}
