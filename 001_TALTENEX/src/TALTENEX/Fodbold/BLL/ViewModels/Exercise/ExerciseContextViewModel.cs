/*
 * Drives one tab of the exercise browser. The tab can search public exercises, search trainings,
 * or list the user's own saved items, chosen by the context passed to the constructor. Searches
 * run through the ReactiveCommand properties, which wrap each DTO as a list tile and then rebuild
 * FlatListItems. In the user context, a persisted type filter picked in a filter sheet decides
 * which tiles are shown. SelectedFilters is the shared state behind that filter: GetStoredFilters
 * loads it and HandleFilterSheetSubmit saves it. InitForms must put the search form at
 * FlatListItems[0] before a search result is shown, because ShowSearchResult reuses that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise
{
    public class ExerciseContextViewModel : ExerciseViewModel
    {
        /// <summary>
        /// Fixed in the constructor. FilterList applies the type filter only when this is the User
        /// context.
        /// </summary>
        private readonly ExerciseSearchViewModel.ExerciseContext currentContext;

        /// <summary>
        /// Last exercise search result, or null if no exercise search has run.
        /// ReloadWithUpdatedIndex uses null to mean it must rebuild the user list instead.
        /// </summary>
        private List<ExerciseDTO> _exercises;
        private List<ExerciseTrainingDTO> _exerciseTrainings;
        private readonly ExerciseSearchViewModel.ExerciseType _exerciseType;
        private CoreSettings _coreSettings;
        private FilterViewConfiguration _filterConfig;

        /// <summary>
        /// Invoked when the login page is dismissed without the user's list being loaded.
        /// </summary>
        public Action onLoginViewWasDestroyed;

        /// <summary>
        /// Raised briefly to RuntimeID and then reset to null after each new result, so observers
        /// get one change notification per search.
        /// </summary>
        private string _searchResultUpdated;

        private bool _filterIsActive;

        /// <summary>
        /// The current result rows before header rows are added and before the type filter is
        /// applied. Each rebuild replaces the whole list.
        /// </summary>
        private List<ListItemModel> WrappedListItems { get; set; }
        private List<UserExerciseTrainingDTO> UserExerciseTraining { get; set; }

        /// <summary>
        /// Default no-data text. The constructor replaces it for each known context, except a User
        /// context whose exercise type is neither Ordinary nor Futsal.
        /// </summary>
        private readonly string _noDataDescriptionText = "Ingen data at vise";
        /// <summary>
        /// Holds the values that decide which exercise tiles are drawn expanded. Both tile builders
        /// and ReloadWithUpdatedIndex read it.
        /// </summary>
        private readonly List<int> _expandedItemIds = new List<int>();
        private List<TagModel> _exerciseContextFilters = new List<TagModel>();
        private TagModel[] _selectedFilters = Array.Empty<TagModel>();
        /// <summary>
        /// Pending selection while the filter sheet is open. It only becomes SelectedFilters when
        /// the sheet is submitted.
        /// </summary>
        private TagModel[] PickerSheetSelectedFilters { get; set; }

        /// <summary>
        /// Comma-separated titles of the selected filters, or an empty string when none are
        /// selected.
        /// </summary>
        public string ActiveFiltersSummary { get; private set; }

        public string SearchResultUpdated
        {
            get => _searchResultUpdated;
            set => this.RaiseAndSetIfChanged(ref _searchResultUpdated, value);
        }

        /// <summary>
        /// Built lazily with one tag per ExerciseContext value, in enum order, each tag carrying
        /// its enum value as Payload. The list is rebuilt whenever it is found empty.
        /// </summary>
        private List<TagModel> ExerciseContextFilters
        {
            get
            {
                if (_exerciseContextFilters.NotNullAndAny() is false)
                {
                    var allFilters = Enum.GetValues(typeof(ExerciseSearchViewModel.ExerciseContext));

                    foreach (var item in allFilters)
                    {
                        // User gets a fixed title. Every other value is looked up in TXT by its
                        // lowercase name.
                        var title = (ExerciseSearchViewModel.ExerciseContext)item == ExerciseSearchViewModel.ExerciseContext.User
                            ? "Mine træningspas"
                            : TXT.Get(((ExerciseSearchViewModel.ExerciseContext)item).ToLowercaseString());

                        _exerciseContextFilters.Add(new TagModel(title, true, (ExerciseSearchViewModel.ExerciseContext)item));
                    }
                }

                return _exerciseContextFilters;
            }
            set => _exerciseContextFilters = value;
        }

        private TagModel[] SelectedFilters
        {
            get => _selectedFilters;
            // Sets FilterIsActive to false first so that a change is raised even when it stays
            // true. For example, switching from one filter to two gives false, then true, and
            // bindings refresh the summary.
            set
            {
                FilterIsActive = false;
                _selectedFilters = value;
                BuildActiveFiltersSummary();
                FilterIsActive = value.NotNullAndAny();
            }
        }

        public bool FilterIsActive
        {
            get => _filterIsActive;
            set => this.RaiseAndSetIfChanged(ref _filterIsActive, value);
        }


        /// <summary>
        /// The filter load below runs before currentContext is assigned, so it cannot depend on the
        /// context.
        /// </summary>
        public ExerciseContextViewModel(ExerciseSearchViewModel.ExerciseContext context, ExerciseSearchViewModel.ExerciseType exerciseType) : base(exerciseType)
        {
            this._exerciseType = exerciseType;

            _coreSettings = CoreSettings.Get();

            this.GetStoredFilters();
            // Registers this instance under RuntimeID, the same id that tiles receive as
            // UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            switch (context)
            {
                case ExerciseSearchViewModel.ExerciseContext.Exercise:
                    _noDataDescriptionText = "Ingen øvelser fundet";
                    break;
                case ExerciseSearchViewModel.ExerciseContext.Training:
                    _noDataDescriptionText = "Ingen træningspas fundet";
                    break;
                case ExerciseSearchViewModel.ExerciseContext.User:
                    if (exerciseType == ExerciseSearchViewModel.ExerciseType.Ordinary)
                    {
                        _noDataDescriptionText = "Du har ikke nogen øvelser eller træningspas i din øvelsesbank";
                    }
                    else if (exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal)
                    {
                        _noDataDescriptionText = "Du har ikke tilføjet nogen øvelser til dine favoritter endnu";
                    }

                    break;
            }

            currentContext = context;
            
            // The analytics sub-path is chosen from the exercise type and the context. Futsal
            // paths carry a "Futsal/" prefix, and other type and context combinations leave it
            // unset.
            AnalyticsTrackingSegment = TrackingAppSegment.OB;
            if(exerciseType == ExerciseSearchViewModel.ExerciseType.Ordinary)
            {
                if (context == ExerciseSearchViewModel.ExerciseContext.User)
                {
                    AnalyticsTrackingSubPath = "User";
                }
                else if (context == ExerciseSearchViewModel.ExerciseContext.Exercise)
                {
                    AnalyticsTrackingSubPath = "Exercises";
                }
                else if (context == ExerciseSearchViewModel.ExerciseContext.Training)
                {
                    AnalyticsTrackingSubPath = "Trainings";
                }
            }else if(exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal)
            {
                if (context == ExerciseSearchViewModel.ExerciseContext.User)
                {
                    AnalyticsTrackingSubPath = "Futsal/User";
                }
                else if (context == ExerciseSearchViewModel.ExerciseContext.Exercise)
                {
                    AnalyticsTrackingSubPath = "Futsal/Exercises";
                }
                else if (context == ExerciseSearchViewModel.ExerciseContext.Training)
                {
                    AnalyticsTrackingSubPath = "Futsal/Trainings";
                }
            }
        }

        /// <summary>
        /// Places the search form at FlatListItems[0], where ShowSearchResult later expects it, and
        /// starts loading the picker data for divisions, themes and sub-themes. The User context
        /// adds no form, because its list comes from GetListOfUsersExerciseTraining instead.
        /// </summary>
        public void InitForms()
        {
            var fromCache = true;
            switch (currentContext)
            {
                case ExerciseSearchViewModel.ExerciseContext.Exercise:
                    FlatListItems = new List<ListItemModel>()
                    {
                        GetSearchForm(() => GetExerciseList.Execute().Subscribe(), 0, !fromCache, _exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal)
                    };

                    BottomContentBackgroundColorOverride = StyleManager.AppColor.White.ColorInfo;
                    GetExerciseDivisions.Execute(!fromCache).Subscribe();
                    GetListTheme.Execute(!fromCache).Subscribe();
                    GetListUnderTheme.Execute(!fromCache).Subscribe();
                    break;
                case ExerciseSearchViewModel.ExerciseContext.Training:
                    this.FlatListItems = new List<ListItemModel>()
                    {
                        GetSearchForm(() =>
                        {
                            this.GetExerciseTrainingList.Execute().Subscribe();
                        }, 0, true, false),
                    };
                    BottomContentBackgroundColorOverride = StyleManager.AppColor.White.ColorInfo;
                    GetExerciseDivisions.Execute(true).Subscribe();
                    GetListTheme.Execute(true).Subscribe();
                    GetListUnderTheme.Execute(true).Subscribe();
                    break;
                case ExerciseSearchViewModel.ExerciseContext.User:
                    break;
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new command. Callers run one search with
        /// Execute().Subscribe() on that instance.
        /// </summary>
        public ReactiveCommand<Unit, List<ExerciseDTO>> GetExerciseList
            => ReactiveCommand.CreateFromTask(p => GetExerciseListImpl());

        public ReactiveCommand<Unit, List<ExerciseTrainingDTO>> GetExerciseTrainingList
            => ReactiveCommand.CreateFromTask(p => GetExerciseTrainingListImpl());

        public ReactiveCommand<Unit, List<UserExerciseTrainingDTO>> GetListOfUsersExerciseTraining
            => ReactiveCommand.CreateFromTask(p => GetListOfUsersExerciseTrainingImpl());

        /// <summary>
        /// Searches exercises with the current text, division, theme and sub-theme. It wraps the
        /// hits as tiles and shows them under the search form. It returns an empty list when
        /// validation fails, the response is unparsed or the call throws, and null when another
        /// search is already running.
        /// </summary>
        private async Task<List<ExerciseDTO>> GetExerciseListImpl()
        {
            try
            {
                // A negative division id means no division is selected. That is rejected for
                // ordinary searches only, since Futsal searches may omit it.
                if (SelectedExerciseDivison.ID < 0 && _exerciseType != ExerciseSearchViewModel.ExerciseType.Futsal)
                {
                    AlreTor.BLL.RxUI.RxInteraction.Command.ShowToast("Årgang skal vælges");
                    return new List<ExerciseDTO>();
                }

                // Re-entry guard. The division check above still runs, and can show its toast,
                // even while a search is busy.
                if (IsBusy)
                {
                    return null;
                }

                IsBusy = true;

                var result = await ServiceAPI.Exercise.GetExerciseList(TextInput, SelectedExerciseDivison.ID, SelectedExerciseTheme.ID, SelectedExerciseSubTheme.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID(), _exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal);

                IsBusy = false;

                if (result.Parsed)
                {
                    _exercises = result.List;
                }
                else
                {
                    _exercises = new List<ExerciseDTO>();
                }

                // The search parameters are saved only when the search returned at least one hit,
                // so an empty search never overwrites the last useful one.
                if (_exercises.NotNullAndAny())
                {
                    _coreSettings.LastSucceededExerciseSearchName = TextInput;
                    _coreSettings.LastSucceededExerciseSearchDivisionID = SelectedExerciseDivison.ID;
                    _coreSettings.LastSucceededExerciseSearchThemeID = SelectedExerciseTheme.ID;
                    _coreSettings.LastSucceededExerciseSearchSubThemeID = SelectedExerciseSubTheme.ID;

                    _coreSettings.Save();
                }

                WrappedListItems = ListItemModelFactory.Wrap(_exercises, TileIdentifier.Exercise);

                // Starts at 2 because ShowSearchResult puts the search form and the header text
                // row ahead of the results. The first exercise is row 2, and the fifth is row 6.
                var index = 2;

                // Update active tile identifiers
                WrappedListItems.ForEach(x =>
                {
                    var item = (ExerciseDTO)x.Payload;

                    var extras = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.chevron)
                    {
                        Index = index,
                        ShowVisualClickEffect = false,
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        UnderlyingViewModelProviderId = RuntimeID,
                        ExpandedState = ExpandableState.Collapsed
                    };

                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = extras;
                    index++;
                });

                ShowSearchResult();

                return _exercises;
            }
            catch
            {
                IsBusy = false;
                return new List<ExerciseDTO>();
            }
        }

        /// <summary>
        /// Same flow as GetExerciseListImpl, but for trainings. No Futsal flag is sent, and the
        /// tiles get a plain configuration with no row index or expand state. Failures log the
        /// message and return an empty list.
        /// </summary>
        private async Task<List<ExerciseTrainingDTO>> GetExerciseTrainingListImpl()
        {
            try
            {
                if (SelectedExerciseDivison.ID < 0 && _exerciseType != ExerciseSearchViewModel.ExerciseType.Futsal)
                {
                    AlreTor.BLL.RxUI.RxInteraction.Command.ShowToast("Årgang skal vælges");
                    return new List<ExerciseTrainingDTO>();
                }

                if (IsBusy)
                {
                    return null;
                }

                IsBusy = true;

                var result = await ServiceAPI.Exercise.GetExerciseTrainingList(TextInput, SelectedExerciseDivison.ID, SelectedExerciseTheme.ID, SelectedExerciseSubTheme.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());

                IsBusy = false;

                if (result.Parsed)
                {
                    _exerciseTrainings = result.List;
                }
                else
                {
                    _exerciseTrainings = new List<ExerciseTrainingDTO>();
                }

                // The training search parameters are saved separately from the exercise ones,
                // again only on a non-empty result.
                if (_exerciseTrainings.NotNullAndAny())
                {
                    _coreSettings.LastSucceededTrainingSearchName = TextInput;
                    _coreSettings.LastSucceededTrainingSearchDivisionID = SelectedExerciseDivison.ID;
                    _coreSettings.LastSucceededTrainingSearchThemeID = SelectedExerciseTheme.ID;
                    _coreSettings.LastSucceededTrainingSearchSubThemeID = SelectedExerciseSubTheme.ID;

                    _coreSettings.Save();
                }

                var tileIdentifier = TileIdentifier.ExerciseTraining;

                WrappedListItems = ListItemModelFactory.Wrap(_exerciseTrainings, tileIdentifier);

                // Update active tile identifiers
                WrappedListItems.ForEach(x =>
                {
                    var item = (ExerciseTrainingDTO)x.Payload;

                    var extras = new ListItemTileConfiguration(tileIdentifier)
                    {
                        ShowVisualClickEffect = false,
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    };
                    x.CellIdentifier = tileIdentifier.ToString();
                    x.TileConfiguration = extras;
                });

                ShowSearchResult();

                return _exerciseTrainings;
            }
            catch (Exception e)
            {
                IsBusy = false;
                Console.WriteLine(e.Message);
                return new List<ExerciseTrainingDTO>();
            }
        }

        /// <summary>
        /// Loads the user's own list right away when logged in. Otherwise it opens the login page:
        /// a completed login loads the list, and dismissing it invokes onLoginViewWasDestroyed.
        /// </summary>
        public void GetListOfUsersExerciseTrainingAfterLoginOrdismiss()
        {
            if (!TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.IsUserLoggedIn())
            {
                this.RequestLoginPage2(() =>
                {
                    this.GetListOfUsersExerciseTraining.Execute().Subscribe();
                }, () =>
                {
                    onLoginViewWasDestroyed?.Invoke();
                });
                return;
            }
            this.GetListOfUsersExerciseTraining.Execute().Subscribe();
        }

        /// <summary>
        /// This path has no IsBusy guard, so calls can overlap. Each call rebuilds WrappedListItems
        /// from scratch and then redraws the user tiles with a change pulse.
        /// </summary>
        private async Task<List<UserExerciseTrainingDTO>> GetListOfUsersExerciseTrainingImpl()
        {
            try
            {
                IsBusy = true;

                var result = await ServiceAPI.Exercise.GetListOfUsersExerciseTraining(AppResources.GetCurrentUserID(), AppResources.GetDeviceID(), _exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal);

                IsBusy = false;

                if (result.Parsed)
                {
                    UserExerciseTraining = result.List;
                }
                else
                {
                    UserExerciseTraining = new List<UserExerciseTrainingDTO>();
                }

                WrappedListItems = new List<ListItemModel>();

                if (UserExerciseTraining.NotNullAndAny())
                {
                    int index = 0;
                    // Each item is serialized back to JSON and read as the DTO its ItemType names.
                    // Both training item types become training tiles, and an unknown type is
                    // skipped. The index still advances for skipped items, so types [Exercise,
                    // unknown, Training] give rows 0 and 2.
                    UserExerciseTraining.ForEach(x =>
                    {
                        switch (x.ItemType)
                        {
                            case (int)UserExerciseTrainingItemType.Exercise:
                                WrappedListItems.Add(this.GetExerciseListItemModel(index, JsonConvert.DeserializeObject<ExerciseDTO>(x.Item.ToJson())));
                                break;
                            case (int)UserExerciseTrainingItemType.ExerciseTraining:
                            case (int)UserExerciseTrainingItemType.UserExerciseTraining:
                                WrappedListItems.Add(GetExerciseTrainingListItemModel(index, JsonConvert.DeserializeObject<ExerciseTrainingDTO>(x.Item.ToJson())));
                                break;
                        }

                        index++;
                    });
                }

                this.UpdateUserTiles();

                return UserExerciseTraining;
            }
            catch (Exception)
            {
                IsBusy = false;
                return new List<UserExerciseTrainingDTO>();
            }
        }

        /// <summary>
        /// Unlike search results, training tiles in the user list get ShowVisualClickEffect set to
        /// true.
        /// </summary>
        private static ListItemModel GetExerciseTrainingListItemModel(int index, ExerciseTrainingDTO item)
        {
            var rowItem = new ListItemModel()
            {
                Index = index,
                Payload = item,
                CellIdentifier = TileIdentifier.ExerciseTraining.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ExerciseTraining)
                {
                    ShowVisualClickEffect = true,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo
                }
            };

            return rowItem;
        }

        /// <summary>
        /// Starts from the collapsed argument, but membership of item.Id in _expandedItemIds always
        /// forces the tile to be expanded.
        /// </summary>
        private ListItemModel GetExerciseListItemModel(int index, ExerciseDTO item, bool collapsed = true)
        {
            var exerciseExpandedState = collapsed ? ExpandableState.Collapsed : ExpandableState.Expanded;

            if (_expandedItemIds.Contains(item.Id))
            {
                exerciseExpandedState = ExpandableState.Expanded;
            }

            var rowItem = new ListItemModel()
            {
                Index = index,
                Payload = item,
                CellIdentifier = TileIdentifier.Exercise.ToString(),
                TileConfiguration = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.chevron)
                {
                    ShowVisualClickEffect = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID,
                    ExpandedState = exerciseExpandedState
                }
            };

            return rowItem;
        }

        /// <summary>
        /// With collapsed true, it adds index to _expandedItemIds if it is absent. With false, it
        /// removes it. It then redraws the current list without a SearchResultUpdated pulse.
        /// </summary>
        public void ReloadWithUpdatedIndex(int index, bool collapsed)
        {
            if (collapsed && !_expandedItemIds.Contains(index))
            {
                _expandedItemIds.Add(index);
            }
            else if (!collapsed)
            {
                _expandedItemIds.Remove(index);
            }

            if (_exercises == null)
            {
                //We is in user context
                WrappedListItems = new List<ListItemModel>();
                if (UserExerciseTraining.NotNullAndAny())
                {
                    // Rows keep the indexes of GetListOfUsersExerciseTrainingImpl, and only
                    // _expandedItemIds decides which exercises are expanded.
                    int rowIndex = 0;
                    UserExerciseTraining.ForEach(x =>
                    {
                        switch (x.ItemType)
                        {
                            case (int)UserExerciseTrainingItemType.Exercise:
                                WrappedListItems.Add(GetExerciseListItemModel(rowIndex, JsonConvert.DeserializeObject<ExerciseDTO>(x.Item.ToJson())));
                                break;
                            case (int)UserExerciseTrainingItemType.ExerciseTraining:
                            case (int)UserExerciseTrainingItemType.UserExerciseTraining:
                                WrappedListItems.Add(GetExerciseTrainingListItemModel(rowIndex, JsonConvert.DeserializeObject<ExerciseTrainingDTO>(x.Item.ToJson())));
                                break;
                        }

                        rowIndex++;
                    });
                }

                UpdateUserTiles(true);
                return;
            }

            {
                // Reset active tile identifiers
                WrappedListItems = ListItemModelFactory.Wrap(_exercises, TileIdentifier.Exercise);

                // Starts at 2 for the same reason as in GetExerciseListImpl: the search form and
                // header row come first.
                var counter = 2;

                // Update active tile identifiers
                WrappedListItems.ForEach(x =>
                {
                    var item = (ExerciseDTO)x.Payload;

                    var extras = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.chevron)
                    {
                        Index = counter,
                        ShowVisualClickEffect = false,
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        UnderlyingViewModelProviderId = RuntimeID,
                        ExpandedState = _expandedItemIds.Contains(item.Id) ? ExpandableState.Expanded : ExpandableState.Collapsed
                    };

                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = extras;

                    counter++;
                });
            }

            ShowSearchResult(true);
        }

        /// <summary>
        /// Builds the non-clickable hint row, centred white text on the red background, that closes
        /// the user list.
        /// </summary>
        private static ListItemModel GetCreateTrainingInfoTile(int index)
        {
            var model = new ListItemModel()
            {
                Title = "Opret et nyt træningspas ved at trykke på de tre prikker i højre hjørne",
                CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = "",
                CellIdentifier = TileIdentifier.ListItem.ToString(),

                Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                    ShowVisualClickEffect = false,
                    TitleFontSize = 12,
                    TitleFontWeight = MontserratFontWeight.SemiBold,
                    TitleTextAlignment = AlreTor.BLL.TextAlignment.Center,
                }
            };

            return model;
        }

        /// <summary>
        /// Builds the user list as a header row, then either the filtered tiles or the no-data row,
        /// then the create-training hint for Ordinary only. With reload true, the
        /// SearchResultUpdated pulse is skipped.
        /// </summary>
        private void UpdateUserTiles(bool reload = false)
        {
            List<ListItemModel> items = new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    Extras = new ListItemTileConfiguration(TileIdentifier.ContentViewHeader)
                    {
                        TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                        UnderlyingViewModelProviderId = RuntimeID
                    }
                },
            };

            // FilterList is called only when WrappedListItems has items, because its unfiltered
            // branch adds all of WrappedListItems.
            if (WrappedListItems.NotNullAndAny())
            {
                items = FilterList(items);
            }
            else
            {
                items.Add(ListItemModelFactory.NoDataDescription.RedItem(_noDataDescriptionText));
            }

            if (_exerciseType == ExerciseSearchViewModel.ExerciseType.Ordinary)
            {
                // The hint index counts all wrapped items, not just those left after filtering.
                // With three items it gets index 4, even if the filter hides some of them.
                items.Add(GetCreateTrainingInfoTile((WrappedListItems?.Count ?? 0) + 1));
            }

            BottomContentBackgroundColorOverride = StyleManager.AppColor.BackgroundRed.ColorInfo;
            FlatListItems = items;

            if (!reload)
            {
                // Setting RuntimeID and then null makes two changes, so observers see a pulse. The
                // next result can raise again because the value is back to null.
                this.SearchResultUpdated = RuntimeID;
                this.SearchResultUpdated = null;
            }
        }

        /// <summary>
        /// Reuses row 0 of the current FlatListItems, the search form from InitForms, and puts the
        /// header text row and the results after it. FlatListItems must therefore be non-empty
        /// before this runs.
        /// </summary>
        private void ShowSearchResult(bool reload = false)
        {
            List<ListItemModel> items = new List<ListItemModel>()
            {
                this.FlatListItems[0],
                new ListItemModel()
                {
                    Payload = "Træk ned for at søge igen",
                    CellIdentifier = TileIdentifier.ContentViewHeaderWithText.ToString(),
                    Extras = new ListItemTileConfiguration(TileIdentifier.ContentViewHeaderWithText)
                    {
                        TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                        UnderlyingViewModelProviderId = RuntimeID
                    }
                }
            };

            if (WrappedListItems.NotNullAndAny())
            {
                items = FilterList(items);
            }
            else
            {
                items.Add(ListItemModelFactory.NoDataDescription.RedItem(_noDataDescriptionText));
            }

            BottomContentBackgroundColorOverride = StyleManager.AppColor.BackgroundRed.ColorInfo;
            FlatListItems = items;

            if (!reload)
            {
                SearchResultUpdated = RuntimeID;
                SearchResultUpdated = null;
            }
        }

        /// <summary>
        /// Copies the committed selection into the pending one, so cancelling the sheet leaves
        /// SelectedFilters unchanged.
        /// </summary>
        public void OpenFilterPicker()
        {
            PickerSheetSelectedFilters = SelectedFilters;
            UpdateFilters();
            RequestFilterSheet(_filterConfig);
        }

        /// <summary>
        /// The sheet offers one "Type" tag group built from ExerciseContextFilters, with the
        /// current SelectedFilters preselected. Tag changes go to HandleSelectedFiltersChanged, and
        /// the submit button goes to HandleFilterSheetSubmit.
        /// </summary>
        public void UpdateFilters()
        {
            _filterConfig = new FilterViewConfiguration("Rediger filtre", HandleSelectedFiltersChanged,
                new[]
                {
                    new TagCloudConfiguration("Type", ExerciseContextFilters.ToArray()) {SelectedTags = this.SelectedFilters},
                })
            {
                ShowButtons = true,
                SubmitButtonClicked = HandleFilterSheetSubmit
            };
        }

        private void HandleSelectedFiltersChanged(TagModel[] filterTagsSelection)
        {
            PickerSheetSelectedFilters = filterTagsSelection;
        }

        /// <summary>
        /// Commits the pending selection, which also refreshes the summary and FilterIsActive. It
        /// then persists the selection and redraws the user tiles without a pulse.
        /// </summary>
        private void HandleFilterSheetSubmit()
        {
            SelectedFilters = PickerSheetSelectedFilters;

            UpdateStoredFilters(SelectedFilters);

            this.UpdateUserTiles(true);
        }

        private void BuildActiveFiltersSummary()
        {
            if (SelectedFilters.NullOrEmpty())
            {
                ActiveFiltersSummary = "";
                return;
            }

            ActiveFiltersSummary = string.Join(", ", SelectedFilters.Select(filter => filter.Title));
        }

        /// <summary>
        /// Maps the stored ints back to tags by comparing each tag's enum payload as an int.
        /// Unknown stored values are dropped, and the result follows enum order, not stored order.
        /// It assigns through the SelectedFilters setter, so the summary is also rebuilt.
        /// </summary>
        public TagModel[] GetStoredFilters()
        {
            int[] storedFilters = CoreSettings.GetSelectedUserExercisesFilters();

            return SelectedFilters = storedFilters.NullOrEmpty()
                ? Array.Empty<TagModel>()
                : ExerciseContextFilters.Where(filter => storedFilters.Contains((int)filter.Payload))
                    .ToArray();
        }

        /// <summary>
        /// An empty or null selection is stored as null, not as an empty array.
        /// </summary>
        private static void UpdateStoredFilters(TagModel[] filterTags)
        {
            if (filterTags.NullOrEmpty())
            {
                CoreSettings.SetSelectedUserExercisesFilters(null);
                return;
            }

            CoreSettings.SetSelectedUserExercisesFilters(
                filterTags.Select(x => (int)x.Payload)
                    .ToArray());
        }

        /// <summary>
        /// Appends result tiles to the given header rows. Only the User context with at least one
        /// selected filter filters anything; every other case appends all of WrappedListItems.
        /// </summary>
        private List<ListItemModel> FilterList(List<ListItemModel> list)
        {
            if (SelectedFilters.NotNullAndAny() && currentContext == ExerciseSearchViewModel.ExerciseContext.User)
            {
                var exerciseFilterSelected = IsExerciseFilterSelected();
                var trainingFilterSelected = IsTrainingFilterSelected();
                var userTrainingFilterSelected = IsUserTrainingFilterSelected();

                // Exercises need the Exercise filter. A user-owned training needs the User filter,
                // and any other training needs the Training filter. A tile with any other cell
                // identifier is dropped while filtering.
                WrappedListItems.ForEach(item =>
                {
                    if ((item.CellIdentifier == TileIdentifier.Exercise.ToString()) && exerciseFilterSelected)
                    {
                        list.Add(item);
                    }
                    else if (item.CellIdentifier == TileIdentifier.ExerciseTraining.ToString())
                    {
                        var training = (ExerciseTrainingDTO)item.Data;
                        if (training.IsUserTraining && userTrainingFilterSelected)
                        {
                            list.Add(item);
                        }
                        else if (!training.IsUserTraining && trainingFilterSelected)
                        {
                            list.Add(item);
                        }
                    }
                });
            }
            else
            {
                list.AddRange(WrappedListItems);
            }

            return list;
        }

        /// <summary>
        /// Tags whose Payload is not an ExerciseContext are skipped before the cast, so other
        /// payload types never throw here. The two helpers below work the same way.
        /// </summary>
        private bool IsExerciseFilterSelected()
        {
            return SelectedFilters.Where(filter => filter.Payload is ExerciseSearchViewModel.ExerciseContext)
                .Any(filter => (ExerciseSearchViewModel.ExerciseContext)filter.Payload ==
                               ExerciseSearchViewModel.ExerciseContext.Exercise);
        }

        private bool IsTrainingFilterSelected()
        {
            return SelectedFilters.Where(filter => filter.Payload is ExerciseSearchViewModel.ExerciseContext)
                .Any(filter => (ExerciseSearchViewModel.ExerciseContext)filter.Payload ==
                               ExerciseSearchViewModel.ExerciseContext.Training);
        }

        private bool IsUserTrainingFilterSelected()
        {
            return SelectedFilters.Where(filter => filter.Payload is ExerciseSearchViewModel.ExerciseContext)
                .Any(filter => (ExerciseSearchViewModel.ExerciseContext)filter.Payload ==
                               ExerciseSearchViewModel.ExerciseContext.User);
        }
    }
}
