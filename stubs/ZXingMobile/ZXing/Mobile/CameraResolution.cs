// Replacement (stubs/) for ZXing.Net.Mobile's CameraResolution: a preview size a camera offers.
namespace ZXing.Mobile
{
    public partial class CameraResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
