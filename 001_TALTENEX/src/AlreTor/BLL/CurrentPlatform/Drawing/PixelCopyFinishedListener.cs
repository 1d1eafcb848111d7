/*
 * Adapts Android's PixelCopy completion callback to a .NET delegate. The result code goes to
 * OnFinished, which can be passed to the constructor or set later.
 */
using Android.Views;
using System;



namespace AlreTor.BLL.CurrentPlatform.Drawing
{
    public class PixelCopyFinishedListener : Java.Lang.Object, PixelCopy.IOnPixelCopyFinishedListener
    {

        public Action<int> OnFinished { get; set; }


        public PixelCopyFinishedListener()
        {
        }

        public PixelCopyFinishedListener(Action<int> onFinished)
        {

            OnFinished = onFinished;
        }

        public void OnPixelCopyFinished(int copyResult)
        {

            // When no delegate is set, the copy result is dropped.
            OnFinished?.Invoke(copyResult);


        }









    }
}
