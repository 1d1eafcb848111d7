// Plain Android stand-in (stubs/): Microsoft.Maui.Essentials' DisplayInfo, a screen's size in pixels,
// its density and orientation.
namespace Microsoft.Maui.Devices
{
    public readonly partial struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }
}
