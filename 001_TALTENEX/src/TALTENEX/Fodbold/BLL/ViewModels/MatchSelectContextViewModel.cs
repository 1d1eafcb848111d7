/*
 * Loads the matches a signed-in person may pick for live score, results or team cards, and shows
 * them as a month-grouped list filtered by segment. GetMatches runs GetMatchesImpl on every view
 * resume, and also when the coop flag changes in the result or team-card contexts. GetMatchesImpl
 * fetches matches and team assignments from the service into fields, then calls
 * CreateSegmentMatchList, which reads those fields to pick the segment's matches and set
 * SectionedListItems. A failure in either step replaces the list with an error tile.
 * GetMatchWithPerson separately fetches one match by id and yields null on failure.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive;
using System.Reactive.Linq;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class MatchSelectContextViewModel : ViewModelBase
{
    #region Declarations
    /// <summary>
    /// Backing field for IncludeCoopTeams, also passed directly to the result and team-card service
    /// calls.
    /// </summary>
    bool _includeCoopTeams;
    /// <summary>
    /// These lists are set by GetMatchesImpl from the latest service response and read by
    /// CreateSegmentMatchList. They keep those values until the next load assigns them again.
    /// </summary>
    List<UnifiedMatch> _availableMatches;

    List<PersonTeamAssignmentDTO> _userTeamAssignments;
    List<PersonTeamAssignmentDTO> _hoTeamAssignments;
    List<UserTeamDTO> _userTeams;
    #endregion

    #region Properties

    public bool IncludeCoopTeams
    {
        get => _includeCoopTeams;
        set
        {
            // The change is measured before RaiseAndSetIfChanged, because the field already equals
            // value afterwards and the comparison would then always be false.
            bool hasChanged = value != _includeCoopTeams;

            this.RaiseAndSetIfChanged(ref _includeCoopTeams, value);

            if (hasChanged) HandleCoopTeamsSettingChanged();
        }
    }

    public MatchSelectViewModel.SearchContext SearchPageContext { get; set; }

    public MatchSelectViewModel.SearchSegment SearchPageSegment { get; set; }

    public string Message { get; set; }

    /// <summary>
    /// Read once by GetMatchesImpl in the team-card context, then reset to 0.
    /// </summary>
    public int TargetMatchId { get; set; }

    /// <summary>
    /// [Reactive] adds change notification, so the view learns when GetMatchesImpl selects the
    /// match for TargetMatchId.
    /// </summary>
    [Reactive]
    public UnifiedMatch TargetTeamCardMatch { get; set; }

    public ReactiveCommand<Unit, List<UnifiedMatch>> GetMatches { get; private set; }

    public ReactiveCommand<int, UnifiedMatch> GetMatchWithPerson { get; private set; }
    #endregion

    #region Constructors
    public MatchSelectContextViewModel(MatchSelectViewModel.SearchContext searchPageContext, MatchSelectViewModel.SearchSegment searchPageSegment, bool includeCoopTeams)
    {
        this.SearchPageContext = searchPageContext;
        this.SearchPageSegment = searchPageSegment;
        // Runs before the commands are created. A true flag triggers
        // HandleCoopTeamsSettingChanged, whose null-conditional call then does nothing, so no load
        // starts from the constructor.
        this.IncludeCoopTeams = includeCoopTeams;

        GetMatches = ReactiveCommand.CreateFromTask(_ => GetMatchesImpl());
        GetMatchWithPerson = ReactiveCommand.CreateFromTask<int, UnifiedMatch>(GetMatchWithPersonImpl);

        ViewModelProvider.Instance.Set(this.RuntimeID, this);

        this.AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
    }
    #endregion

    #region Instance Methods
    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);

        // Reloads on every resume, not only the first, and fires without awaiting the result.
        GetMatches.Execute().Subscribe();
    }

    void CreateSegmentMatchList()
    {
        try
        {
            List<UnifiedMatch> unsortedMatches = [];

            switch (this.SearchPageSegment)
            {
                case MatchSelectViewModel.SearchSegment.UserTeam:

                    // The user segment combines team ids from the user's teams with those from
                    // personal assignments, added through AddUnique.
                    List<int> userTeamIDs = _userTeams.Select(x => x.TeamId).ToList();

                    foreach (var item in _userTeamAssignments)
                    {
                        userTeamIDs.AddUnique(item.TeamId);
                    }

                    if (SearchPageContext == MatchSelectViewModel.SearchContext.MatchTeamCard)
                    {
                        // For team cards, a match counts only on a side whose card flag is set and
                        // whose team id is in the list. The home side is tested first, and else-if
                        // keeps a match from being added twice. For example, with ids [5, 9], home
                        // team 5 without a card and away team 9 with one, the match is added
                        // through the away test.
                        if (userTeamIDs.NotNullAndAny())
                        {
                            _availableMatches.ForEach(m =>
                            {
                                if (m.HomeTeamCard &&
                                    userTeamIDs.Exists(id => id == m.HomeTeamId.ToInt()))
                                {
                                    unsortedMatches.Add(m);
                                }
                                else if (m.AwayTeamCard &&
                                         userTeamIDs.Exists(id => id == m.AwayTeamId.ToInt()))
                                {
                                    unsortedMatches.Add(m);
                                }
                            });
                        }
                    }
                    else
                    {
                        if (userTeamIDs.NotNullAndAny())
                        {
                            // Other contexts ignore card flags and keep a match when either team
                            // id is in the list.
                            _availableMatches.ForEach(m =>
                            {
                                if (userTeamIDs.Exists(id => id == m.HomeTeamId.ToInt() ||
                                                      id == m.AwayTeamId.ToInt()))
                                {
                                    unsortedMatches.Add(m);
                                }
                            });
                        }
                    }
                    break;
                case MatchSelectViewModel.SearchSegment.HO:

                    // The HO segment uses only HO assignments and applies the card-flag test
                    // whatever the context.
                    List<int> hoTeamIDs = _hoTeamAssignments.Select(x => x.TeamId).ToList();

                    if (hoTeamIDs.NotNullAndAny())
                    {
                        _availableMatches.ForEach(m =>
                        {
                            if (m.HomeTeamCard &&
                                hoTeamIDs.Exists(id => id == m.HomeTeamId.ToInt()))
                            {
                                unsortedMatches.Add(m);
                            }
                            else if (m.AwayTeamCard &&
                                     hoTeamIDs.Exists(id => id == m.AwayTeamId.ToInt()))
                            {
                                unsortedMatches.Add(m);
                            }
                        });
                    }
                    break;
                case MatchSelectViewModel.SearchSegment.Club:

                    // Club shows every loaded match, copied into a new list.
                    unsortedMatches = new(_availableMatches);

                    break;
                default:
                    break;
            }

            // An empty result, including an unmatched segment or an empty id list, shows a no-data
            // section instead.
            if (unsortedMatches.NotNullAndAny())
            {
                // Wraps the matches into sections keyed on "MatchDate" and titled by month and
                // year, with red section bars.
                List<List<ListItemModel>> segmentedMatchItems = ListItemModelFactory.Wrap(
                    unsortedMatches,
                    "MatchDate",
                    TileIdentifier.MatchProgram,
                    StyleManager.AppColor.BackgroundRed.ColorInfo,
                    new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                // Every tile gets the same configuration, with the live and team-card flags taken
                // from the context. Only the first item of each section carries the section header
                // configuration.
                segmentedMatchItems.Flatten().ForEach(x =>
                {
                    x.TileConfiguration = new MatchProgramTileConfiguration(TileIdentifier.MatchProgram)
                    {
                        DateViewTextColor = StyleManager.AppColor.White.ColorInfo,
                        ShowVisualClickEffect = false,
                        ShowRowPool = true,
                        IsLiveSearchItem = SearchPageContext == MatchSelectViewModel.SearchContext.Livescore,
                        IsTeamCardSearchItem = SearchPageContext == MatchSelectViewModel.SearchContext.MatchTeamCard
                    };

                    if (x.Section.IsFirstItem)
                    {
                        x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            BarColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                            TextColorInfo = StyleManager.AppColor.White.ColorInfo,
                            Title = x.Section.Title
                        };
                    }
                });

                this.SectionedListItems = segmentedMatchItems;
            }
            else
            {
                this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen kampe at vise", StyleManager.AppColor.BackgroundRed.ColorInfo);
            }
        }
        catch (Exception ex)
        {
            // Any exception while filtering or wrapping ends in the error tile instead of reaching
            // the command.
            ShowErrorTile();
        }
    }

    void ShowErrorTile()
    {
        // Replaces the whole sectioned list with a single red no-data section carrying the error
        // text.
        this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der opstod en fejl under hentning af kampe", StyleManager.AppColor.BackgroundRed.ColorInfo);
    }

    void HandleCoopTeamsSettingChanged()
    {
        switch (this.SearchPageContext)
        {
            // Only these contexts reload on a coop change; live score ignores the flag.
            case MatchSelectViewModel.SearchContext.MatchResult:
            case MatchSelectViewModel.SearchContext.MatchTeamCard:
                this.GetMatches?.Execute().Subscribe();
                break;
            default:
                break;
        }
    }

    async Task<List<UnifiedMatch>> GetMatchesImpl()
    {
        try
        {
            this.IsBusy = true;

            // Cleared before fetching, so a failure or an unmatched context never leaves earlier
            // matches in this list.
            _availableMatches = new();

            switch (this.SearchPageContext)
            {
                case MatchSelectViewModel.SearchContext.Livescore:
                    #region LIVESCORE

                    // The live score call does not pass the coop flag; the result and team-card
                    // calls do.
                    var liveScoreMatchesResult = await ServiceAPI.MatchSelect.GetLiveScoreList(AuthorizationUtils.LocalUser.PersonId);

                    // Item1 to Item5 of each response hold user assignments, HO assignments,
                    // matches, user teams and a message. Only Item3 is converted to UnifiedMatch.
                    liveScoreMatchesResult.Single.Item3.ForEach(x =>
                    {
                        _availableMatches.Add(UnifiedMatch.From(x));
                    });

                    _userTeamAssignments = liveScoreMatchesResult.Single.Item1;
                    _hoTeamAssignments = liveScoreMatchesResult.Single.Item2;
                    _userTeams = liveScoreMatchesResult.Single.Item4;
                    this.Message = liveScoreMatchesResult.Single.Item5;
                    #endregion
                    break;
                case MatchSelectViewModel.SearchContext.MatchResult:
                    #region MATCH RESULT
                    var matchResultMatchesResult = await ServiceAPI.MatchSelect.GetResultList(AuthorizationUtils.LocalUser.PersonId, _includeCoopTeams);

                    matchResultMatchesResult.Single.Item3.ForEach(x =>
                    {
                        _availableMatches.Add(UnifiedMatch.From(x));
                    });

                    _userTeamAssignments = matchResultMatchesResult.Single.Item1;
                    _hoTeamAssignments = matchResultMatchesResult.Single.Item2;
                    _userTeams = matchResultMatchesResult.Single.Item4;
                    this.Message = matchResultMatchesResult.Single.Item5;
                    #endregion
                    break;
                case MatchSelectViewModel.SearchContext.MatchTeamCard:
                    #region MATCH TEAM CARD
                    var matchTeamCardMatchesResult = await ServiceAPI.MatchSelect.GetMatchTeamCardList(AuthorizationUtils.LocalUser.PersonId, _includeCoopTeams);

                    matchTeamCardMatchesResult.Single.Item3.ForEach(x =>
                    {
                        _availableMatches.Add(UnifiedMatch.From(x));
                    });

                    _userTeamAssignments = matchTeamCardMatchesResult.Single.Item1;
                    _hoTeamAssignments = matchTeamCardMatchesResult.Single.Item2;
                    _userTeams = matchTeamCardMatchesResult.Single.Item4;
                    this.Message = matchTeamCardMatchesResult.Single.Item5;
                    #endregion
                    break;
                default:
                    break;
            }

            // Must come after the switch, since it reads the fields just assigned.
            CreateSegmentMatchList();

            this.IsBusy = false;
            // IsDirty is cleared only on this success path; the catch leaves it unchanged.
            this.IsDirty = false;

            // A pending TargetMatchId is looked up in the full loaded list, not the filtered
            // segment. It is reset to 0 whether or not it was found, so later reloads do not
            // select it again.
            if (TargetMatchId > 0 && SearchPageContext == MatchSelectViewModel.SearchContext.MatchTeamCard)
            {
                int index = _availableMatches.FindIndex(x => x.MatchId == TargetMatchId);

                if (index > -1)
                {
                    TargetTeamCardMatch = _availableMatches[index];
                }

                TargetMatchId = 0;
            }

            // Callers get the full unfiltered list, while the view shows the segmented one.
            return _availableMatches;
        }
        catch (Exception ex)
        {
            // On failure the list shows the error tile, IsBusy is cleared, and callers get an
            // empty list.
            this.IsBusy = false;
            ShowErrorTile();

            return [];
        }
    }

    async Task<UnifiedMatch> GetMatchWithPersonImpl(int matchId)
    {
        try
        {
            // The person id here comes from LocalPerson.ID, whereas the list calls use
            // LocalUser.PersonId.
            var result = await ServiceAPI.Match.GetMatchWithPerson(matchId, AuthorizationUtils.LocalPerson.ID);

            // An unparsed response yields null, as does any exception in the catch below, so
            // subscribers receive null in both cases.
            return result.Parsed ? UnifiedMatch.From(result.SingleOrDefault) : null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }
    #endregion
}
