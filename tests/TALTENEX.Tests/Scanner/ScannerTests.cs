/*
 * Decodes QR codes drawn by ZXing.Net's writer in two ways. One is a raw NV21 camera frame passed
 * to the scanner view's surface, which raises OnScanResult and pauses the scanner. The other is a
 * still bitmap passed to BarcodeScanner.ScanImage.
 */
using AlreTor.Scanner;
using Android.Graphics;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;

namespace TALTENEX.Tests.Scanner
{
    public class ScannerTests
    {
        /// <summary>A QR code of the text, as ARGB pixels, drawn by ZXing.Net's writer.</summary>
        static (int[] Pixels, int Width, int Height) QrCode(string text)
        {
            // The code is drawn at 240 by 240 pixels.
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 240, Height = 240 } };
            var image = writer.Write(text);
            var pixels = new int[image.Width * image.Height];
            // The writer's pixel data has four bytes per pixel, so a block copy fills the int
            // array exactly, one int per pixel.
            System.Buffer.BlockCopy(image.Pixels, 0, pixels, 0, image.Pixels.Length);
            return (pixels, image.Width, image.Height);
        }

        [Fact]
        public void A_camera_frame_holding_a_qr_code_gives_one_result_and_pauses_the_scanner()
        {
            var (pixels, width, height) = QrCode("4711-2023");
            // NV21: the luminance plane, then the colour plane.
            var frame = new byte[width * height * 3 / 2];
            for (int i = 0; i < pixels.Length; i++)
                frame[i] = (byte)(pixels[i] & 0xFF);
            // The view's size matches the frame, so the frame is read at the size it was drawn.
            var scanner = new ScannerView(Application.Context, new System.Drawing.Size(width, height));
            ScanResult[] results = null;
            scanner.OnScanResult += (s, e) => results = e;

            ((ZXingSurfaceView)scanner.GetChildAt(0)).OnPreviewFrame(frame, width, height);

            Assert.Equal("4711-2023", Assert.Single(results).Data);
            // After one result, the scanner is expected to be paused.
            Assert.True(scanner.IsPaused);
        }

        [Fact]
        public async Task A_still_image_holding_a_qr_code_is_read()
        {
            var (pixels, width, height) = QrCode("https://example.org/ticket/42");
            // The ARGB ints are used directly as an Argb8888 bitmap.
            var image = Bitmap.CreateBitmap(pixels, width, height, Bitmap.Config.Argb8888);

            var results = await BarcodeScanner.ScanImage(image);

            var result = Assert.Single(results);
            Assert.Equal("https://example.org/ticket/42", result.Data);
            // The decoded text is a URL, so IsUrl is true.
            Assert.True(result.IsUrl);
        }
    }
}
