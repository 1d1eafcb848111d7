/*
 * Dialog base class that puts off view setup until its window first gains focus, then reports
 * later focus losses. On the first focus gain, while DidInit is false, OnWindowFocusChanged calls
 * InitView. The base InitView sets DidInit, so an override must call base or setup runs again on
 * every regain. After setup, each loss of focus calls OnFocusLost, which does nothing unless
 * overridden.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;

namespace AlreTor.BLL.CurrentPlatform.Dialogs
{
    public class DialogExtended : Dialog
    {
        /// <summary>
        /// Stays false until the base InitView runs; it decides whether a focus change means setup
        /// or a focus loss.
        /// </summary>
        protected bool DidInit { get; set; }

        public DialogExtended(Context context, int themeResId) : base(context, themeResId)
        {
        }

        public DialogExtended(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        public DialogExtended(IntPtr context, JniHandleOwnership transfer) : base(context, transfer)
        {
        }

        public DialogExtended(Context context) : base(context)
        {
        }

        public DialogExtended(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);

            if (hasFocus && !DidInit)
            {
                // This makes sure InitView only runs once, not each time the focus is lost and regained
                //  This could mainly happen when the keyboard comes into view
                InitView();
            }
            else if (DidInit && !hasFocus)
            {
                // A focus loss before the first focus gain is ignored, because DidInit is still
                // false.
                OnFocusLost();
            }
        }

        protected virtual void InitView()
        {
            DidInit = true;
        }

        protected virtual void OnFocusLost()
        {
            
        }
    }
}
