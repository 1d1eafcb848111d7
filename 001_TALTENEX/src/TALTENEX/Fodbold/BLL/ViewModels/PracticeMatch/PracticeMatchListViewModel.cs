/*
 * Shows practice-match wishes as a list split into sections by the month and year of MatchDate,
 * keeping either the approved or the not-approved wishes. The list type given to the constructor
 * picks that filter and also the analytics subpath. The list is rebuilt when the view resumes and
 * whenever UnsortedWishes is set while the view is visible. When nothing passes the filter, a
 * no-data section is shown instead. Pull-to-refresh loads nothing here: it only calls
 * OnListRefreshTriggered, so the owner must reload the data and assign UnsortedWishes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.ListRefresh;
using static TALTENEX.Fodbold.BLL.ListRefresh.ListRefreshState;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;

public class PracticeMatchListViewModel : ViewModelBase
{
    private readonly PracticeMatchListType _listType;
    /// <summary>
    /// Holds both approved and pending wishes; BuildList filters them on each rebuild.
    /// </summary>
    private List<PracticeMatchWish> _unsortedWishes;

    public List<PracticeMatchWish> UnsortedWishes
    {
        get => _unsortedWishes;
        set
        {
            this.RaiseAndSetIfChanged(ref _unsortedWishes, value);

            // A hidden view skips the rebuild and picks up the new value in OnAssociatedViewResume
            // instead.
            if (IsViewVisible)
            {
                BuildList();
            }
        }
    }

    /// <summary>
    /// Raised on pull-to-refresh; whoever handles it is expected to fetch new wishes and set
    /// UnsortedWishes.
    /// </summary>
    public Action OnListRefreshTriggered { get; set; }

    public PracticeMatchListViewModel(PracticeMatchListType listType)
    {
        AnalyticsTrackingSegment = TrackingAppSegment.TK;
        // Every list type other than Approved is tracked as "Pending".
        AnalyticsTrackingSubPath = listType == PracticeMatchListType.Approved ? "Approved" : "Pending";

        _listType = listType;
        ConfigureListRefreshUpdateInPlace();
    }

    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);

        BuildList();
    }

    public override void OnAssociatedListItemSelected(ListItemModel listItem)
    {
        base.OnAssociatedListItemSelected(listItem);

        // A tap opens a dialog only when the wish has visible info text; a null title falls back
        // to TXT.Info.
        if (listItem.Payload is PracticeMatchWish pmw && pmw.InfoText.HasVisibleCharacters())
        {
            ShowAlertFootballDialog(pmw.InfoText, pmw.InfoTitle ?? TXT.Info);
        }
    }

    public override void OnAssociatedListRefresh((DateTime, DateTime) dateTimes,
        ListRefreshState.RefreshDirection direction, Action endRefresh)
    {
        OnListRefreshTriggered?.Invoke();
        // endRefresh runs as soon as the callback returns, so an asynchronous reload started in
        // the handler is not waited for.
        endRefresh?.Invoke();
    }

    private void BuildList()
    {
        if (_unsortedWishes.NotNullAndAny())
        {
            // Example: with 3 approved and 2 pending wishes, an Approved list keeps the 3 and any
            // other list type keeps the 2.
            List<PracticeMatchWish> wishes = _listType == PracticeMatchListType.Approved
                ? _unsortedWishes.Where(x => x.IsApproved)?.ToList()
                : _unsortedWishes.Where(x => !x.IsApproved)?.ToList();

            if (wishes.NotNullAndAny())
            {
                // Wishes are grouped on their MatchDate property with month-year section titles,
                // and the tap highlight is switched off.
                SectionedListItems = ListItemModelFactory.Wrap(wishes, "MatchDate", TileIdentifier.PracticeMatchListItem,
                    new ListItemTileConfiguration(TileIdentifier.PracticeMatchListItem) { ShowVisualClickEffect = false },
                    new ListItemModelFactory.WrappingDataSource<DateTime>(
                        ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                return;
            }
        }

        void ShowNoData()
        {
            SectionedListItems =
                ListItemModelFactory.NoDataDescription.SectionedList(
                    PracticeMatchViewModel.GetNoDataDescriptionForList(_listType));
        }

        // Reached when UnsortedWishes is null or empty, or when the filter leaves no wishes.
        ShowNoData();
    }
}
