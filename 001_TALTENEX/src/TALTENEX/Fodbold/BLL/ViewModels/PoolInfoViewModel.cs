// The pool info tab: a general segment (the union that runs the row, the pool's notice) and a statistics segment (the pool's goal scorers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class PoolInfoViewModel : ViewModelBase
{
    /// <summary>
    /// Stored as each segment item's Data and read back by HandleSegment.
    /// </summary>
    public enum SegmentFlag { General, Statistics }

    /// <summary>
    /// Cached rows for each segment; null means not loaded yet, so HandleSegment fetches rather
    /// than reusing.
    /// </summary>
    List<ListItemModel> _generalItems;
    List<ListItemModel> _statisticsItems;

    public PoolInfoDTO PoolInfo { get; }

    public RowPoolTeamModel RowPoolTeam { get; set; }

    public SegmentedControlConfiguration SegmentedControlConfiguration { get; private set; }

    UnionModel _union;
    public UnionModel Union
    {
        get => _union;
        set => this.RaiseAndSetIfChanged(ref _union, value);
    }

    List<PoolTopScorer> _topScorers;
    public List<PoolTopScorer> TopScorers
    {
        get => _topScorers;
        set => this.RaiseAndSetIfChanged(ref _topScorers, value);
    }

    /// <summary>
    /// The picker's rows: the pool's top scorers or every goal scorer. Entry 0 is shown first.
    /// </summary>
    public (bool All, string Title)[] TopScorerFilterItems = new[]
    {
        (false, "Topscorere"),
        (true, "Alle målscorere")
    };

    (bool All, string Title) _selectedTopScorerFilter;
    /// <summary>
    /// Changed through the picker; GetTopScorersImpl sends its All flag and shows its title in the
    /// sorting row.
    /// </summary>
    public (bool All, string Title) SelectedTopScorerFilter
    {
        get => _selectedTopScorerFilter;
        set => this.RaiseAndSetIfChanged(ref _selectedTopScorerFilter, value);
    }

    public ReactiveCommand<Unit, UnionModel> GetGeneralInfo { get; private set; }

    public ReactiveCommand<Unit, List<PoolTopScorer>> GetTopScorers { get; private set; }

    public PoolInfoViewModel(PoolInfoDTO poolInfo)
    {
        PoolInfo = poolInfo;
        ViewTitle = "Puljeinfo";
        // Set on the field, so no change is raised during construction; TopScorerFilterItems is
        // already filled by its initializer.
        _selectedTopScorerFilter = TopScorerFilterItems[0];

        // Each command wraps a loader that returns its result and also replaces
        // SectionedListItems.
        GetGeneralInfo = ReactiveCommand.CreateFromTask(_ => GetGeneralInfoImpl());
        GetTopScorers = ReactiveCommand.CreateFromTask(_ => GetTopScorersImpl());

        // Registers this instance under RuntimeID; the general info tile gets the same id through
        // UnderlyingViewModelProviderId.
        ViewModelProvider.Instance.Set(RuntimeID, this);

        ConfigureSegmentedControl();

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        AddAnalyticsTrackingParameter("PoolId", poolInfo?.Id);
    }

    public void PickPlayerStatSearchFilter()
    {
        var items = TopScorerFilterItems.Select(x => new PickerSheetListItemModel
        {
            Title = x.Title,
            Payload = x,
            ItemSelected = o =>
            {
                // The payload is the filter tuple itself, cast back before it is stored; the
                // statistics are then fetched again with the new filter.
                SelectedTopScorerFilter = ((bool, string))((PickerSheetListItemModel)o).Payload;
                GetTopScorers.Execute().Subscribe();
            }
        }).ToArray();

        // Preselects the row whose All flag matches the current filter.
        RequestPickerSheet(TXT.Get("pick", "type"), items, Array.FindIndex(TopScorerFilterItems, x => x.All == SelectedTopScorerFilter.All));
    }

    public void OpenInfoBoxLink()
    {
        RequestBrowser("https://clubservice.example/app/livescore/report-match/");
    }

    void ConfigureSegmentedControl()
    {
        // Each segment item carries its SegmentFlag in Data, and showing the item calls
        // HandleSegment.
        var itemModels = new[] { (SegmentFlag.General, TXT.Get("general")), (SegmentFlag.Statistics, TXT.Get("statistics")) }
            .Select(x =>
            {
                var model = new SSMenuControlItemModel()
                    .SetTitle(x.Item2)
                    .SetItemDidShow((itemModel, b) => HandleSegment((SegmentFlag)itemModel.Data));
                model.Data = x.Item1;
                return model;
            }).ToArray();

        SegmentedControlConfiguration = new SegmentedControlConfiguration(SegmentedControlStyle.Black, itemModels);
    }

    void HandleSegment(SegmentFlag segment)
    {
        switch (segment)
        {
            case SegmentFlag.General:
                // The first show loads; later shows reuse the cached rows without a server call.
                if (_generalItems == null)
                    GetGeneralInfo.Execute().Subscribe();
                else
                    SectionedListItems = new List<List<ListItemModel>> { _generalItems };
                break;
            case SegmentFlag.Statistics:
                // Statistics are fetched again only from the picker, so revisiting the segment
                // keeps the last filter's rows.
                if (_statisticsItems == null)
                    GetTopScorers.Execute().Subscribe();
                else
                    SectionedListItems = new List<List<ListItemModel>> { _statisticsItems };
                break;
        }
    }

    async Task<UnionModel> GetGeneralInfoImpl()
    {
        try
        {
            IsBusy = true;
            // The pool names its union by id, or else by name.
            if (int.TryParse(PoolInfo.Union, out var unionId))
                Union = await ServiceAPI.Union.GetUnion(unionId);
            else
                Union = (await ServiceAPI.Union.GetListUnionContact())?.FirstOrDefault(x => x.Name == PoolInfo.Union);
            IsBusy = false;

            // The rows are built only after the fetch returns; an exception during the first load
            // leaves this null, so the next show tries again.
            _generalItems = new List<ListItemModel>();

            if (Union != null)
            {
                // The union tile gets the pool and the union together as a tuple payload.
                _generalItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.PoolGeneralInfo.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.PoolGeneralInfo)
                    {
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID
                    },
                    Payload = Tuple.Create(PoolInfo, Union)
                });
            }

            // The notice is shown only when it has visible characters.
            if (PoolInfo.Comment.HasVisibleCharacters())
            {
                _generalItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = PoolInfo.Comment,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }

            // When there is neither a union nor a notice, a single no-data row is shown instead.
            if (_generalItems.Count == 0)
                _generalItems.Add(ListItemModelFactory.NoDataDescription.Item(string.Format(TXT.Get("no_@_available"), TXT.Get("general").ToLower())));

            SectionedListItems = new List<List<ListItemModel>> { _generalItems };
        }
        catch (Exception)
        {
            // An exception only clears IsBusy, and the rows shown before stay in place.
            IsBusy = false;
        }

        // Null when no union matched the pool's id or name.
        return Union;
    }

    async Task<List<PoolTopScorer>> GetTopScorersImpl()
    {
        try
        {
            IsBusy = true;
            // Sends the selected filter's All flag along with the pool id.
            var result = await ServiceAPI.Pool.GetPoolTopScorer(PoolInfo.Id.ToInt(), SelectedTopScorerFilter.All);
            IsBusy = false;

            // An unparsed result gives null, which leads to the no-data row below.
            TopScorers = result.Parsed ? result.ListOrDefault : null;

            // The first two rows are always present: the fixed footer text and a sorting row
            // titled with the current filter.
            _statisticsItems = new List<ListItemModel>
            {
                new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get("poolinfo_playerstatistics_static_footer"),
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                },
                new ListItemModel
                {
                    CellIdentifier = TileIdentifier.SortingListItem.ToString(),
                    TileConfiguration = new ListItemSortingTileConfiguration
                    {
                        InitialText = SelectedTopScorerFilter.Title,
                        ShowVisualClickEffect = false
                    },
                    Title = SelectedTopScorerFilter.Title,
                    ShowChevron = true
                }
            };

            // Switch-mode entries are left out of the scorer rows.
            var scorers = TopScorers?.Where(x => !x.IsSwitchModeItem).ToList();
            if (scorers.NotNullAndAny())
            {
                // One row per scorer: player name, team name below it, and the goal count
                // right-aligned.
                scorers.ForEach(x => _statisticsItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        TitleFontWeight = MontserratFontWeight.Regular,
                        ShowVisualClickEffect = false
                    },
                    Title = x.PlayerName,
                    TextDetails = new[] { new TextRow(x.TeamName) },
                    RightAccessories = new[] { ListItemAccessoryConfiguration.LabelAccessory(x.CountGoals.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right) },
                    Payload = x
                }));
            }
            else
            {
                // With no scorers, the two fixed rows are followed by a no-data row.
                _statisticsItems.Add(ListItemModelFactory.NoDataDescription.Item(string.Format(TXT.Get("no_@_available"), TXT.Get("statistics").ToLower())));
            }

            SectionedListItems = new List<List<ListItemModel>> { _statisticsItems };
        }
        catch (Exception)
        {
            // As with general info, an exception only clears IsBusy; a failed first load leaves
            // _statisticsItems null, so the next show tries again.
            IsBusy = false;
        }

        return TopScorers;
    }
}
