using System;
using Android.Content;
using Android.Views;
using Google.Android.Material.DatePicker;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>A click listener that runs an action.</summary>
    public class OnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        readonly Action clicked;

        public OnClickListener(Action clicked)
        {
            this.clicked = clicked;
        }

        public void OnClick(View v) => clicked?.Invoke();
    }

    /// <summary>A dialog cancel listener that runs an action.</summary>
    public class DialogCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
    {
        readonly Action cancelled;

        public DialogCancelListener(Action cancelled)
        {
            this.cancelled = cancelled;
        }

        public void OnCancel(IDialogInterface dialog) => cancelled?.Invoke();
    }

    /// <summary>An activity result callback that hands the result on to an action.</summary>
    public class SSActivityResultCallback : Java.Lang.Object, AndroidX.Activity.Result.IActivityResultCallback
    {
        readonly Action<AndroidX.Activity.Result.ActivityResult> received;

        public SSActivityResultCallback(Action<AndroidX.Activity.Result.ActivityResult> received)
        {
            this.received = received;
        }

        public void OnActivityResult(Java.Lang.Object result) => received?.Invoke(result as AndroidX.Activity.Result.ActivityResult);
    }

    /// <summary>
    /// Hands a date picker's selection (UTC milliseconds of the chosen day's midnight) on as that
    /// calendar date.
    /// </summary>
    public class MaterialDatePickerOnPositiveButtonClickListener : Java.Lang.Object, IMaterialPickerOnPositiveButtonClickListener
    {
        readonly Action<Tuple<DateTime>> chosen;

        public MaterialDatePickerOnPositiveButtonClickListener(Action<Tuple<DateTime>> chosen)
        {
            this.chosen = chosen;
        }

        public void OnPositiveButtonClick(Java.Lang.Object selection)
        {
            if (selection is Java.Lang.Long millis)
                chosen?.Invoke(Tuple.Create(ToDate(millis)));
        }

        internal static DateTime ToDate(Java.Lang.Long millis)
            => millis == null ? DateTime.MinValue : DateTimeOffset.FromUnixTimeMilliseconds(millis.LongValue()).UtcDateTime.Date;
    }

    /// <summary>
    /// Hands a date range picker's selection on as its start and end dates (MinValue for an open
    /// end), and whether the range is explicitly empty (neither end chosen).
    /// </summary>
    public class MaterialDateRangePickerOnPositiveButtonClickListener : Java.Lang.Object, IMaterialPickerOnPositiveButtonClickListener
    {
        readonly Action<Tuple<DateTime, DateTime, bool>> chosen;

        public MaterialDateRangePickerOnPositiveButtonClickListener(Action<Tuple<DateTime, DateTime, bool>> chosen)
        {
            this.chosen = chosen;
        }

        public void OnPositiveButtonClick(Java.Lang.Object selection)
        {
            var range = selection as AndroidX.Core.Util.Pair;
            var start = range?.First as Java.Lang.Long;
            var end = range?.Second as Java.Lang.Long;
            chosen?.Invoke(Tuple.Create(
                MaterialDatePickerOnPositiveButtonClickListener.ToDate(start),
                MaterialDatePickerOnPositiveButtonClickListener.ToDate(end),
                start == null && end == null));
        }
    }
}

namespace AlreTor.BLL.CurrentPlatform.Dialogs
{
    /// <summary>A dialog dismiss listener that runs an action.</summary>
    public class DialogDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
    {
        readonly Action dismissed;

        public DialogDismissListener(Action dismissed)
        {
            this.dismissed = dismissed;
        }

        public void OnDismiss(IDialogInterface dialog) => dismissed?.Invoke();
    }
}
