/*
 * Shows Material date, time and date-range pickers, and a numeric range bottom sheet, on top of a
 * fragment's activity. Each picker is shown through the activity's SupportFragmentManager, so the
 * fragment must be attached. The single-date and time pickers share one pattern: a per-call
 * cancelled flag is set by the negative button or a cancel, and read when the sheet is dismissed.
 * The numeric range sheets keep the current start and end in captured variables, so every change
 * reports both ends.
 */
using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using AlreTor.BLL.CurrentPlatform.Dialogs;
using AlreTor.BLL.CurrentPlatform.Sheets;
using static AlreTor.BLL.SSLib;
using Google.Android.Material.DatePicker;
using Google.Android.Material.TimePicker;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform;

/// <summary>
/// Extension methods for AndroidX.Fragment.
/// </summary>
public static class FragmentExtensions
{
	#region Pickers
	/// <summary>
	/// valueChanged gets the first item of the confirmed result. dismissed gets true after the
	/// negative button or a cancel, and false when the sheet closes after a confirm.
	/// </summary>
	public static MaterialDatePicker ShowDatePickerSheet(
		this Fragment fragment,
		string sheetTitle,
		DateTime initialValue,
		Action<DateTime>? valueChanged,
		Action<bool>? dismissed
	)
	{
		// Captured by the listeners below, so each shown sheet has its own flag.
		var cancelled = false;

		// The initial value is converted to Java epoch milliseconds as local time for the
		// selection.
		var dp = MaterialDatePicker.Builder
			.DatePicker()
			.SetTheme(AppResources.GetStyleResource("AlreTor.ThemeOverlay.MaterialDatePicker"))
			.SetTitleText(sheetTitle)
			.SetSelection(initialValue.ToJavaMillis(DateTimeKind.Local))
			.Build();

		dp.Show(fragment.Activity!.SupportFragmentManager, "DatePicker");
		dp.AddOnPositiveButtonClickListener(new MaterialDatePickerOnPositiveButtonClickListener(result =>
		{
			valueChanged?.Invoke(result.Item1);
		}));
		dp.AddOnNegativeButtonClickListener(new OnClickListener(() => { cancelled = true; }));
		dp.AddOnCancelListener(new DialogCancelListener(() => { cancelled = true; }));
		dp.AddOnDismissListener(new DialogDismissListener(() =>
		{
			dismissed?.Invoke(cancelled);
		}));

		return dp;
	}

	public static MaterialTimePicker ShowTimePickerSheet(
		this Fragment fragment,
		string sheetTitle,
		DateTime initialValue,
		Action<DateTime>? valueChanged,
		Action<bool>? dismissed
	)
	{
		// Keeps the initial value so its date part is reused, with only hour and minute taken from
		// the picker. For example, with an initial time of 09:30 and a pick of 14:05, Time is
		// called on the initial value with 14 and 5.
		var pickerTime = initialValue;
		var cancelled = false;

		// Always in 24-hour mode. Only hour and minute are preset, so seconds are not shown.
		var picker = new MaterialTimePicker.Builder()
			.SetTitleText(sheetTitle)
			.SetTimeFormat(TimeFormat.Clock24h) //you can support 12h mode too using "Clock12h" variable
			.SetHour(pickerTime.Hour)
			.SetMinute(pickerTime.Minute)
			.Build();

		picker.Show(fragment.Activity!.SupportFragmentManager, "DatePicker");
		picker.AddOnPositiveButtonClickListener(new OnClickListener(() =>
		{
			// The chosen time is reported on every confirm, as the date picker does, so a time
			// shown as a fallback (the initial value) can be confirmed too.
			valueChanged?.Invoke(pickerTime.Time(picker.Hour, picker.Minute));
		}));
		picker.AddOnNegativeButtonClickListener(new OnClickListener(() => { cancelled = true; }));
		picker.AddOnCancelListener(new DialogCancelListener(() => { cancelled = true; }));
		picker.AddOnDismissListener(new DialogDismissListener(() =>
		{
			dismissed?.Invoke(cancelled);
		}));

		return picker;
	}

	/// <summary>
	/// There is no cancelled flag here. Dismissal and cancel go to separate callbacks.
	/// </summary>
	public static MaterialDatePicker ShowDateRangePickerSheet(
		this Fragment fragment,
		string sheetTitle,
		DateTime initialStartValue,
		DateTime initialEndValue,
		Action<DateTime, DateTime>? valueChanged,
		Action? dismissed,
		Action? cancelled
	)
	{
		// Both ends are converted as local time and boxed as Java Long values, because the range
		// selection is a Pair of objects.
		var dp = MaterialDatePicker.Builder
			.DateRangePicker()
			.SetTheme(AppResources.GetStyleResource("AlreTor.ThemeOverlay.MaterialDateRangePicker"))
			.SetTitleText(sheetTitle)
			.SetSelection(
				new AndroidX.Core.Util.Pair(
					Java.Lang.Long.ValueOf(initialStartValue.ToJavaMillis(DateTimeKind.Local)),
					Java.Lang.Long.ValueOf(initialEndValue.ToJavaMillis(DateTimeKind.Local))
				))
			.Build();

		dp.Show(fragment.Activity!.SupportFragmentManager, "DateRangePicker");
		dp.AddOnPositiveButtonClickListener(new MaterialDateRangePickerOnPositiveButtonClickListener(result =>
		{
			if (result.Item3) // Explicit empty range
			{
				valueChanged?.Invoke(result.Item1, result.Item2);
			}
			else
			{
				// Without an explicit empty range, a result is passed on only when both ends are
				// set. If either end is DateTime.MinValue, for example when only a start day was
				// picked, valueChanged is not called.
				if ((result.Item1 != DateTime.MinValue) && (result.Item2 != DateTime.MinValue))
				{
					valueChanged?.Invoke(result.Item1, result.Item2);
				}
			}
		}));
		dp.AddOnDismissListener(new DialogDismissListener(() => { dismissed?.Invoke(); }));
		dp.AddOnCancelListener(new DialogCancelListener(() => { cancelled?.Invoke(); }));

		return dp;
	}


	/// <summary>
	/// This overload shows the sheet and reports value changes and dismissal through valueChanged
	/// and dismissed.
	/// </summary>
	public static void ShowNumericRangePickerSheet(
		this Fragment fragment,
		int[] startValues,
		int[] endValues,
		int preSelectedStartValue,
		int preSelectedEndValue,
		string startValueTitle,
		string endValueTitle,
		Action<int, int>? valueChanged,
		Action? dismissed,
		string closeButtonText,
		bool includeNotChosenItem
	)
	{
		var v = new NumericRangePickerView(fragment.Activity!,
			startValueTitle,
			endValueTitle,
			startValues,
			endValues,
			preSelectedStartValue,
			preSelectedEndValue,
			closeButtonText,
			includeNotChosenItem);

		// Writing to the captured parameters keeps the latest pair. With 2 and 8 preselected,
		// picking start 4 reports (4, 8), and then picking end 6 reports (4, 6).
		v.StartValueChanged = y =>
		{
			preSelectedStartValue = y;
			valueChanged?.Invoke(preSelectedStartValue, preSelectedEndValue);
		};

		v.EndValueChanged = y =>
		{
			preSelectedEndValue = y;
			valueChanged?.Invoke(preSelectedStartValue, preSelectedEndValue);
		};

		// ShowView sets the view's close request to close the sheet, so dismissal is reported
		// through the sheet's dismiss callback.
		BottomSheet.ShowView(fragment.Activity, v, () => dismissed?.Invoke());
	}


	public static void ShowNumericRangePickerSheet(
		this Fragment fragment,
		NumericRangePickerView.RequestConfiguration configuration,
		Action<int, int>? valueChanged,
		Action? dismissed
	)
	{
		// These locals hold the current pair, so each change can report both ends without writing
		// back to configuration.
		var startValue = configuration.PreSelectedStartValue;
		var endValue = configuration.PreSelectedEndValue;

		var v = new NumericRangePickerView(fragment.Activity!,
			configuration.StartValueTitle,
			configuration.EndValueTitle,
			configuration.StartValues,
			configuration.EndValues,
			startValue,
			endValue,
			configuration.CloseButtonText,
			configuration.IncludeNotChosenItem);

		v.StartValueChanged = y =>
		{
			startValue = y;
			valueChanged?.Invoke(startValue, endValue);
		};

		v.EndValueChanged = y =>
		{
			endValue = y;
			valueChanged?.Invoke(startValue, endValue);
		};

		// Closing the sheet reports dismissal; picked values were already reported as they
		// changed.
		BottomSheet.ShowView(fragment.Activity!, v, () => dismissed?.Invoke());
	}



	/// <summary>
	/// Builds the same view as the configured overload, but neither shows it nor sets
	/// StartValueChanged or EndValueChanged. The caller must wire the callbacks and present the
	/// view.
	/// </summary>
	public static NumericRangePickerView CreateNumericRangePickerView(
		this Fragment fragment,
		NumericRangePickerView.RequestConfiguration configuration
	)
	{
		var v = new NumericRangePickerView(fragment.Activity!,
			configuration.StartValueTitle,
			configuration.EndValueTitle,
			configuration.StartValues,
			configuration.EndValues,
			configuration.PreSelectedStartValue,
			configuration.PreSelectedEndValue,
			configuration.CloseButtonText,
			configuration.IncludeNotChosenItem);

		return v;
	}
	#endregion
}
