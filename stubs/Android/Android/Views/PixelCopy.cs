// Plain Android stand-in (stubs/): copying a window's pixels. Nothing draws, so there are none to
// copy: the listener is told the copy failed, on the handler's thread.
namespace Android.Views
{
    public sealed partial class PixelCopy : Java.Lang.Object
    {
        public static void Request(Window source, Android.Graphics.Rect srcRect, Android.Graphics.Bitmap dest, IOnPixelCopyFinishedListener listener, Android.OS.Handler listenerThread)
            => listenerThread.Post(() => listener.OnPixelCopyFinished((int)PixelCopyResult.ErrorSourceNoData));

        public partial interface IOnPixelCopyFinishedListener : Android.Runtime.IJavaObject
        {
            void OnPixelCopyFinished(int copyResult);
        }
    }

    public enum PixelCopyResult
    {
        Success = 0,
        ErrorUnknown = 1,
        ErrorTimeout = 2,
        ErrorSourceNoData = 3,
        ErrorSourceInvalid = 4,
        ErrorDestinationInvalid = 5,
    }
}
