// Plain stand-in (stubs/) for ML Kit's InputImage: the still image handed to a detector.
using System;

namespace Xamarin.Google.MLKit.Vision.Common
{
    public partial class InputImage : Java.Lang.Object
    {
        InputImage(Android.Graphics.Bitmap bitmap, int rotationDegrees)
        {
            Bitmap = bitmap;
            RotationDegrees = rotationDegrees;
        }

        public Android.Graphics.Bitmap Bitmap { get; }

        public int RotationDegrees { get; }

        public static InputImage FromBitmap(Android.Graphics.Bitmap bitmap, int rotationDegrees)
        {
            if (bitmap == null)
                throw new Java.Lang.Exception("bitmap is null");
            if (rotationDegrees % 90 != 0)
                throw new ArgumentException("Invalid rotation. Only 0, 90, 180, 270 are supported currently.");
            return new InputImage(bitmap, rotationDegrees);
        }
    }
}
