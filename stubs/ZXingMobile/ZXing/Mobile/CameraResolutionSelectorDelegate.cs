// Replacement (stubs/) for ZXing.Net.Mobile's CameraResolutionSelectorDelegate: picks the preview
// size from those the camera offers.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public delegate CameraResolution CameraResolutionSelectorDelegate(List<CameraResolution> availableResolutions);
}
