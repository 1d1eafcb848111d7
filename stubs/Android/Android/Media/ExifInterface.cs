// Plain Android stand-in (stubs/): an image file's EXIF tags. There is no reader here, so every
// tag has its default.
namespace Android.Media
{
    public partial class ExifInterface : Java.Lang.Object
    {
        public ExifInterface(string filename)
        {
            if (!System.IO.File.Exists(filename))
                throw new Java.IO.FileNotFoundException(filename);
        }

        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;

        public string GetAttribute(string tag) => null;
    }
}
