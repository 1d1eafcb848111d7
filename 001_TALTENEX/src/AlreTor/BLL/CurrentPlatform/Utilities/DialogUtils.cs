/*
 * Builds and shows Android alert dialogs, confirmation dialogs, text prompts, snackbars, toasts
 * and spinner or status hud messages from one static entry point. Each dialog method wraps its
 * caption and message in an AlertDialogContent, so a literal backslash-n sequence in the message
 * becomes a line break. It then configures an AndroidX AlertDialog.Builder and shows it, and
 * attaches button, dismiss or cancel handlers around the shown dialog. Most overloads only fill
 * defaults, such as CancelableDefault, and forward to a fuller overload. The nested Hud class
 * shares one pending-dismissal flag between the delayed Dismiss and the spinner methods, so a
 * spinner shown during the delay keeps the hud open.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Text;

using AndroidX.AppCompat.App;
using Google.Android.Material.Snackbar;

using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

using AlreTor.BLL.CurrentPlatform.Dialogs;
using AlreTor.BLL.ViewModels;

/// <summary>
/// Short overloads fill the omitted arguments, mostly cancelability, with defaults and forward to
/// the longest overload of the same name, which does the actual building.
/// </summary>
public static class DialogUtils
{
    /// <summary>
    /// Default duration passed to SSHud.ShowMessage by the Success, Error and Warning shortcuts
    /// that take no duration of their own; changing it affects every later call.
    /// </summary>
    public static long MessageShowDefaultDuration { get; set; } = 1200;

    /// <summary>
    /// Every overload without an explicit cancel flag uses this value, so those dialogs ignore back
    /// presses and touches outside by default.
    /// </summary>
    static bool CancelableDefault
    {
        get { return false; }
    }

    public static AlertDialog ShowAlert(Context context, string message, string caption = "")
        => ShowAlert(context, message, caption, CancelableDefault);

    /// <summary>
    /// With a visible caption the parsed message and the caption are shown; otherwise the message
    /// argument is passed to SetMessage as given and no title is set.
    /// </summary>
    public static AlertDialog ShowAlert(Context context, string message, string caption, bool isCancelable)
    {
        var dialog = new AlertDialogContent(caption, message);

        // The neutral OK button has an empty handler; AlertDialog closes itself after any button
        // click, so no handler code is needed to dismiss.
        if (dialog.Caption.HasVisibleCharacters())
            return new AlertDialog.Builder(context)
                            .SetMessage(dialog.Message)
                            .SetTitle(dialog.Caption)
                            .SetCancelable(isCancelable)
                            .SetNeutralButton(Android.Resource.String.Ok, (sender, args) => { })
                            .Show();
        else
            return new AlertDialog.Builder(context)
                            .SetMessage(message)
                            .SetCancelable(isCancelable)
                            .SetNeutralButton(Android.Resource.String.Ok, (sender, args) => { })
                            .Show();
    }

    /// <summary>An alert with one button; onOkAction runs when the alert goes away.</summary>
    public static AlertDialog ShowAlert(Context context, string message, string caption, string buttonTitle)
        => ShowAlert(context, message, caption, buttonTitle, null, CancelableDefault, null);

    public static AlertDialog ShowAlert(Context context, string message, string caption, string buttonTitle, bool cancelable, Action onOkAction)
        => ShowAlert(context, message, caption, buttonTitle, null, cancelable, onOkAction);

    public static AlertDialog ShowAlert(Context context, string message, string caption, string cancelButtonTitle,
        string[] otherButtonTitles, Action dismissedAction)
        => ShowAlert(context, message, caption, cancelButtonTitle, otherButtonTitles, CancelableDefault, dismissedAction);

    /// <summary>
    /// The dialog is shown before the dismiss handler is attached, because DismissEvent exists only
    /// on the built dialog and not on the builder.
    /// </summary>
    public static AlertDialog ShowAlert(Context context, string message, string caption, string cancelButtonTitle,
        string[] otherButtonTitles, bool isCancelable, Action dismissedAction)
    {
        var dialogContent = new AlertDialogContent(caption, message);
        if (dialogContent.Caption.HasVisibleCharacters())
        {
            var dialog = new AlertDialog.Builder(context)
                 .SetMessage(dialogContent.Message)
                 .SetTitle(dialogContent.Caption)
                 .SetCancelable(isCancelable)
                 .SetNeutralButton(Android.Resource.String.Ok, (sender, args) => { })
                 .Show();

            // DismissEvent fires however the dialog closes, whether by the OK button or, when
            // cancelable, by back or an outside touch, so dismissedAction runs once for each
            // close.
            if (dismissedAction != null)
                dialog.DismissEvent += (sender, e) =>
                {
                    dismissedAction();
                };

            return dialog;
        }
        else
        {
            var dialog = new AlertDialog.Builder(context)
                 .SetMessage(message)
                 .SetCancelable(isCancelable)
                 .SetNeutralButton(Android.Resource.String.Ok, (sender, args) => { })
                 .Show();

            if (dismissedAction != null)
                dialog.DismissEvent += (sender, e) =>
                {
                    dismissedAction();
                };

            return dialog;
        }
    }

    /// <summary>
    /// Returns null outside development builds (Global.IsDev false), so callers must accept a null
    /// dialog; in development a cancelable alert with fixed development strings is shown.
    /// </summary>
    public static AlertDialog ShowAlert_NotImplementedDevelopmentMessage(Context context)
    {
        if (Global.IsDev)
            return ShowAlert(context, "Ikke implementeret", "Udvikling", true);

        return null;
    }

    /// <summary>
    /// Same as the plain variant, but appends the extra text after two line breaks produced by
    /// ControlChars.NewLines(2).
    /// </summary>
    public static AlertDialog ShowAlert_NotImplementedDevelopmentMessage(Context context, string additionalMessageText)
    {
        if (Global.IsDev)
            return ShowAlert(context, "Ikke implementeret" + System.ControlChars.NewLines(2) + additionalMessageText, "Udvikling", true);

        return null;
    }


    /// <summary>
    /// Button titles are Android string resource ids here; the second button is added only for a
    /// positive id.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string title, string message,
        int button1TitleResource, int button2TitleResource,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action)
        => ShowConfirmation(context, title, message, CancelableDefault, button1TitleResource, button2TitleResource, button1Action, button2Action);

    public static AlertDialog ShowConfirmation(Context context, string title, string message, bool isCancelable,
        int button1TitleResource, int button2TitleResource,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action)
    {
        var dialogContent = new AlertDialogContent(title, message);
        // Declared before the builder so the button lambdas capture the variable; it is assigned
        // by Show before any click can happen, so the callbacks receive the shown dialog.
        AlertDialog dialog = null;
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);
        builder.SetPositiveButton(button1TitleResource, (sender, args) =>
        {
            button1Action?.Invoke(dialog);
        });
        // Android resource ids are positive, so passing 0 or a negative value leaves the dialog
        // with only the positive button.
        if (button2TitleResource > 0)
        {
            builder.SetNegativeButton(button2TitleResource, (sender, args) =>
            {
                button2Action?.Invoke(dialog);
            });
        }
        // Show both builds and displays the dialog, filling the captured variable that
        // button1Action and button2Action later receive.
        dialog = builder.Show();
        return dialog;
    }


    public static AlertDialog ShowConfirmation(Context context, string title, string message,
        string button1Title, string button2Title, Action<AlertDialog> button1Action, Action<AlertDialog> button2Action)
        => ShowConfirmation(context, title, message, CancelableDefault, button1Title, button2Title, button1Action, button2Action, (Action)null);

    /// <summary>
    /// The second button is added only when its title has visible characters, and dismissedAction
    /// is hooked after Show, since the builder has no dismiss event.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string title, string message, bool isCancelable,
        string button1Title, string button2Title,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action, Action dismissedAction = null)
    {
        var dialogContent = new AlertDialogContent(title, message);
        AlertDialog dialog = null;
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);

        builder.SetPositiveButton(button1Title, (sender, args) =>
        {
            button1Action?.Invoke(dialog);
        });
        if (button2Title.HasVisibleCharacters())
        {
            builder.SetNegativeButton(button2Title, (sender, args) =>
            {
                button2Action?.Invoke(dialog);
            });

        }
        dialog = builder.Show();

        if (dismissedAction != null)
            dialog.DismissEvent += (s, e) =>
            {
                dismissedAction?.Invoke();
            };

        return dialog;
    }

    /// <summary>
    /// Same layout as the Action-based overload, but callbacks are SSAction objects invoked without
    /// the dialog, and a cancel also marks the actions and runs button2Action.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string title, string message, bool isCancelable,
        string button1Title, string button2Title,
        SSAction button1Action, SSAction button2Action, SSAction dismissedAction = null)
    {
        var dialogContent = new AlertDialogContent(title, message);
        AlertDialog dialog = null;

        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);

        builder.SetPositiveButton(button1Title, (sender, args) =>
        {
            button1Action?.Invoke();
        });
        if (button2Title.HasVisibleCharacters())
        {
            builder.SetNegativeButton(button2Title, (sender, args) =>
            {
                button2Action?.Invoke();
            });

        }
        dialog = builder.Show();

        // Attached for any close, including a button click, so dismissedAction can also run after
        // button1Action or button2Action.
        if (dismissedAction != null)
            dialog.DismissEvent += (s, e) =>
            {
                dismissedAction?.Invoke();
            };

        // Invokes cancel action if dialog is dismissed by clicking OUTSIDE dialog modal
        if (isCancelable)
        {
            // CancelEvent fires on back press or an outside touch, never on a button click, so the
            // flags below mark only closes made without a button.
            dialog.CancelEvent += (s, e) =>
            {
                if (button1Action != null) button1Action.IsCancelledByTouchOutside = true;
                if (dismissedAction != null) dismissedAction.IsCancelledByTouchOutside = true;
                if (button2Action != null)
                {
                    button2Action.IsCancelledByTouchOutside = true;
                    // Only button2Action is invoked on cancel, which treats cancelling like
                    // pressing the second button; button1Action and dismissedAction just get the
                    // flag set.
                    button2Action.Invoke();
                }
            };
        }

        return dialog;
    }

    /// <summary>
    /// Forwards with CancelableDefault; the cancel listener only fires when the dialog is
    /// cancelled, which user input cannot do while cancelable is false.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string title, string message,
        string button1Title, string button2Title,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action, Action<AlertDialog> cancelledAction)
        => ShowConfirmation(context, title, message, CancelableDefault, button1Title, button2Title, button1Action, button2Action, cancelledAction);

    public static AlertDialog ShowConfirmation(Context context,
        string title, string message, bool isCancelable,
        string button1Title, string button2Title,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action,
        Action<AlertDialog> cancelledAction)
    {
        var dialogContent = new AlertDialogContent(title, message);
        AlertDialog dialog = null;
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        // The listener is set on the builder before Show, and the lambda reads the captured dialog
        // variable at cancel time, when Show has already assigned it.
        builder.SetOnCancelListener(new DialogCancelListener(() =>
        {
            cancelledAction?.Invoke(dialog);
        }));
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);
        builder.SetPositiveButton(button1Title, (sender, args) =>
        {
            button1Action?.Invoke(dialog);
        });
        if (button2Title.HasVisibleCharacters())
        {
            builder.SetNegativeButton(button2Title, (sender, args) =>
            {
                button2Action?.Invoke(dialog);
            });
        }
        dialog = builder.Show();

        return dialog;
    }

    /// <summary>
    /// Three-button variant; the third title maps to the neutral slot, and titles without visible
    /// characters leave their slot empty.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string title, string message,
        string button1Title, string button2Title, string button3Title,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action, Action<AlertDialog> button3Action)
        => ShowConfirmation(context, title, message, CancelableDefault, button1Title, button2Title, button3Title, button1Action, button2Action, button3Action, null);

    public static AlertDialog ShowConfirmation(Context context, string title, string message, bool isCancelable,
        string button1Title, string button2Title, string button3Title,
        Action<AlertDialog> button1Action, Action<AlertDialog> button2Action, Action<AlertDialog> button3Action,
        Action dismissedAction = null)
    {
        var dialogContent = new AlertDialogContent(title, message);
        AlertDialog dialog = null;
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);

        builder.SetPositiveButton(button1Title, (sender, args) =>
        {
            button1Action?.Invoke(dialog);
        });
        if (button2Title.HasVisibleCharacters())
        {
            builder.SetNegativeButton(button2Title, (sender, args) =>
            {
                button2Action?.Invoke(dialog);
            });
        }
        // AlertDialog has one positive, one negative and one neutral slot, so this is the last of
        // the three buttons it can show.
        if (button3Title.HasVisibleCharacters())
        {
            builder.SetNeutralButton(button3Title, (sender, args) =>
            {
                button3Action?.Invoke(dialog);
            });
        }
        dialog = builder.Show();

        if (dismissedAction != null)
            dialog.DismissEvent += (s, e) =>
            {
                dismissedAction?.Invoke();
            };

        return dialog;
    }

    public static AlertDialog ShowConfirmation(Context context, string caption, string message,
        SSAction okAction, SSAction cancelAction)
        => ShowConfirmation(context, caption, message, CancelableDefault, okAction, cancelAction);

    /// <summary>
    /// The OK button takes its label from okAction.Name, and each callback receives its own
    /// SSAction so the handler can inspect it.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string caption, string message, bool isCancelable, SSAction okAction, SSAction cancelAction)
    {
        var dialogContent = new AlertDialogContent(caption, message);
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        // Cancelable follows isCancelable.
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);
        // okAction is dereferenced without a check, so a null okAction throws here, unlike
        // cancelAction below.
        builder.SetPositiveButton(okAction.Name, (sender, args) =>
        {
            okAction.Action?.Invoke(okAction);
        });
        // The cancel button goes in the neutral slot and is added only when cancelAction exists
        // and has a visible name.
        if (cancelAction != null && cancelAction.Name.HasVisibleCharacters())
            builder.SetNeutralButton(cancelAction.Name, (sender, args) =>
            {
                cancelAction.Action?.Invoke(cancelAction);
            });

        return builder.Show();
    }

    public static AlertDialog ShowConfirmation(Context context, string caption, string message, params SSAction[] actions)
        => ShowConfirmation(context, caption, message, CancelableDefault, actions);

    /// <summary>
    /// Each action's flags pick its slot: IsCancel goes to neutral, otherwise IsDestructive goes to
    /// negative, otherwise positive. IsCancel wins when both are set.
    /// </summary>
    public static AlertDialog ShowConfirmation(Context context, string caption, string message, bool isCancelable, params SSAction[] actions)
    {
        var dialogContent = new AlertDialogContent(caption, message);
        var builder = new AlertDialog.Builder(context);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(isCancelable);
        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);

        // The builder keeps one button per slot, so a later action of the same kind replaces an
        // earlier one. For example, two plain actions leave only the second as the positive
        // button.
        if (actions != null)
            actions.ForEach(x =>
            {
                if (x.IsCancel)
                {
                    builder.SetNeutralButton(x.Name, (sender, args) =>
                    {
                        x.Action?.Invoke(x);
                    });
                }
                else if (x.IsDestructive)
                {
                    builder.SetNegativeButton(x.Name, (sender, args) =>
                    {
                        x.Action?.Invoke(x);
                    });
                }
                else
                {
                    builder.SetPositiveButton(x.Name, (sender, args) =>
                    {
                        x.Action?.Invoke(x);
                    });
                }
            });

        return builder.Show();
    }


    /// <summary>
    /// Two-button prompt with the positive button always enabled, a text input type, and no initial
    /// text.
    /// </summary>
    public static AlertDialog ShowPrompt(Context context, int layoutResId, int inputTextViewResId,
        string title, string message,
        string button1Title, string button2Title,
        Action<AlertDialog, string> button1Action, Action<AlertDialog> button2Action)
        => ShowPrompt(context, layoutResId, inputTextViewResId, title, message, button1Title, button2Title, false, button1Action, button2Action, InputTypes.ClassText);

    /// <summary>
    /// Single-button prompt labelled "Ok" with the given input type.
    /// </summary>
    public static AlertDialog ShowPrompt(Context context, int layoutResId, int inputTextViewResId,
        string title, string message, Action<AlertDialog, string> button1Action, InputTypes inputType = InputTypes.ClassText)
        => ShowPrompt(context, layoutResId, inputTextViewResId, title, message, "Ok", "", false, button1Action, null, inputType);

    public static AlertDialog ShowPrompt(Context context, int layoutResId, int inputTextViewResId,
        string title, string message,
        string button1Title, string button2Title, bool disablePositiveButtonWhenInputEmpty,
        Action<AlertDialog, string> button1Action, Action<AlertDialog> button2Action, InputTypes inputType = InputTypes.ClassText)
        => ShowPrompt(context, layoutResId, inputTextViewResId, title, message, "", button1Title, button2Title, disablePositiveButtonWhenInputEmpty, button1Action, button2Action, inputType);

    /// <summary>
    /// The layout must contain an AutoCompleteTextView with inputTextViewResId; its text is passed
    /// to button1Action when the positive button is clicked.
    /// </summary>
    public static AlertDialog ShowPrompt(Context context, int layoutResId, int inputTextViewResId,
        string title, string message, string initialText,
        string button1Title, string button2Title, bool disablePositiveButtonWhenInputEmpty,
        Action<AlertDialog, string> button1Action, Action<AlertDialog> button2Action, InputTypes inputType = InputTypes.ClassText)
    {
        var dialogContent = new AlertDialogContent(title, message);
        AlertDialog dialog = null;
        var builder = new AlertDialog.Builder(context);

        // The custom layout is inflated without a parent and set as the dialog's view, so it
        // appears together with the message and title.
        var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        var v = inflater.Inflate(layoutResId, null);

        builder.SetView(v);
        builder.SetMessage(dialogContent.Message);
        builder.SetCancelable(CancelableDefault);

        if (dialogContent.Caption.HasVisibleCharacters())
            builder.SetTitle(dialogContent.Caption);
        // The text view is looked up again at click time, so the callback gets the text as edited,
        // not as it was when the dialog opened.
        builder.SetPositiveButton(button1Title, (sender, args) =>
        {
            button1Action?.Invoke(dialog, v.FindViewById<AutoCompleteTextView>(inputTextViewResId).Text);
        });

        if (button2Title.HasVisibleCharacters())
            builder.SetNeutralButton(button2Title, (sender, args) =>
            {
                button2Action?.Invoke(dialog);
            });

        // Shown before the text view is set up, because GetButton returns the dialog's buttons
        // only after the dialog has been shown.
        dialog = builder.Show();

        var txt = v.FindViewById<AutoCompleteTextView>(inputTextViewResId);
        txt.Text = initialText;

        // The email input type forces validation even when disablePositiveButtonWhenInputEmpty is
        // false.
        bool isEmail = inputType == InputTypes.TextVariationEmailAddress;

        if (txt != null)
        {
            txt.InputType = inputType;
            // The button's enabled state is set once for the initial text and then updated on
            // every text change, so it always follows the current input.
            if (disablePositiveButtonWhenInputEmpty || isEmail)
            {
                // GetButton takes the positive-button constant as an int.
                var button = dialog.GetButton((int)DialogButtonType.Positive);
                if (button != null)
                {
                    button.Enabled = inputIsValid(txt.Text);
                    txt.TextChanged += (s, e) =>
                    {
                        button.Enabled = inputIsValid(e.Text.ToString());
                    };
                }
            }
            else
            {
                // With the check off, the button stays enabled whatever the text holds, so an
                // empty prompt can be confirmed.
                var button = dialog.GetButton((int)DialogButtonType.Positive);
                if (button != null)
                {
                    button.Enabled = true;
                    txt.TextChanged += (s, e) =>
                    {
                        button.Enabled = true;
                    };
                }
            }
        }

        // Local function used by both the initial check and the TextChanged handler. Without email
        // it needs visible characters, so only spaces disable the button; with email the text must
        // pass IsEmail.
        bool inputIsValid(string txt) =>
            !isEmail && txt.HasVisibleCharacters()
            || isEmail && txt.IsEmail();

        return dialog;
    }

    //
    // Snackbars, messages and TOASTs
    //

    public static class Snackbar
    {
        /// <summary>
        /// Long-duration snackbar attached to hostView; Snackbar.Make finds a suitable parent above
        /// that view to show in.
        /// </summary>
        public static void Show(View hostView, string message)
            => Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong).Show();

        public static void Show(View hostView, string message, string actionText, Action action)
        {
            var barInst = Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong);
            barInst.SetAction(actionText, (view) =>
            {
                action?.Invoke();
            });
            barInst.Show();
        }

        /// <summary>
        /// A zero delay shows at once; any other value posts the snackbar to the main looper after
        /// delayMS milliseconds, so it can be called from any thread.
        /// </summary>
        public static void Show(View hostView, string message, int delayMS)
        {
            if (delayMS == 0)
            {
                Show(hostView, message);
                return;
            }


            // A Handler on the main looper makes the delayed snackbar run on the UI thread,
            // whichever thread called this method.
            var delayTimer = new Handler(Looper.MainLooper);
            Action delayAction = () =>
            {
                Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong).Show();
            };
            delayTimer.PostDelayed(delayAction, delayMS);
        }

        /// <summary>
        /// Like Show, but the snackbar's own view gets the fixed RGB background colour before it is
        /// shown.
        /// </summary>
        public static void ShowRed(View hostView, string message)
        {
            Color color = Color.Rgb(203, 27, 31);
            var barInst = Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong);
            barInst.View.SetBackgroundColor(color);
            barInst.Show();
        }

        public static void ShowRed(View hostView, string message, string actionText, Action action)
        {
            Color color = Color.Rgb(203, 27, 31);
            var barInst = Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong);
            barInst.SetAction(actionText, (view) =>
            {
                action?.Invoke();
            });
            barInst.View.SetBackgroundColor(color);
            barInst.Show();
        }

        /// <summary>
        /// The colour is computed before the zero-delay check, but only the delayed path captures
        /// it; the immediate path uses the colour set inside ShowRed.
        /// </summary>
        public static void ShowRed(View hostView, string message, int delayMS)
        {
            Color color = Color.Rgb(203, 27, 31);

            if (delayMS == 0)
            {
                ShowRed(hostView, message);
                return;
            }


            var delayTimer = new Handler(Looper.MainLooper);
            Action delayAction = () =>
            {
                var barInst = Google.Android.Material.Snackbar.Snackbar.Make(hostView, message, BaseTransientBottomBar.LengthLong);
                barInst.View.SetBackgroundColor(color);
                barInst.Show();
            };
            delayTimer.PostDelayed(delayAction, delayMS);
        }
    }

    /// <summary>
    /// Short toasts; the one-argument form uses the application context from SSLib.AppResources, so
    /// no activity context is needed.
    /// </summary>
    public static class Toast
    {
        public static void Show(string message)
        {
            Android.Widget.Toast.MakeText(SSLib.AppResources.GetApplicationContext(), message, ToastLength.Short).Show();
        }

        public static void Show(Context context, string message)
        {
            Android.Widget.Toast.MakeText(context, message, ToastLength.Short).Show();
        }
    }

    //
    // Hud & hud messages
    //

    public static void ShowSuccess(Context context) => ShowSuccess(context, null);

    /// <summary>
    /// Passes the shared MessageShowDefaultDuration; Error and Warning follow the same pattern, and
    /// all three end in SSHud.ShowMessage with their own MessageType.
    /// </summary>
    public static void ShowSuccess(Context context, string message) => ShowSuccess(context, message, MessageShowDefaultDuration);

    public static void ShowSuccess(Context context, long duration) => ShowSuccess(context, null, duration);

    /// <summary>
    /// A null message, as passed by the context-only overloads, reaches SSHud.ShowMessage
    /// unchanged.
    /// </summary>
    public static void ShowSuccess(Context context, string message, long duration) => SSHud.ShowMessage(context, MessageType.Success, message, duration);

    public static void ShowError(Context context) => ShowError(context, null);

    public static void ShowError(Context context, string message) => ShowError(context, message, MessageShowDefaultDuration);

    public static void ShowError(Context context, long duration) => ShowError(context, null, duration);

    public static void ShowError(Context context, string message, long duration) => SSHud.ShowMessage(context, MessageType.Error, message, duration);

    public static void ShowWarning(Context context) => ShowWarning(context, null);

    public static void ShowWarning(Context context, string message) => ShowWarning(context, message, MessageShowDefaultDuration);

    public static void ShowWarning(Context context, long duration) => ShowWarning(context, null, duration);

    public static void ShowWarning(Context context, string message, long duration) => SSHud.ShowMessage(context, MessageType.Warning, message, duration);

    public static void DismissMessage(Context context)
    {
    }

    /// <summary>
    /// Spinner control with a short delayed dismissal, so a hide quickly followed by a show does
    /// not close and reopen the hud.
    /// </summary>
    public static class Hud
    {
        /// <summary>
        /// Reads and writes SSHud's static setting directly, so changes apply to every later
        /// spinner.
        /// </summary>
        public static long SSHudSpinnerRotationDuration
        {
            get { return SSHud.SpinnerRotationDuration; }
            set { SSHud.SpinnerRotationDuration = value; }

        }

        /// <summary>
        /// Set by Dismiss before waiting and cleared by every show or update, which tells a waiting
        /// Dismiss whether it was overtaken.
        /// </summary>
        static bool HudPendingDismissal { get; set; }
        /// <summary>
        /// Delay used by Dismiss; any value below 10 skips the wait and dismisses at once.
        /// </summary>
        public static int HudDismissDelay { get; set; } = 50;

        /// <summary>
        /// async void, so callers cannot await it and the actual dismissal happens later on the
        /// continuation.
        /// </summary>
        public static async void Dismiss(Context context)
        {
            // With the default 50, the flag is set and the method waits 50; with 5, it falls
            // through and dismisses immediately.
            if (HudDismissDelay >= 10)
            {
                HudPendingDismissal = true;
                await System.Threading.Tasks.Task.Delay(HudDismissDelay);
                // A ShowSpinner or UpdateSpinner during the wait clears the flag, so this return
                // keeps the new spinner visible. Two overlapping Dismiss calls both see the flag
                // and both dismiss.
                if (!HudPendingDismissal)
                    return;
            }
            DialogUtils.Hud.DismissHard(context);
        }

        public static void DismissHard(Context context)
        {
            // Closes whatever hud SSHud currently holds at once, ignoring the pending flag;
            // nothing happens when no hud is current.
            SSHud.Current?.Dismiss();
        }

        /// <summary>
        /// Clearing the flag cancels any Dismiss still waiting, so the new spinner is not closed by
        /// an earlier request.
        /// </summary>
        public static void ShowSpinner(Context context)
        {
            HudPendingDismissal = false;
            SSHud.ShowSpinner(context);
        }

        public static void ShowSpinner(Context context, string message)
        {
            HudPendingDismissal = false;
            SSHud.ShowSpinner(context, message);
        }

        /// <summary>
        /// Maps the view model's state: Success and Failure show timed status messages, and any
        /// other state shows or updates a spinner with the message.
        /// </summary>
        public static void ShowSpinner(Context context, HudMessageViewModel viewModel)
        {
            if (viewModel.ProgressionState == HudMessageViewModel.ProgressionStates.Success)
                ShowSuccess(context, viewModel.Message);
            else if (viewModel.ProgressionState == HudMessageViewModel.ProgressionStates.Failure)
                ShowError(context, viewModel.Message);
            else
            {
                if (viewModel.IsUpdate)
                {
                    UpdateSpinner(context, viewModel.Message);
                    // Resetting IsUpdate means the next call with this view model shows a spinner
                    // unless the flag is set again.
                    viewModel.IsUpdate = false;
                }
                else
                {
                    ShowSpinner(context, viewModel.Message);
                }
            }
        }

        /// <summary>
        /// Also clears the pending flag, so updating text cancels a waiting Dismiss just as showing
        /// does.
        /// </summary>
        public static void UpdateSpinner(Context context, string message)
        {
            HudPendingDismissal = false;

            // With no current hud there is nothing to update, so a new spinner is shown with the
            // message instead.
            if (SSHud.Current != null)
            {
                SSHud.Current.UpdateSpinnerText(message, true);
            }
            else
            {
                SSHud.ShowSpinner(context, message);
            }
        }
    }

    /// <summary>
    /// Holds the caption unchanged and the message with escaped line breaks converted; the dialog
    /// methods read both through this wrapper.
    /// </summary>
    class AlertDialogContent
    {
        public string Caption { get; private set; }
        public string Message { get; private set; }

        public AlertDialogContent(string message)
        {
            Message = parseMessage(message);
        }

        public AlertDialogContent(string caption, string message)
        {
            Message = parseMessage(message);
            Caption = caption;
        }

        /// <summary>
        /// Replaces the two-character sequence backslash plus n with Environment.NewLine, so text
        /// typed as Line1\nLine2 shows on two lines. A null message stays null through the
        /// null-conditional call.
        /// </summary>
        string parseMessage(string message)
        {
            return message?.Replace("\\n", System.Environment.NewLine);
        }

    }

}
