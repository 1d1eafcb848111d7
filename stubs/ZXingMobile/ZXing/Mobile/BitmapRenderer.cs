// Replacement (stubs/) for ZXing.Net.Mobile's Android BitmapRenderer: draws a ZXing.Net bit matrix
// into a bitmap, black modules on white.
using Android.Graphics;
using ZXing.Common;

namespace ZXing.Mobile
{
    public partial class BitmapRenderer
    {
        const int Black = unchecked((int)0xFF000000);
        const int White = unchecked((int)0xFFFFFFFF);

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            var pixels = new int[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? Black : White;
            return Bitmap.CreateBitmap(pixels, matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
        }
    }
}
