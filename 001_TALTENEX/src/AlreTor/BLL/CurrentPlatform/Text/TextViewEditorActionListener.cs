/*
 * Turns the keyboard's Go and Done editor actions into callbacks and consumes them. Other actions
 * are left to default handling.
 */
using System;

using Android.Views.InputMethods;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class TextViewEditorActionListener : Java.Lang.Object, TextView.IOnEditorActionListener
    {
        public Action<ImeAction> OnAction { get; set; }

        public Action OnDone { get; set; }

        public Action OnGo { get; set; }

        #region IOnEditorActionListener

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // The specific callback runs before the general OnAction. Returning true marks the
            // action as handled.
            if (actionId == ImeAction.Go)
            {
                OnGo?.Invoke();
                OnAction?.Invoke(actionId);
                return true;
            }
            else if (actionId == ImeAction.Done)
            {
                OnDone?.Invoke();
                OnAction?.Invoke(actionId);
                return true;
            }

            // False lets the system apply its default behaviour for every other action.
            return false;
        }

        #endregion
    }
}
