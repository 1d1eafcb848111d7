/*
 * Loads the local person's calendar of activities and shows it as a filterable list sectioned by
 * month. On the first resume, or after a dirty signal, GetTeams runs. It awaits GetActivities,
 * which awaits GetRefMatches and then builds the filter tags, rebuilds the page header and fills
 * the tiles, so starting at GetTeams runs the whole chain. Type and person filters are tag
 * payloads prefixed "t" and "p". They are restored from and saved to PersonActivityFiltersUtil,
 * then parsed into SelectedTypes and SelectedPersons, which FillTiles applies to Activities.
 * Message-bus events set IsDirty so the next resume reloads.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using TALTENEX.Fodbold.BLL.Messaging;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels.Activities
{
    /// <summary>
    /// Screen model for the calendar list: loading happens through the three commands, and filter
    /// state is the tag lists built from loaded activities plus the parsed selections.
    /// </summary>
    public class PersonActivityListViewModel: ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Full unfiltered set from the last load, or an empty list after a failed parse; FillTiles
        /// only reads it and filters into new lists.
        /// </summary>
        private List<ActivityList> _activities;
        public List<ActivityList> Activities
        {
            get => _activities; 
            set => this.RaiseAndSetIfChanged(ref _activities, value);
        }

        /// <summary>
        /// Nullable visibility flag for the filter panel, toggled by the header's Filter button.
        /// </summary>
        [Reactive]
        public bool? FilterVisible { get; set; }

        /// <summary>
        /// Activity types FillTiles keeps; null or empty means no type filtering. The header and
        /// the filter callback write the backing field directly, so those updates raise no change
        /// notification.
        /// </summary>
        private List<ActivityType> _selectedTypes; 
        public List<ActivityType> SelectedTypes
        {
            get => _selectedTypes; 
            set => this.RaiseAndSetIfChanged(ref _selectedTypes, value);
        }

        /// <summary>
        /// Contact ids parsed from "p" payloads; the local person's own ID here stands for
        /// activities without a contact and for match and referee activities. Null or empty means
        /// no person filtering.
        /// </summary>
        private List<decimal> _selectedPersons;
        public List<decimal> SelectedPersons
        {
            get => _selectedPersons; 
            set => this.RaiseAndSetIfChanged(ref _selectedPersons, value);
        }

        /// <summary>
        /// Set to an empty list rather than null when the service returns nothing.
        /// </summary>
        private List<HOTeamDTO> _teams; 
        public List<HOTeamDTO> Teams
        {
            get => _teams; 
            set => this.RaiseAndSetIfChanged(ref _teams, value);
        }

        /// <summary>
        /// Referee match program spanning the dates of the loaded referee activities; left
        /// unchanged when there are none to span.
        /// </summary>
        private List<UnifiedMatch> _refMatches;

        public List<UnifiedMatch> RefMatches
        {
            get => _refMatches; 
            set => this.RaiseAndSetIfChanged(ref _refMatches, value);
        }

        /// <summary>
        /// Filter tile placed in the header, replaced each time the header is rebuilt.
        /// </summary>
        private TileModel _filterTileModel;

        /// <summary>
        /// Rebuilt from scratch by each LoadFilters call; selected tags are split into types and
        /// persons via List.Contains against these lists.
        /// </summary>
        private List<TagModel> TypeFilters { get; set; }
        private List<TagModel> PersonFilters { get; set; }

        private string PageHeaderSummary => 
            "Her er din fodboldkalender.\r\n" +
            "Læs mere om indholdet under Hjælp i toppen (de tre prikker).";
        #endregion

        #region ReactiveCommands
        /// <summary>
        /// Task-backed commands whose results are null or Unit; their data is delivered through
        /// properties instead.
        /// </summary>
        public ReactiveCommand<Unit, List<HOTeamDTO>> GetTeams { get; private set; }
        public ReactiveCommand<Unit, List<ActivityList>> GetActivities { get; private set; }
        public ReactiveCommand<Unit, Unit> GetRefMatches { get; private set; }
        #endregion

        #region Constructor
        public PersonActivityListViewModel()
        {
            // Each command wraps one Impl method; they are chained by awaiting one another's
            // Execute, not by subscriptions set up here.
            GetTeams = ReactiveCommand.CreateFromTask(_ => GetTeamsImpl());
            GetActivities = ReactiveCommand.CreateFromTask(_ => GetActivitiesImpl());
            GetRefMatches = ReactiveCommand.CreateFromTask(_ => GetRefMatchesImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.AT;
        }
        #endregion

        #region Logic

        /// <summary>
        /// First link of the load chain: marks the page busy, fetches the local person's teams,
        /// then awaits GetActivities whatever the outcome. A thrown exception only clears IsBusy
        /// and the chain still continues.
        /// </summary>
        private async Task<List<HOTeamDTO>> GetTeamsImpl()
        {
            try
            {
                IsBusy = true;
                var teams = await ServiceAPI.HO.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
                // Null and empty service results both end as an empty list.
                if (teams.NotNullAndAny())
                    Teams = teams;
                else
                    Teams = new List<HOTeamDTO>();
            }
            catch (Exception e)
            {
                IsBusy = false;
            }
            // Awaiting the command's observable subscribes to it, which is what makes it run.
            await GetActivities.Execute();

            // The result is always null; the teams are exposed through Teams.
            return null;
        }
         
        /// <summary>
        /// Second link: loads every activity for the local person, awaits the referee lookup, and
        /// only then builds filters, so LoadFilters and the header see finished data. On a parse
        /// failure Activities becomes empty; on an exception it keeps its previous value.
        /// </summary>
        private async Task<List<ActivityList>> GetActivitiesImpl()
        {
            try
            {
                var data = await ServiceAPI.PersonActivity.GetListAll(AuthorizationUtils.LocalPerson.ID);
                if (data.Parsed)
                    Activities = data.ListOrDefault;
                else
                    Activities = new List<ActivityList>();
            }
            catch (Exception e)
            {
                IsBusy = false;
            }
            await GetRefMatches.Execute();
            LoadFilters();

            return null;
        }

        /// <summary>
        /// Last async link and the one that normally clears IsBusy. It takes the referee-match
        /// activities sorted by date and requests the referee program between the first and last of
        /// them.
        /// </summary>
        private async Task<Unit> GetRefMatchesImpl()
        {
            try
            {
                if (Activities.NotNullAndAny())
                {
                    List<ActivityList> matchList = Activities
                        .Where(x => x.Type == ActivityType.Dommerkamp)
                        .OrderBy(x => x.ActivityDateTime).ToList();

                    if (matchList.NotNullAndAny())
                    {
                        // After ordering, First and Last are the earliest and latest referee
                        // dates, so one request covers them all, e.g. activities on 3 and 20 May
                        // give one span built from those two dates.
                        DateTimeSpan ts = new(matchList.First().ActivityDateTime, matchList.Last().ActivityDateTime);
                        var matches = await ServiceAPI.Referee.GetRefMatchProgram(AuthorizationUtils.LocalPerson.ID, ts.From, ts.To);
                        if (matches.Parsed)
                            RefMatches = UnifiedMatch.From(matches.ListOrDefault);
                        else
                            RefMatches = new List<UnifiedMatch>();
                    }
                }

                // Reached whether or not any referee activities exist, so in the normal path the
                // busy indicator ends here.
                IsBusy = false;
            }
            catch (Exception e)
            {
                IsBusy = false;
            }
            return Unit.Default;
        }

        /// <summary>
        /// Derives the header's filter tags from the loaded activities, then rebuilds the header,
        /// which in turn fills the tiles. Both lists start empty, so with no activities no filter
        /// tags are offered.
        /// </summary>
        private void LoadFilters()
        {
            TypeFilters = new List<TagModel>();
            PersonFilters = new List<TagModel>();
            
            if (Activities.NotNullAndAny())
            {
                // Works on raw numeric type ids. Id 4 is removed and 3 added if missing, so the
                // two yield at most one tag; e.g. ids {1, 4, 2} become {1, 2, 3}.
                List<int> types = Activities.Select(x => x.eType).Distinct().ToList();
                if (types.Contains(4))
                {
                    types.Remove(4);
                    if (!types.Contains(3)) types.Add(3);
                }

                // Tags come out in ascending id order, and ids not matched in the switch get no
                // tag. Payloads are "t" plus the id, e.g. id 2 gives "t2".
                types.OrderBy(x => x).ForEach(x =>
                {
                    switch(x.ToEnum<ActivityType>())
                    {
                        case ActivityType.Kamp: TypeFilters.Add(new TagModel("Favorit hold", true, "t" + x)); break;
                        case ActivityType.KampKlar: TypeFilters.Add(new TagModel("KampKlar", true, "t" + x)); break;
                        // This tag carries two comma-joined ids; the filter callback splits
                        // payloads on commas to recover both.
                        case ActivityType.Dommerkamp: TypeFilters.Add(new TagModel("Dommer", true, "t" + (int)ActivityType.Dommerkamp + ",t" + (int)ActivityType.Dommerstævne)); break;
                        case ActivityType.KlubAktivitet: TypeFilters.Add(new TagModel("Klubaktivitet", true, "t" + x)); break;
                    }
                });

                // Lazy queries, enumerated again in the checks below; the casts assume each such
                // activity's payload is a TeamActivity or ClubActivity and throw
                // InvalidCastException otherwise.
                var teamActivities = Activities
                    .Where(x => x.Type == ActivityType.KampKlar)
                    .Select(x => (TeamActivity)x.Activity);

                var persons = teamActivities.Where(x => x.PersonContactId.HasValue)
                    .Select(x => new { x.PersonContactId.Value, x.PersonContactName }).ToList();
                
                var clubActivities = Activities
                    .Where(x => x.Type == ActivityType.KlubAktivitet)
                    .Select(x => (ClubActivity)x.Activity);
                
                persons.AddRange(clubActivities.Where(x => x.PersonContactId.HasValue)
                    .Select(x => new { x.PersonContactId.Value, x.PersonContactName }));
                
                // Anonymous types compare by value, so duplicates collapse only where both id and
                // name match; one id under two names stays twice.
                persons = persons.Distinct().ToList();
                 if (persons.NotNullAndAny())
                {
                    // The local person's own tag is offered only if some activity is theirs: a
                    // match or referee activity, or a team or club activity with no contact. It is
                    // never offered when there are no contact persons, since this whole block is
                    // skipped then.
                    if (Activities.Where(x => x.Type == ActivityType.Kamp || x.Type == ActivityType.Dommerkamp || x.Type == ActivityType.Dommerstævne).NotNullAndAny()
                        || teamActivities.Where(x => !x.PersonContactId.HasValue).NotNullAndAny()
                        || clubActivities.Where(x => !x.PersonContactId.HasValue).NotNullAndAny())
                    {
                        PersonFilters.Add(new TagModel(AuthorizationUtils.LocalPerson.FirstName, true, "p" + AuthorizationUtils.LocalPerson.ID));
                    }
                    // Labels use only the first word of the contact name; the payload is "p" plus
                    // the id, e.g. id 17 gives "p17".
                    persons.ForEach(x => PersonFilters.Add(new TagModel(x.PersonContactName.FirstWord(), true, "p" + x.Value)));
                }
            }
            // Rebuilding the header also calls FillTiles, which applies the restored selection.
            InitPageHeaderItems();
        }
        #endregion

        #region Base class overloads
        /// <summary>
        /// Reloads only on first show or after a dirty signal; Subscribe is needed because Execute
        /// returns an observable that does nothing until subscribed.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            if (firstResume || IsDirty)
                GetTeams.Execute().Subscribe();
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            
            // Any message on this channel marks the page dirty; the club channel instead copies
            // its bool, so it can also clear the flag.
            valueObservables.Add(RxMessageBus.Listen<int>("HOTeamActivitiesListIsDirty").Subscribe(x => IsDirty = true));
            valueObservables.Add(RxMessageBus.Listen<bool>("ClubActivityOrderLinesDirty").Subscribe(x => IsDirty = x));
        }
        
        /// <summary>
        /// Builds the header tiles in order: slim header, optional filter tile, content header.
        /// While IsDirty is set the header is left as it is and only the tiles are refilled. It
        /// also restores saved selections into the filter fields before FillTiles runs.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (!IsDirty)
            {
                List<TileModel> pageHeaderItems = new List< TileModel>();
                SlimPageHeaderConfiguration pageHeaderConfig = new SlimPageHeaderConfiguration()
                {
                    Title = TXT.Get("calendar"),
                    Summary = PageHeaderSummary,
                    TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    SpaceBelow = 10f
                };
                
                // One type tag and no person tags leave nothing to choose between, so the button
                // and filter tile appear only with more than one type tag or at least one person
                // tag.
                if (TypeFilters is {Count: > 1} || PersonFilters.NotNullAndAny())
                {
                    // The action flips FilterVisible only when it already has a value; a null
                    // stays null.
                    ButtonGroupConfiguration buttonGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, Orientation.Horizontal,
                        new ButtonConfiguration().SetText("Filter").SetIconBundleResource("MO_Filter_80").SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetAction(() =>
                            FilterVisible = FilterVisible is {} ? !FilterVisible.Value : null).SetWidthValue(120f));
                    
                    pageHeaderConfig.ChildControlConfigurations.Add(buttonGroup);    
                }
                
                pageHeaderItems.Add(new TileModel
                {
                    CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                    Extras = pageHeaderConfig
                });
                
                if (TypeFilters is {Count: > 1} || PersonFilters.NotNullAndAny())
                {
                    List<TagCloudConfiguration> tagClouds = new List<TagCloudConfiguration>();
                
                    if (TypeFilters.NotNullAndAny())
                    {
                        TagCloudConfiguration typeFilterTagCloud = new TagCloudConfiguration("Type", TypeFilters.ToArray());
                        tagClouds.Add(typeFilterTagCloud);
                        
                        // Stored selections are strings like "t3". They are parsed to types before
                        // the merge below, because a combined "t3,t4" would not parse as one id.
                        List<string> selectedTypeFilters = PersonActivityFiltersUtil.GetTypeFilters();
                        List<ActivityType> filterTypes = new();
                        selectedTypeFilters.ForEach(x => filterTypes.Add(x.Replace("t", "").ToEnum<ActivityType>(true)));
                        
                        // The referee tag's payload is "t3,t4", so separately stored "t3" and "t4"
                        // are merged to match it. Example: ["t1","t3","t4"] becomes ["t1","t3,t4"]
                        // for tag selection, while filterTypes keeps 1, 3 and 4.
                        if (selectedTypeFilters.Contains("t3"))
                        {
                            selectedTypeFilters.Remove("t3");
                            selectedTypeFilters.Remove("t4");
                            selectedTypeFilters.Add("t3,t4");
                        }
                        
                        typeFilterTagCloud.SelectedTags = typeFilterTagCloud.Tags.Where(x => selectedTypeFilters.Contains(x.Payload))
                            .ToArray();
                        
                        // Written to the backing field, so no change notification fires; FillTiles
                        // at the end reads it.
                        _selectedTypes = filterTypes;
                    }
                    if (PersonFilters.NotNullAndAny())
                    {
                        TagCloudConfiguration personFilterTagCloud = new TagCloudConfiguration("Person", PersonFilters.ToArray());
                        tagClouds.Add(personFilterTagCloud);
                        
                        List<string> selectedPersonFilters = PersonActivityFiltersUtil.GetPersonFilters();

                        personFilterTagCloud.SelectedTags = personFilterTagCloud.Tags.Where(x => selectedPersonFilters.Contains(x.Payload))
                            .ToArray();

                        List<decimal> filterPersons = new();
                        // Strips the "p" prefix and parses the rest, e.g. "p17" gives 17;
                        // Convert.ToDecimal throws on a payload that is not numeric.
                        selectedPersonFilters.ForEach(x => filterPersons.Add(Convert.ToDecimal(x.Replace("p", ""))));

                        _selectedPersons = filterPersons;
                    }
                    
                    // Runs when the filter view reports its chosen tags. Joining all payloads with
                    // commas and splitting again unpacks combined payloads: "t3,t4" and "p17"
                    // become "t3", "t4" and "p17", giving types 3 and 4 and person 17. FillTiles
                    // then reapplies the filters.
                    FilterViewConfiguration filterViewConfiguration = 
                        new FilterViewConfiguration("Filtrér resultater", tags =>
                        {
                            string[] tagList = String.Join(",", tags.Select(x => x.Payload)).Split(",");
                            var typeTags = tagList.Where(x => x.StartsWith("t")).ToList();
                            var personTags = tagList.Where(x => x.StartsWith("p")).ToList();
                            
                            List<ActivityType> filterTypes = new();
                        
                            typeTags.ForEach(x => filterTypes.Add(x.Replace("t", "").ToEnum<ActivityType>(true)));

                            List<decimal> filterPersons = new();
                            personTags.ForEach(x => filterPersons.Add(Convert.ToDecimal(x.Replace("p", ""))));
                            
                            _selectedTypes = filterTypes;
                            _selectedPersons = filterPersons;
                            FillTiles();
                        }, tagClouds.ToArray());

                    // Persists each change, split into type and person tags by membership in the
                    // current lists, so the next header build restores it.
                    filterViewConfiguration.SelectedTagsChanged += tags =>
                    {
                        List<TagModel> selectedTypes = tags.Where(x => TypeFilters.Contains(x)).ToList();
                        List<TagModel> selectedPersons = tags.Where(x => PersonFilters.Contains(x)).ToList();
                        PersonActivityFiltersUtil.UpdateTypeFilters(selectedTypes);
                        PersonActivityFiltersUtil.UpdatePersonFilters(selectedPersons);
                    };

                    filterViewConfiguration.BottomMargin = 15f;
                        
                    _filterTileModel = new TileModel()
                    {
                        CellIdentifier = TileIdentifier.Filter.ToString(),
                        Extras = filterViewConfiguration
                    };
                    
                    pageHeaderItems.Add(_filterTileModel);
                }
                
                // Closing header tile, always added after the optional filter tile.
                pageHeaderItems.Add(new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo
                });

                PageHeaderItems = pageHeaderItems;
            }
            // Runs even when the header was kept, so reloaded activities show with the existing
            // selection.
            FillTiles();
        }

        /// <summary>
        /// Offers a single Help item that requests the help content keyed "PersonActivityList".
        /// </summary>
        public override void InitContextMenu()
        {  
            List<ContextMenuViewModel.ItemViewModel> contextMenuItems = new List<ContextMenuViewModel.ItemViewModel>();
            contextMenuItems.Add(new ContextMenuViewModel.ItemViewModel()
            {
                Title = TXT.Get("help"),
                Icon = IconType.Help_Outline,
                SelectAction =()=>
                {
                    RequestHelpContent("PersonActivityList");
                }
            });

            ContextMenuItems = contextMenuItems;
        }
        #endregion

        #region UI filling
        /// <summary>
        /// Applies the type filter, then the person filter, to Activities and hands sections
        /// grouped by month and year to the list.
        /// </summary>
        private void FillTiles()
        {
            var sectionedListItems = new List<List<ListItemModel>>();
            
            if (Activities.NotNullAndAny())
            {
                List<ActivityList> newActivities = Activities;
                // No selected types means every type is kept.
                if (SelectedTypes.NotNullAndAny())
                    newActivities = newActivities.Where(x => SelectedTypes.Contains(x.Type)).ToList();

                // With a person filter, only the five handled types survive, grouped by type in
                // this order rather than by date. Each activity is added at most once: one with a
                // contact matches on that id, one without matches on the local person's ID.
                if (SelectedPersons.NotNullAndAny())
                {
                    List<ActivityList> list = new List<ActivityList>();
                    // Kamp KLAR
                    foreach (var activity in newActivities.Where(x => x.Type == ActivityType.KampKlar))
                    {
                        TeamActivity teamActivity = (TeamActivity) activity.Activity;

                        if (SelectedPersons.Contains(AuthorizationUtils.LocalPerson.ID))
                        {
                            if (!teamActivity.PersonContactId.HasValue)
                                list.Add(activity);
                        }

                        if (teamActivity.PersonContactId.HasValue)
                        {
                            if (SelectedPersons.Contains(teamActivity.PersonContactId.Value))
                                list.Add(activity);
                        }
                    }
                    //Klub aktivitet 
                    foreach (var activity in newActivities.Where(x => x.Type == ActivityType.KlubAktivitet))
                    {
                        ClubActivity teamActivity = (ClubActivity)activity.Activity;

                        if (SelectedPersons.Contains(AuthorizationUtils.LocalPerson.ID))
                        {
                            if (!teamActivity.PersonContactId.HasValue)
                                list.Add(activity);
                        }

                        if (teamActivity.PersonContactId.HasValue)
                        {
                            if (SelectedPersons.Contains(teamActivity.PersonContactId.Value))
                                list.Add(activity);
                        }
                    }
                    //Dommer KAMP
                    foreach (var activity in newActivities.Where(x => x.Type == ActivityType.Dommerkamp))
                    {
                        // Referee matches, like the two loops below, have no contact check and are
                        // kept only when the local person is selected.
                        if (SelectedPersons.Contains(AuthorizationUtils.LocalPerson.ID))
                            list.Add(activity);
                    }
                    //Dommerstævne
                    foreach (var activity in newActivities.Where(x => x.Type == ActivityType.Dommerstævne))
                    {
                        if (SelectedPersons.Contains(AuthorizationUtils.LocalPerson.ID))
                            list.Add(activity);
                    }
                    //Hold kamp
                    foreach (var activity in newActivities.Where(x => x.Type == ActivityType.Kamp))
                    {
                        if (SelectedPersons.Contains(AuthorizationUtils.LocalPerson.ID))
                            list.Add(activity);
                    }
                    newActivities = list;
                }

                // When filters leave nothing, the same no-data section is shown as when nothing
                // was loaded.
                if (newActivities.NotNullAndAny())
                {
                    // Wrap groups items into sections by ActivityDateTime with month-and-year
                    // titles; each item then gets its tile configuration, title and section header
                    // colours.
                    List<List<ListItemModel>> newList = ListItemModelFactory
                        .Wrap<ActivityList, DateTime>(newActivities, nameof(ActivityList.ActivityDateTime), TileIdentifier.PersonActivityListItem,
                            new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                    newList.Flatten().ForEach(x =>
                    {
                        // The payload is the ActivityList item the factory wrapped.
                        var activity = (ActivityList) x.Payload;
                        x.Extras = new ListItemTileConfiguration(TileIdentifier.PersonActivityListItem){ShowVisualClickEffect = false};
                        x.Title = activity.Type.ToString();
                        x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            TextColorInfo = StyleManager.AppColor.White.ColorInfo,
                            BarColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                            BackgroundColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                            Title = x.Section.Title
                        };
                    });
                    sectionedListItems = newList;
                }
                else
                    sectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen aktiviteter at vise",
                        StyleManager.AppColor.BackgroundRed.ColorInfo);
            }
            else
                sectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen aktiviteter at vise",
                    StyleManager.AppColor.BackgroundRed.ColorInfo);
            
            // Assigned once at the end, so the view receives one complete update.
            SectionedListItems = sectionedListItems;
        }
        #endregion
    }
}
