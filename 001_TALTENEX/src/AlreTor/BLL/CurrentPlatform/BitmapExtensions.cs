using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Drawing;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using Rect = Android.Graphics.Rect;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// Scales down only when a side exceeds its limit, keeping the aspect ratio; otherwise the
        /// same instance comes back. For example, 4000x3000 into 1024x1024 gives 1024x768.
        /// </summary>
        public static Bitmap Downsize(this Bitmap input, int destWidth, int destHeight)
        {
            int imgWidth = input.Width;
            int imgHeight = input.Height;

            bool shouldResize = false;

            //is different?
            if (imgWidth > destWidth ||
                imgHeight > destHeight)
            {
                shouldResize = true;

                //now, which is bigger?
                //auto adjust
                float ratio;
                // The side needing the stronger reduction is fitted, so neither side ends up
                // over its limit.
                if ((float)destWidth / imgWidth <
                    (float)destHeight / imgHeight)
                {
                    ratio = (float)destWidth / imgWidth;
                    // The derived side is truncated toward zero, so a very thin image can end up
                    // with a 0 side, which CreateScaledBitmap rejects.
                    destHeight = (int)(imgHeight * ratio);
                }
                else
                {
                    ratio = (float)destHeight / imgHeight;
                    destWidth = (int)(imgWidth * ratio);
                }
            }
            else
            {
                //just use initial values passed
                destWidth = imgWidth;
                destHeight = imgHeight;
            }

            if (shouldResize)
            {
                //create the scaled, resized or downsized bitmap
                return Bitmap.CreateScaledBitmap(input, destWidth, destHeight, true);
            }

            return input;
        }

        /// <summary>
        /// Resize the specified Bitmap to the destination dimensions.
        /// Aspect ratio is ignored.
        /// </summary>
        /// <param name="input">Input.</param>
        /// <param name="destWidth">Desired width of the output image.</param>
        /// <param name="destHeight">Desired height of the output image.</param>
        public static Bitmap Resize(this Bitmap input, int destWidth, int destHeight)
        {
            //create the scaled, resized or downsized bitmap
            return Bitmap.CreateScaledBitmap(input, destWidth, destHeight, true);
        }

        /// <summary>
        /// Scale the specified Bitmap using the scale factor.
        /// </summary>
        /// <param name="input">Input.</param>
        /// <param name="scale">Scale.</param>
        public static Bitmap Scale(this Bitmap input, float scale)
        {
            // An exact 1 returns the input itself rather than a copy, so callers must not recycle
            // the result while still holding the input.
            if (scale == 1)
                return input;

            int targetWidth = (int)Math.Round(input.Width * scale);
            int targetHeight = (int)Math.Round(input.Height * scale);

            return Bitmap.CreateScaledBitmap(input, targetWidth, targetHeight, true);
        }

        /// <summary>
        /// A sizeDivider of 0 throws DivideByZeroException, and any failure yields null rather than
        /// an exception.
        /// </summary>
        public static Bitmap DownSample(this Bitmap bmp, int sizeDivider)
        {
            try
            {
                return bmp.Downsize(bmp.Width / sizeDivider, bmp.Height / sizeDivider);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string ToBase64String(this Bitmap bmp)
        {
            return bmp.ToBase64String(ImageUtils.MaxUploadImageSize, ImageUtils.MaxUploadImageQuality);
        }

        public static string ToBase64String(this Bitmap bmp, int maxSize, int quality)
        {
            try
            {
                // Fits the longer side to maxSize and rounds the other side up with Ceiling. For
                // example, 3000x2000 with maxSize 1000 gives 1000x667.
                if (bmp.Width > maxSize || bmp.Height > maxSize)
                {
                    int targetWidth = bmp.Width;
                    int targetHeight = bmp.Height;

                    if (bmp.Width == bmp.Height)
                    {
                        targetWidth = targetHeight = maxSize;
                    }
                    else if (bmp.Width > bmp.Height)
                    {
                        targetWidth = maxSize;
                        targetHeight =
                            (int)Math.Ceiling(bmp.Height.ToDouble() / bmp.Width.ToDouble() * targetWidth.ToDouble());
                    }
                    else if (bmp.Height > bmp.Width)
                    {
                        targetHeight = maxSize;
                        targetWidth =
                            (int)Math.Ceiling(bmp.Width.ToDouble() / bmp.Height.ToDouble() * targetHeight.ToDouble());
                    }

                    bmp = Resize(bmp, targetWidth, targetHeight);
                }
                // JPEG has no alpha, so transparent pixels do not survive this encoding.
                var stream = new System.IO.MemoryStream();
                bmp.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                var bytes = stream.ToArray();

                return System.Convert.ToBase64String(bytes, 0, bytes.Length);
            }
            catch
            {
                // On failure the string "0" comes back, not null, so callers must test for that
                // value.
                return "0";
            }
        }

        /// <summary>
        /// Returns a cropped portion of the View as Bitmap.
        /// </summary>
        /// <returns>The bitmap.</returns>
        /// <param name="v">the View to draw.</param>
        /// <param name="margins">margins from View</param>
        public static Bitmap GetCroppedBitmap(this View v, Margins margins, Action<Bitmap> callback)
        {
            // Margins are subtracted from the view size, so the result is sized to the cropped
            // area. The margins must be smaller than the view, or CreateBitmap throws.
            Bitmap bitmap = Bitmap.CreateBitmap(v.Width - margins.MarginsH, v.Height - margins.MarginsV, Bitmap.Config.Argb8888);
            int[] locationInWindow = new int[2];
            v.GetLocationInWindow(locationInWindow);

            // PixelCopy works in window coordinates, so the view's window location is added to
            // each edge.
            Rect viewRect = new Rect(locationInWindow[0] + margins.Left, locationInWindow[1] + margins.Top,
                locationInWindow[0] + v.Width - margins.Right, locationInWindow[1] + v.Height - margins.Bottom);

            try
            {
                PixelCopy.Request(SSApplication.CurrentActivity.Window,
                    viewRect,
                    bitmap,
                    new PixelCopyFinishedListener(result =>
                    {
                        // On a copy failure the callback is never invoked, so callers cannot rely
                        // on always getting a reply.
                        if (result == (int)PixelCopyResult.Success)
                        {
                            callback?.Invoke(bitmap);
                        }
                    }),
                    new Handler());
            }
            catch (Exception ex)
            {
                System.SSLogger.Log(ex);
                callback?.Invoke(null);
            }
            return bitmap;	// PixelCopy completes later; the filled bitmap is delivered through the callback
        }

        public static string CenterSquareCropToBase64(this Bitmap bmp)
        {
            try
            {
                // Takes the centred square whose side is the shorter dimension. For example,
                // 400x300 crops from x=50 to a 300x300 square.
                var btmpCropped = bmp.Width == bmp.Height ? bmp : bmp.Width >= bmp.Height
                    ? Bitmap.CreateBitmap(bmp, bmp.Width / 2 - bmp.Height / 2, 0, bmp.Height, bmp.Height)
                    : Bitmap.CreateBitmap(bmp, 0, bmp.Height / 2 - bmp.Width / 2, bmp.Width, bmp.Width);

                // Uses the default upload size and quality, so "0" can come back here as well as
                // null.
                return ToBase64String(btmpCropped);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Bekommt die Größe der Bitmap, wenn an einer Dimension eine fixe Größe festgelegt ist.
        /// </summary>
        /// <returns>Die größe der Bitamp bezogen auf die festgelegt Dimension.</returns>
        /// <param name="bmp">Die entsprechende Bitmap</param>
        /// <param name="fixedDimension">Fixed dimension.</param>
        /// <param name="fixedValue">Fixed value.</param>
        public static Size SizeWithAspect(this Bitmap bmp, GeometricDimension fixedDimension, int fixedValue)
        {
            var aspectRatio = bmp.AspectRatio();
            switch (fixedDimension)
            {
                case GeometricDimension.Width:
                    // Width / aspect gives the height, rounded to the nearest integer. For
                    // example, 1600x900 fixed at width 800 gives 800x450.
                    return new Size(fixedValue, Convert.ToInt32(fixedValue / aspectRatio));
                case GeometricDimension.Height:
                    return new Size(Convert.ToInt32(fixedValue * aspectRatio), fixedValue);
                default:
                    return new Size(bmp.Width, bmp.Height);
            }
        }

        public static float AspectRatio(this Bitmap bmp)
        {
            // A height of 0 produces Infinity or NaN, not an exception.
            return (float)bmp.Width / bmp.Height;
        }
    }
}
