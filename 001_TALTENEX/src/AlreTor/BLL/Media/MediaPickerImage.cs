/*
 * Wraps an image returned by the media picker. The constructor encodes the fixed bitmap to base64
 * at once, and a square-cropped base64 copy is built later only when asked for. The crop is
 * produced from the stored base64 text rather than from the bitmap.
 */
using Android.Graphics;
using Java.IO;
using File = Java.IO.File;
using AlreTor.BLL.CurrentPlatform;

namespace AlreTor.BLL.Media
{
    public class MediaPickerImage
    {
        private readonly MediaPickerSource source;
        private readonly Bitmap _imageOrg;
        private readonly Bitmap _image;
        private readonly File _file;
        private readonly string _base64;

        public Bitmap Image => _image;
        public File File => _file;
        public string Base64 => _base64;
        public string Base64SquareCropped { get; set; }

        public MediaPickerImage(Bitmap imageOrg, Bitmap imageFixed, File file, MediaPickerSource source)
        {
            _imageOrg = imageOrg;
            _image = imageFixed;
            // The base64 string is computed once here, so later changes to the bitmap do not show
            // up in Base64.
            _base64 = imageFixed.ToBase64String();
            _file = file;
            this.source = source;
        }

        public void CreateBase64SquareCroppedIfNeeded()
        {
            // Crops at most once; a value already present, whether from an earlier call or from
            // the public setter, is kept.
            if (Base64 != null && Base64SquareCropped == null)
            {
                Base64SquareCropped = CurrentPlatform.Utilities.ImageUtils.CenterSquareCrop(Base64);
            }
        }
    }
}
