/*
 * A LinearLayout subclass with no behaviour of its own: its four constructors pass straight to the
 * base ones, including the handle and ownership form the .NET Android runtime uses to wrap
 * existing Java objects.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class SSLinearLayout : LinearLayout
    {
        public SSLinearLayout(Context context) : base(context) { }
        public SSLinearLayout(Context context, IAttributeSet? attrs) : base(context, attrs) { }
        public SSLinearLayout(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public SSLinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
