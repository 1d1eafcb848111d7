// Window-insets listener of the floating comment input: hands each inset change to OnChanged and keeps the insets as they are.
using System;
using Android.Views;
using AndroidX.Core.View;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    public class OnApplyWindowInsetsListener : Java.Lang.Object, IOnApplyWindowInsetsListener
    {
        public Action<WindowInsetsCompat> OnChanged { get; set; }

        public WindowInsetsCompat OnApplyWindowInsets(View v, WindowInsetsCompat insets)
        {
            OnChanged?.Invoke(insets);
            return insets;
        }
    }
}
