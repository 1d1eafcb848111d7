/*
 * View model for a message-center filter dialog that holds the chosen notification settings and a
 * start/end date range. The type picker loads the settings list from MessageAPI on first use,
 * caches it sorted, and shows it in a multi-select sheet pre-checked from the current selection.
 * The date picker keeps the sheet's latest range and applies it only when the sheet is dismissed.
 * CloseDialog and UpdateDateText work as one-shot signals: each is set to true and then straight
 * back to null, so observers react to the true value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Sheets;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO;

public class MessageCenterFilterContentViewModel : ViewModelBase
{
    private List<NotificationSetting> _notificationSettings;
    private List<NotificationSetting> _selectedNotificationSettings;
    private DateTime _startDate;
    private DateTime _endDate;

    [ReactiveAttribute]
    public bool? CloseDialog { get; private set; } = null;

    [ReactiveAttribute]
    public bool? UpdateDateText { get; private set; } = null;

    public List<NotificationSetting> NotificationSettings { get => _notificationSettings; set => this.RaiseAndSetIfChanged(ref _notificationSettings, value); }

    public List<NotificationSetting> SelectedNotificationSettings { get => _selectedNotificationSettings; set => this.RaiseAndSetIfChanged(ref _selectedNotificationSettings, value); }

    public DateTime StartDate { get => _startDate; set => this.RaiseAndSetIfChanged(ref _startDate, value); }

    public DateTime EndDate { get => _endDate; set => this.RaiseAndSetIfChanged(ref _endDate, value); }

    /// <summary>
    /// Built from StartDate and EndDate on each read and never raised itself, so views refresh it
    /// when the UpdateDateText signal fires.
    /// </summary>
    public string DateText => $"{StartDate.FormatDayMonthVerboseShort(true, true)} - {EndDate.FormatDayMonthVerboseShort(true, true)}";

    /// <summary>
    /// Each read of this property builds a new command instance around GetNotificationSettingsImpl.
    /// </summary>
    public ReactiveCommand<Unit, List<NotificationSetting>> GetNotificationSettings => ReactiveCommand.CreateFromTask(_ => GetNotificationSettingsImpl());

    public MessageCenterFilterContentViewModel(List<NotificationSetting> notificationSettings, DateTime startDate, DateTime endDate) : base()
    {
        SelectedNotificationSettings = notificationSettings;
        StartDate = startDate;
        EndDate = endDate;
    }

    /// <summary>
    /// Holds the latest range reported by the date sheet until it is dismissed; null means the
    /// sheet reported no change.
    /// </summary>
    private (DateTime Start, DateTime End)? _pendingDateRange = null;

    private async Task<List<NotificationSetting>> GetNotificationSettingsImpl()
    {
        try
        {
            IsBusy = true;
            var notificationSettings = await MessageAPI.GetNotificationSettingList();
            // IsBusy is cleared before the null check, so it is also false when the API returns
            // null.
            IsBusy = false;
            if (notificationSettings != null)
            {
                // Sorted by category priority first, then by priority within a category, and
                // cached so PickType loads it only once.
                NotificationSettings = notificationSettings.OrderBy(x => x.CategoryPriority).ThenBy(x => x.Priority).ToList();
                return NotificationSettings;
            }
        }
        catch (Exception)
        {
            IsBusy = false;
        }
        // Reached when the API returns null or throws, so callers get null and
        // NotificationSettings keeps its earlier value.
        return null;
    }

    public void Close()
    {
        CloseDialog = true;
        // Resetting to null right away lets the next Close produce a new true change.
        CloseDialog = null;
    }

    public async void PickType()
    {
        if (NotificationSettings == null)
        {
            // If loading fails, NotificationSettings stays null and the sheet below opens with no
            // items.
            _ = await GetNotificationSettings.Execute();
        }

        if (SelectedNotificationSettings == null)
        {
            SelectedNotificationSettings = new List<NotificationSetting>();
        }

        var items = new List<PickerSheetListItemModel>();
        var source = NotificationSettings;
        source?.ForEach(x => items.Add(new PickerSheetListItemModel
        {
            Title = x.CategoryName + " - " + x.Name,
            Payload = x
        }));

        var selectedIndexs = new List<int>();
        if (source != null)
        {
            // Matches by Id, not by reference; a selected setting missing from the loaded list
            // adds -1, for example selections with Ids 5 and 9 against a list holding only Id 9
            // give [-1, 0].
            SelectedNotificationSettings.ForEach(x => selectedIndexs.Add(Array.FindIndex(source.ToArray(), setting => setting.Id == x.Id)));
        }

        RequestMultipleSelectionPickerSheet(
            new SheetCaptionInfo(TXT.Pick, TXT.Apply),
            items.ToArray(),
            selectedIndexs.ToArray(),
            (selectedItems) =>
            {
            },
            (selectedItems) =>
            {
                // The apply callback replaces the whole selection with the checked payloads; the
                // callback before it does nothing.
                SelectedNotificationSettings = new List<NotificationSetting>();
                selectedItems?.ForEach(x =>
                {
                    NotificationSetting notificationSetting = (NotificationSetting)x.Payload;
                    SelectedNotificationSettings.Add(notificationSetting);
                });
            });
    }

    public void PickDate(DateTime? initialStartValue, DateTime? initialEndValue)
    {
        RequestDateRangePickerSheet(initialStartValue, initialEndValue);

        OnDateRangePickerSheetValueChanged = (dates) => _pendingDateRange = dates;

        OnDateRangePickerSheetDismissed = () =>
        {
            // Ticks are compared so that a range equal to the current one fires no update.
            if (_pendingDateRange.HasValue && (_pendingDateRange.Value.Start.Ticks != _startDate.Ticks || _pendingDateRange.Value.End.Ticks != _endDate.Ticks))
            {
                // Writes the backing fields directly, skipping the StartDate and EndDate change
                // notifications; the UpdateDateText signal below tells the view to refresh
                // instead.
                _startDate = _pendingDateRange.Value.Start;
                _endDate = _pendingDateRange.Value.End;
                UpdateDateText = true;
                UpdateDateText = null;
            }
            _pendingDateRange = null;
        };
    }

    public void Reset()
    {
        SelectedNotificationSettings = new List<NotificationSetting>();
        // Resets to a three-month window ending today; AddMonths moves to the month's last day
        // when the same day number doesn't exist.
        StartDate = DateTime.Today.AddMonths(-3);
        EndDate = DateTime.Today;
        UpdateDateText = true;
        UpdateDateText = null;
    }
}
