/*
 * Shows and hides the soft keyboard through InputMethodManager. The last view passed to Show is
 * kept in a static field, so Hide can close the keyboard without being given a view.
 */
#nullable disable
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class KeyboardUtils
{
  public static class OnScreenKeyboard
  {
    private static View keyboardResponder;

    public static void Show(Context context, View textField, bool requestFocus)
    {
      KeyboardUtils.OnScreenKeyboard.keyboardResponder = textField;
      // The view is recorded whether or not focus is requested. Focus is requested only when asked
      // for and not already held.
      if (requestFocus && !textField.HasFocus)
        textField.RequestFocus();
      ((InputMethodManager) context.GetSystemService(Context.InputMethodService)).ShowSoftInput(textField, 0);
    }

    public static void Show(Context context, View textField)
    {
      KeyboardUtils.OnScreenKeyboard.Show(context, textField, true);
    }

    public static void Show(View textField)
    {
      KeyboardUtils.OnScreenKeyboard.Show(textField.Context, textField, true);
    }

    public static void Hide(Context context, View textField)
    {
      // With a null textField and a remembered view, that view's window token is used. Otherwise
      // textField's token is used, or null if textField is null too. The remembered view is
      // cleared after every Hide.
      if (KeyboardUtils.OnScreenKeyboard.keyboardResponder != null && textField == null)
        ((InputMethodManager) context.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(KeyboardUtils.OnScreenKeyboard.keyboardResponder.WindowToken, HideSoftInputFlags.None);
      else
        ((InputMethodManager) context.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(textField?.WindowToken, HideSoftInputFlags.None);
      KeyboardUtils.OnScreenKeyboard.keyboardResponder = null;
    }

    public static void Hide(View textField) => KeyboardUtils.OnScreenKeyboard.Hide(textField.Context, textField);

    public static void FindFocusAndHide(params View[] views)
    {
      foreach (View view in views)
      {
        // Only the first focused view is handled; the loop stops after it.
        if (view.HasFocus)
        {
          view.ClearFocus();
          KeyboardUtils.OnScreenKeyboard.Hide(view);
          break;
        }
      }
    }
  }
}
