/*
 * Shows one football exercise training: a page header with tags and share/favorite buttons, a
 * context menu, an info tile, an optional description tile and one tile per exercise. The
 * constructor takes the training and two callbacks, and GetExerciseTrainingImpl reloads the
 * training from the service. The header is built once and then only has its button group replaced.
 * Favorite insert and delete change the local IsFavorite flag and then rebuild those buttons.
 * InitForm, OnAssociatedListItemSelected and ReloadWithUpdatedIndex each rebuild
 * SectionedListItems in the same order: info tile, then description (when present), then the
 * exercise section.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Net;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Sponsor;
using AlreTor.BLL;
using Orientation = AlreTor.BLL.Orientation;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise
{
    /// <summary>
    /// Works on the _exerciseTraining field and the shared _pageHeaderConfiguration, so the header
    /// must be built before any button refresh.
    /// </summary>
    public class ExerciseTrainingItemViewModel : ExerciseViewModel
    {
        /// <summary>
        /// Each of these expression-bodied properties creates a new ReactiveCommand every time it
        /// is read, so there is no shared command state between executions.
        /// </summary>
        public ReactiveCommand<Unit, ExerciseTrainingDTO> GetExerciseTraining =>
            ReactiveCommand.CreateFromTask<Unit, ExerciseTrainingDTO>(p => GetExerciseTrainingImpl());

        public ReactiveCommand<Unit, DBReturnStatus> InsertFavoriteTraining =>
            ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => InsertFavoriteTrainingImpl());

        public ReactiveCommand<Unit, DBReturnStatus> DeleteFavoriteTraining =>
            ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => DeleteFavoriteTrainingImpl());

        private readonly string _horizontalSpacing = "     ";
        /// <summary>
        /// Remembers the description tile's current fold state between rebuilds of the list.
        /// </summary>
        private ExpandableState descriptionExpandableState = ExpandableState.Collapsed;

        private Action<ExerciseTrainingDTO> _share;
        private Action<ExerciseTrainingDTO> _openEditTraining;
        private PageHeaderConfiguration _pageHeaderConfiguration;

        /// <summary>
        /// Set by GetDescriptionTile on every call, so it reflects the last description measured;
        /// until then it stays true.
        /// </summary>
        private bool expandDescription = true;

        /// <summary>
        /// The share and edit callbacks are only invoked through null-conditional calls, so either
        /// may be null.
        /// </summary>
        public ExerciseTrainingItemViewModel(ExerciseTrainingDTO _exercise, Action<ExerciseTrainingDTO> openEditTraining, Action<ExerciseTrainingDTO> share) : base(ExerciseSearchViewModel.ExerciseType.Football)
        {
            _share = share;
            _exerciseTraining = _exercise;
            _openEditTraining = openEditTraining;
            // Registers this instance under RuntimeID; the exercise tiles later carry the same
            // RuntimeID as UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.OB;
        }

        /// <summary>
        /// Removes the training from the user's favorites. The service message is toasted whether
        /// or not it succeeded. Only on success is IsFavorite cleared and the header buttons
        /// rebuilt, so the button shows the add variant again. Every path, including an exception,
        /// returns a freshly constructed DBReturnStatus, so callers cannot tell the outcome from
        /// the return value.
        /// </summary>
        public async Task<DBReturnStatus> DeleteFavoriteTrainingImpl()
        {
            try
            {
                // The call is keyed by training ID, the current user ID and the device ID.
                var result = await ServiceAPI.Exercise.DeleteFavoriteTraining(_exerciseTraining.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (result.IsSuccess)
                {
                    _exerciseTraining.IsFavorite = false;
                    RxInteraction.Command.ShowToast(result.MessageText);
                    UpdateHeaderButtons();
                }
                else
                {
                    RxInteraction.Command.ShowToast(result.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Mirror of DeleteFavoriteTrainingImpl: on success it sets IsFavorite and rebuilds the
        /// header buttons. The toast is shown in both branches, and exceptions are swallowed into a
        /// new DBReturnStatus.
        /// </summary>
        public async Task<DBReturnStatus> InsertFavoriteTrainingImpl()
        {
            try
            {
                var result = await ServiceAPI.Exercise.InsertFavoriteTraining(_exerciseTraining.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (result.IsSuccess)
                {
                    _exerciseTraining.IsFavorite = true;
                    RxInteraction.Command.ShowToast(result.MessageText);
                    UpdateHeaderButtons();
                }
                else
                {
                    RxInteraction.Command.ShowToast(result.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Fetches the latest training. When the response parsed, its Single item is assigned
        /// through the ExerciseTraining property. The header is then built on first load or only
        /// has its buttons refreshed on later loads. When it did not parse, the error message is
        /// toasted and nothing is assigned.
        /// </summary>
        public async Task<ExerciseTrainingDTO> GetExerciseTrainingImpl()
        {
            try
            {
                ServiceResult<ExerciseTrainingDTO> exerciseTrainingResponse = await ServiceAPI.Exercise.GetExerciseTraining(_exerciseTraining.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());

                if (exerciseTrainingResponse.Parsed)
                {
                    ExerciseTrainingDTO exerciseTrainingDto = exerciseTrainingResponse.Single;
                    ExerciseTraining = exerciseTrainingDto;

                    // Building the header on first load sets _pageHeaderConfiguration, which
                    // UpdateHeaderButtons dereferences, so an existing header only needs its
                    // button group replaced.
                    if (PageHeaderItems.NullOrEmpty())
                        InitPageHeaderItems();
                    else
                        UpdateHeaderButtons();
                }
                else RxInteraction.Command.ShowToast(exerciseTrainingResponse.Error.Message);
                // Returns the _exerciseTraining field, not the local DTO.
                return _exerciseTraining;
            }
            catch
            {
                // An exception yields a new, empty DTO with no toast.
                return new ExerciseTrainingDTO();
            }
        }

        /// <summary>
        /// Edit is offered only for the user's own training while logged in; help is always
        /// appended last.
        /// </summary>
        public override void InitContextMenu()
        {
            base.InitContextMenu();
            var ContextMenuItems = new List<ContextMenuViewModel.ItemViewModel>();

            if (_exerciseTraining.IsUserTraining && AuthorizationUtils.IsUserLoggedIn())
            {
                ContextMenuItems.Add(new ContextMenuViewModel.ItemViewModel{ 
                    Title = TXT.Get("edit_training"), 
                    Icon = IconType.Pencil, 
                    SelectAction = () => 
                        { 
                            // The edit callback runs inside RequestLoginPage1, so opening the
                            // editor goes through that login request first.
                            RequestLoginPage1(() => 
                            { 
                                _openEditTraining?.Invoke(_exerciseTraining);
                            }); 
                        } 
                });
            }
            ContextMenuItems.Add(new ContextMenuViewModel.ItemViewModel{ 
                Title = TXT.Get("help"), 
                Icon = IconType.Help_Outline, 
                SelectAction = () => { RequestHelpContent("ExerciseChildGuideTraining"); } 
            });

            // The local list shares the base member's name, so the assignment is qualified with
            // base.
            base.ContextMenuItems = ContextMenuItems;
        }

        /// <summary>
        /// Only a tap on row 1 with no section, while the description can expand, is handled here.
        /// In that case the fold state is flipped and the whole list is rebuilt.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            var expandableState = ExpandableState.Undefined;

            if (listItem.Index == 1 && listItem.Section == null && expandDescription)
            {
                // toggle expandable state of description tile
                if (descriptionExpandableState == ExpandableState.Expanded)
                {
                    // The old state becomes the tile's start state and the new state its end
                    // state. Expanded → Collapsed gives start Expanded, end Collapsed; Collapsed →
                    // Expanded gives the reverse.
                    descriptionExpandableState = ExpandableState.Collapsed;
                    expandableState = ExpandableState.Expanded;
                }
                else
                {
                    descriptionExpandableState = ExpandableState.Expanded;
                    expandableState = ExpandableState.Collapsed;
                }

                // rebuild items
                var sectionedListItems = new List<List<ListItemModel>>();
        
                // Same layout as InitForm: info tile at index 0, then the description at index 1,
                // then exercise sections.
                var headerInfoTile = GetInfoTile(0); 
                sectionedListItems.Add(new List<ListItemModel> { headerInfoTile });
                if (_exerciseTraining.Description.HasVisibleCharacters())
                {
                    sectionedListItems[0].Add(GetDescriptionTile(1, expandableState, descriptionExpandableState));
                }

                // add exercise items
                sectionedListItems.AddRange(GetExerciseTiles());

                SectionedListItems = sectionedListItems;
            }
        }
        
        /// <summary>
        /// Builds the two header tiles: the tag-cloud header and a gray content header with the
        /// exercise-child-training sponsor banner.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            var pageHeaderItems = new List<TileModel>();

            // Stored in the field so UpdateHeaderButtons can later add and remove its child
            // controls in place.
            _pageHeaderConfiguration = new TagCloudHeaderConfiguration
            {
                Title = _exerciseTraining.Name,
                SummaryTextAlignment = TextAlignment.Center,
                Tags = new string[] { _exerciseTraining.ThemeName, _exerciseTraining.UnderThemeName }
            };

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TagCloudPageHeader.ToString(),
                Extras = _pageHeaderConfiguration,
            });

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.Exercise_Child_Training)
            });

            // Runs before PageHeaderItems is published, so the configuration already holds its
            // button group when the header list is assigned.
            UpdateHeaderButtons();

            PageHeaderItems = pageHeaderItems;
        }

        /// <summary>
        /// Replaces the child control identified as "headerButtons" with a new button group built
        /// from the current favorite, login and ownership state.
        /// </summary>
        private void UpdateHeaderButtons()
        {
            // SingleOrDefault expects at most one "headerButtons" entry, which holds because every
            // call removes the old group before adding a new one.
            var existingButtonGroupConfiguration = (ButtonGroupConfiguration)_pageHeaderConfiguration.ChildControlConfigurations?.SingleOrDefault(x => x.Identifier == "headerButtons");

            bool refreshControl = true;

            if(existingButtonGroupConfiguration != null)
            {
                _pageHeaderConfiguration.ChildControlConfigurations.Remove(existingButtonGroupConfiguration);
                refreshControl = true;
            }
            
            // The remove label and filled icon are chosen only when the training is a favorite and
            // the user is logged in; otherwise the add variant shows.
            var showRemoveTraining = false;
            if(_exerciseTraining.IsFavorite && AuthorizationUtils.IsUserLoggedIn())
            {
                showRemoveTraining = true;
            }      

            // A user's own training gets only the share button; any other training also gets the
            // favorite toggle.
            if (_exerciseTraining.IsUserTraining)
            {
                _pageHeaderConfiguration.ChildControlConfigurations.Add(
                    new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.All,
                        new ButtonConfiguration()
                            .SetIdentifier("share")
                            .SetText(TXT.Get("share"))
                            .SetIconBundleResource("Share_48")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)                            
                            .SetAction(() => { _share?.Invoke(_exerciseTraining); })
                    ) { Identifier = "headerButtons" });
            }
            else
            {
                _pageHeaderConfiguration.ChildControlConfigurations.Add(
                    new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.All,
                        new ButtonConfiguration()
                            .SetIdentifier("share")
                            .SetText(TXT.Get("share"))
                            .SetIconBundleResource("Share_48")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)                            
                            .SetAction(() => { _share?.Invoke(_exerciseTraining); }),
                        new ButtonConfiguration()
                            .SetIdentifier("add_training")
                            .SetText(showRemoveTraining ? TXT.Get("remove_training") : TXT.Get("add_training"))
                            .SetIconBundleResource(showRemoveTraining ? "MO_Favorite_Filled_80" : "MO_Favorite_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo) 
                            .SetAction(() =>
                            {
                                // Insert or delete is chosen from IsFavorite at click time, not
                                // from showRemoveTraining captured at build time.
                                RequestLoginPage1(() =>
                                {
                                    // ReactiveUI's Execute returns a cold observable, so the
                                    // Subscribe call is what actually runs the command.
                                    if (!_exerciseTraining.IsFavorite)
                                        InsertFavoriteTraining.Execute().Subscribe();
                                    else
                                        DeleteFavoriteTraining.Execute().Subscribe();
                                });
                            })
                    ) { Identifier = "headerButtons" });
            }
            
            // CommitUpdates is invoked only if something has set it, so a header not yet bound to
            // a view skips the refresh.
            if (refreshControl)
                _pageHeaderConfiguration.CommitUpdates?.Invoke();
        }

        /// <summary>
        /// Builds the initial list with the description collapsed at both start and end, so it does
        /// not animate.
        /// </summary>
        public void InitForm()
        {
            var sectionedListItems = new List<List<ListItemModel>>();

            // add exercise details items
            var headerInfoTile = GetInfoTile(0);               
            var items = new List<ListItemModel>
            {
                headerInfoTile
            };
            if (_exerciseTraining.Description.HasVisibleCharacters())
            {
                items.Add(GetDescriptionTile(1, ExpandableState.Collapsed, ExpandableState.Collapsed));
            }
            sectionedListItems.Add(items);
           
            // add exercise items
            sectionedListItems.AddRange(GetExerciseTiles());

            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// Rebuilds the list with at most one exercise expanded. Tiles are matched on exercise Id,
        /// not list position. For example, index 42 with collapsed false expands the exercise whose
        /// Id is 42 and collapses every other one. The description keeps its stored state, used as
        /// both start and end, so it does not animate.
        /// </summary>
        public void ReloadWithUpdatedIndex(int index, bool collapsed)
        {
            // rebuild items
            var sectionedListItems = new List<List<ListItemModel>>();
        
            var headerInfoTile = GetInfoTile(0); 
            var items = new List<ListItemModel>
            {
                headerInfoTile
            };
            if (_exerciseTraining.Description.HasVisibleCharacters())
            {
                items.Add(GetDescriptionTile(1, descriptionExpandableState, descriptionExpandableState));
            }
            sectionedListItems.Add(items);

            // Builds the same single exercise section as GetExerciseTiles; only the per-tile
            // expanded state differs.
            if (_exerciseTraining.lExercise.NullOrEmpty() == false)
            {
                var exerciseTiles =
                    ListItemModelFactory.Wrap(new List<List<ExerciseTrainingExerciseDTO>>
                        {
                            _exerciseTraining.lExercise
                        },
                        new[] { "Øvelser" },
                        TileIdentifier.Exercise);

                exerciseTiles.Flatten().ForEach(x =>
                {
                    var exercise = (ExerciseTrainingExerciseDTO)x.Payload;
                    x.Payload = exercise;

                    ExerciseListItemTileConfiguration exerciseTileConfig;
                    exerciseTileConfig = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.chevron);

                    if (exercise.Id == index)
                    {
                        exerciseTileConfig.ExpandedState = collapsed ? ExpandableState.Collapsed : ExpandableState.Expanded;
                    }
                    else
                    {
                        exerciseTileConfig.ExpandedState = ExpandableState.Collapsed;
                    }
                    exerciseTileConfig.UnderlyingViewModelProviderId = RuntimeID;
                    exerciseTileConfig.ShowVisualClickEffect = false; 
                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = exerciseTileConfig;
                });

                sectionedListItems.AddRange(exerciseTiles);
            }

            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// Wraps lExercise as one section with one title and configures every tile with a chevron,
        /// the RuntimeID, no click effect and collapsed state. When lExercise is null or empty it
        /// returns an empty list, so AddRange adds no exercise section.
        /// </summary>
        private List<List<ListItemModel>> GetExerciseTiles()
        {
            if (_exerciseTraining.lExercise.NullOrEmpty() == false)
            {
                var exerciseTiles =
                ListItemModelFactory.Wrap(new List<List<ExerciseTrainingExerciseDTO>>
                {
                    _exerciseTraining.lExercise
                },
                    new[] {"Øvelser"},
                    TileIdentifier.Exercise);

                exerciseTiles.Flatten().ForEach(x =>
                {
                    var exercise = (ExerciseTrainingExerciseDTO) x.Payload;
                    x.Payload = exercise;

                    var exerciseTileConfig = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.chevron);
                    exerciseTileConfig.UnderlyingViewModelProviderId = RuntimeID;
                    exerciseTileConfig.ShowVisualClickEffect = false;
                    exerciseTileConfig.ExpandedState = ExpandableState.Collapsed;
                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = exerciseTileConfig;
                });

                return exerciseTiles;                
            }
            return new List<List<ListItemModel>>();
        }

        /// <summary>
        /// Builds a two-column tile: bold labels on the left and values on the right. Each optional
        /// field adds a label and a value together, so the rows line up one to one. The columns are
        /// split 0.37 to 0.63.
        /// </summary>
        private ListItemModel GetInfoTile(int index)
        {
            string year = "";
            // With several divisions only the first and last names are shown, joined by " - ". For
            // divisions X, Y, Z this gives "X - Z". With exactly one division, only its name is
            // shown. When the list is null or empty, year stays empty and its row is skipped.
            if (_exerciseTraining.lExerciseDivision?.Count > 1)
            {
                year = _exerciseTraining.lExerciseDivision?.First().Name.RemoveTrailingSlashTrim() + " - " + _exerciseTraining.lExerciseDivision?.Last().Name.RemoveTrailingSlashTrim();
            }
            else if (_exerciseTraining.lExerciseDivision?.Count == 1)
            {
                year = _exerciseTraining.lExerciseDivision?.First()?.Name.RemoveTrailingSlashTrim();
            }

            var labelSpacing = 1;
            var labelRows = new List<TextRow>();
            var textRows = new List<TextRow>();
            // Fields without visible characters add no row, so a training with only a theme yields
            // a one-row tile.
            if (year.HasVisibleCharacters())
            {
                labelRows.Add(new TextRow("Årgang".ToUpper()) {TextFontWeight = SystemFontWeight.Bold, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
                textRows.Add(new TextRow(year ?? "") {TextFontWeight = SystemFontWeight.Regular, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
            }
            if (_exerciseTraining.ThemeName.HasVisibleCharacters())
            {
                labelRows.Add(new TextRow("Tema".ToUpper()) {TextFontWeight = SystemFontWeight.Bold, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
                textRows.Add(new TextRow(_exerciseTraining.ThemeName) {TextFontWeight = SystemFontWeight.Regular, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
            }            
            if (_exerciseTraining.UnderThemeName.HasVisibleCharacters())
            {
                labelRows.Add(new TextRow("Undertema".ToUpper()) { TextFontWeight = SystemFontWeight.Bold, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing });
                textRows.Add(new TextRow(_exerciseTraining.UnderThemeName) { TextFontWeight = SystemFontWeight.Regular, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing });
            }
            if (_exerciseTraining.Week.HasVisibleCharacters())
            {
                labelRows.Add(new TextRow("Udgivelsesdato".ToUpper()) {TextFontWeight = SystemFontWeight.Bold, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
                textRows.Add(new TextRow(_exerciseTraining.Week) {TextFontWeight = SystemFontWeight.Regular, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, LineSpacing = labelSpacing});
            }
            
            return new ListItemModel
            {
                Title = "",
                Index = index,
                IndexPath =  IndexPath.FromRow(index),
                Payload = "",
                CellIdentifier = TileIdentifier.TextRowListItem.ToString(),
                Extras = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
                {
                    ShowVisualClickEffect = false, 
                    ScaleFontSize = true,
                    LeftTextRows = labelRows.ToArray(), 
                    RightTextRows = textRows.ToArray(),
                    ColumnWeights = (0.37f,0.63f)
                }
            };
        }

        /// <summary>
        /// The payload and web content both come from Description. Callers only call this when the
        /// description has visible characters.
        /// </summary>
        private ListItemModel GetDescriptionTile(int index, ExpandableState startExpandedState, ExpandableState endExpandedState)
        {
            // For example, a 200-character description can expand, while one of 135 characters or
            // fewer cannot. This also gates the tap handling in OnAssociatedListItemSelected.
            expandDescription = _exerciseTraining.Description.Length > 135;

            return new ListItemModel
            {
                Title = TXT.Get("description"),
                Index = index,
                IndexPath =  IndexPath.FromRow(index),
                Payload =  _exerciseTraining.Description,
                CellIdentifier = TileIdentifier.FoldOutTextListItem.ToString(),
                ShowVisualClickEffect = false,
                Extras = new ListItemFoldOutTextConfiguration
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    StartExpandedState = startExpandedState,
                    EndExpandedState = endExpandedState,
                    WebContent = WebContent.FromSource(_exerciseTraining.Description),
                    CanExpand = expandDescription
                }
            };
        }

        /// <summary>
        /// Builds a gray plain list-item tile with the same fixed section title used for the
        /// exercise section, in the group-title font size at semibold weight.
        /// </summary>
        private ListItemModel GetTitleTile(int index)
        {
            return new ListItemModel
            {
                Title = "Øvelser",
                Index = index,
                IndexPath =  IndexPath.FromRow(index),
                Payload = "",
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleFontSize =  StyleManager.AppFont.GroupTitle.Size,
                    TitleFontWeight = MontserratFontWeight.SemiBold

                }
            };
        }
    }
}
