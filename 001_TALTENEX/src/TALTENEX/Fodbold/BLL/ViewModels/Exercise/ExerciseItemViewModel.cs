/*
 * Drives the detail screen for one exercise: the constructor loads the exercise and the user's
 * trainings from the service, then builds a page header and a list of content tiles from the
 * returned ExerciseDTO. Header action buttons let the user share the exercise and either toggle it
 * as a favorite (futsal) or pick trainings to add it to, through a picker sheet whose choices call
 * the insert and delete commands. Those commands update Exercise in place (IsFavorite,
 * lAddedTrainingIds) and rebuild the header buttons so icon and text follow the new state.
 * InitForm must run after Exercise is loaded, since every tile reads from it.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Net;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Orientation = AlreTor.BLL.Orientation;


namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise
{
    /// <summary>
    /// View model for a single exercise page; it registers itself with ViewModelProvider under its
    /// RuntimeID when constructed.
    /// </summary>
    public class ExerciseItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Id taken from the DTO passed to the constructor; every later service load uses it rather
        /// than the passed object.
        /// </summary>
        private readonly int _exerciseId;
        /// <summary>
        /// Raw result of the last user-training fetch, kept alongside the ExerciseTrainingDTO
        /// entries extracted from it.
        /// </summary>
        private List<UserExerciseTrainingDTO> _userExerciseTraining;
        /// <summary>
        /// Compared with ExerciseType.Futsal to choose which training list the service returns.
        /// </summary>
        private readonly ExerciseSearchViewModel.ExerciseType _exerciseType;
        /// <summary>
        /// Only the Id of the incoming DTO is used; the full exercise replaces it once the service
        /// call completes.
        /// </summary>
        public ExerciseItemViewModel(ExerciseDTO exercise)
        {
            _exerciseId = exercise.Id;
            // GetExerciseFromId is async void, so the constructor continues at its first await and
            // Exercise may still be null when the object is registered and returned.
            GetExerciseFromId();
            // Makes this instance reachable by RuntimeID for code that looks view models up
            // through the provider.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.OB;
        }
        private ExerciseDTO _exercise;
        public ExerciseDTO Exercise
        {
            get => _exercise;
            set => this.RaiseAndSetIfChanged(ref _exercise, value);
        }

        /// <summary>
        /// Trainings the user owns, filled by GetListOfUsersExerciseTrainingImpl; read by the
        /// picker and by the insert call, which sends its count.
        /// </summary>
        private readonly List<ExerciseTrainingDTO> _exerciseTrainings = new List<ExerciseTrainingDTO>();

        /// <summary>
        /// Selected index handed to the picker sheet: 0 when the exercise is a favorite, otherwise
        /// -3.
        /// </summary>
        private int _selectedFavoritIndex = -3;

        /// <summary>
        /// Runs after the login check from the add-exercise header button; futsal exercises toggle
        /// favorite directly, others open a picker of trainings.
        /// </summary>
        private void PickExerciseTraining()
        {
            // Futsal exercises have no training picker, so the button acts as a plain favorite
            // toggle.
            if (Exercise.IsFutsal)
            {
                if (Exercise.IsFavorite)
                {
                    DeleteFavoriteExercise.Execute(Exercise.Id);
                }
                else
                {
                    InsertFavoriteExercise.Execute(Exercise.Id);
                }
            }
            else
            {
                // One picker row per entry of ExerciseTrainingsPickerValues; the first row is
                // always the synthetic entry with ID -1.
                var items = new List<PickerSheetListItemModel>();

                ExerciseTrainingsPickerValues.ForEach(pickerValue =>
                    {
                        items.Add(new PickerSheetListItemModel
                        {
                            Title = pickerValue.Name,
                            Payload = pickerValue,
                            ShowSelected = Exercise.lAddedTrainingIds.Contains(pickerValue.ID),
                            ItemSelected = selectedItem =>
                            {
                                // The picker hands back the row model, and the DTO is recovered
                                // from its Payload.
                                var item = (PickerSheetListItemModel)selectedItem;
                                var et = (ExerciseTrainingDTO)item.Payload;

                                // Positive IDs are real trainings and toggle membership; the
                                // synthetic entry with ID -1 falls through to the favorite branch.
                                if (et.ID > 0)
                                {
                                    if (item.ShowSelected)
                                    {
                                        // A selected row means the exercise is already in this
                                        // training, so tapping removes it.
                                        DeletetTrainingExercise.Execute(et.ID);
                                    }
                                    else
                                    {
                                        InsertTrainingExercise.Execute(et.ID);
                                    }
                                }
                                else
                                {
                                    // The synthetic row toggles favorite status based on
                                    // Exercise.IsFavorite, not on the row's ShowSelected.
                                    if (Exercise.IsFavorite)
                                    {
                                        DeleteFavoriteExercise.Execute(Exercise.Id);
                                    }
                                    else
                                    {
                                        // InsertFavoriteExerciseImpl ignores its argument and
                                        // sends Exercise.Id, so passing et.ID (-1 here) does not
                                        // change which exercise is marked.
                                        InsertFavoriteExercise.Execute(et.ID);
                                    }

                                }
                            }
                        });
                    });

                // Recomputed on each opening so the selection reflects the latest favorite state.
                _selectedFavoritIndex = Exercise.IsFavorite ? 0 : -3;

                RequestPickerSheet(TXT.Get("add_exercise"), items.ToArray(), _selectedFavoritIndex);
            }
        }

        /// <summary>
        /// Action of the futsal favorite button; flips state through the same commands the picker
        /// uses.
        /// </summary>
        private void UpdateFavoriteExercise()
        {
            if (Exercise.IsFavorite)
            {
                DeleteFavoriteExercise.Execute(Exercise.Id);
            }
            else
            {
                InsertFavoriteExercise.Execute(Exercise.Id);
            }
        }

        /// <summary>
        /// Set by the view; invoked by the formation button only when the exercise has an image
        /// URL.
        /// </summary>
        public Action OpenFormationImage { get; set; }
        /// <summary>
        /// Set by the view; the share header button passes it the current exercise.
        /// </summary>
        public Action<ExerciseDTO> Share { get; set; }

        /// <summary>
        /// Builds a new list on every read: the synthetic "Min øvelsesbank" entry with ID -1 first,
        /// then the loaded trainings.
        /// </summary>
        public List<ExerciseTrainingDTO> ExerciseTrainingsPickerValues
        {
            get
            {
                var newValue = new ExerciseTrainingDTO
                {
                    Name = "Min øvelsesbank",
                    ID = -1
                };

                // With 2 loaded trainings the array has length 3: index 0 holds the synthetic
                // entry and CopyTo fills indexes 1 and 2.
                var n = new ExerciseTrainingDTO[1 + _exerciseTrainings.Count];
                n[0] = newValue;
                _exerciseTrainings.CopyTo(n, 1);

                return n.ToList();
            }
        }

        /// <summary>
        /// Each read of this property creates a new command around GetExerciseImpl.
        /// </summary>
        public ReactiveCommand<Unit, ExerciseDTO> GetExercise => ReactiveCommand.CreateFromTask((Unit _) => GetExerciseImpl());
        /// <summary>
        /// Loads the exercise, then the user's trainings, then the header; on failure it shows a
        /// toast and returns whatever Exercise held before.
        /// </summary>
        public async Task<ExerciseDTO> GetExerciseImpl()
        {
            try
            {
                IsBusy = true;
                // Identifies the request by exercise id, current user id and device id.
                var result = await ServiceAPI.Exercise.GetExercise(_exerciseId, Lib.AppResources.GetCurrentUserID(), Lib.AppResources.GetDeviceID());

                // On success the single returned DTO replaces Exercise, raising change
                // notification through RaiseAndSetIfChanged.
                if (result.Parsed)
                {
                    var exercise = result.Single;
                    Exercise = exercise;
                    // Trainings are awaited before the header is built so the picker has data when
                    // the add button is first used.
                    await GetListOfUsersExerciseTraining.Execute();
                    // Builds the header once; later successful loads only pass through the base
                    // call.
                    InitPageHeaderItems();
                }
                else
                {
                    RxInteraction.Command.ShowToast(result.Error.Message);
                }

                // IsBusy is cleared on both the parsed and the error path before returning.
                IsBusy = false;
                return Exercise;
            }
            catch
            {
                // Any exception clears the busy flag and yields an empty ExerciseDTO instead of
                // the current one.
                IsBusy = false;
                return new ExerciseDTO();
            }
        }


        /// <summary>
        /// Each read of this property creates a new command around
        /// GetListOfUsersExerciseTrainingImpl.
        /// </summary>
        public ReactiveCommand<Unit, List<UserExerciseTrainingDTO>> GetListOfUsersExerciseTraining => ReactiveCommand.CreateFromTask((Unit _) => GetListOfUsersExerciseTrainingImpl());
        /// <summary>
        /// Fetches the user's training items and extracts the ExerciseTrainingDTO ones; on an
        /// exception it returns an empty list and leaves the stored lists untouched.
        /// </summary>
        private async Task<List<UserExerciseTrainingDTO>> GetListOfUsersExerciseTrainingImpl()
        {
            try
            {
                // The last argument asks for futsal trainings when _exerciseType is Futsal.
                var result = await ServiceAPI.Exercise.GetListOfUsersExerciseTraining(
                    Lib.AppResources.GetCurrentUserID(), Lib.AppResources.GetDeviceID(),
                    _exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal);

                // An unparsed response is treated as an empty list, so the field is non-null after
                // this line.
                _userExerciseTraining = result.Parsed ? result.List : new List<UserExerciseTrainingDTO>();

                if (_userExerciseTraining.NotNullAndAny())
                {
                    // Entries are appended to _exerciseTrainings without clearing it first, so
                    // each run adds what it finds.
                    _userExerciseTraining.ForEach(x =>
                    {
                        // Item is reserialized to JSON so it can be read back as the concrete DTO
                        // type.
                        var itemString = x.Item.ToJson();

                        // Only ItemType 3 items are kept; other item types are skipped.
                        if (x.ItemType == 3) //ExerciseTrainingDTO
                        {
                            _exerciseTrainings.Add(JsonConvert.DeserializeObject<ExerciseTrainingDTO>(itemString));
                        }
                    });
                }

                return _userExerciseTraining;
            }
            catch
            {
                return new List<UserExerciseTrainingDTO>();
            }
        }

        /// <summary>
        /// Each read creates a new command; its int parameter is the training id.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> InsertTrainingExercise => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(InsertTrainingExerciseImpl);
        /// <summary>
        /// Marks Exercise.Id as a favorite for the current user; the trainingId parameter is not
        /// used.
        /// </summary>
        private async Task<DBReturnStatus> InsertFavoriteExerciseImpl(int trainingId)
        {
            try
            {
                var result = await ServiceAPI.Exercise.InsertFavoriteExercise(Exercise.Id, Lib.AppResources.GetCurrentUserID(),
                    Lib.AppResources.GetDeviceID());

                // The property pattern is false for a null result as well as for a failure, so
                // IsFavorite only changes on confirmed success.
                if (result is { IsSuccess: true })
                {
                    Exercise.IsFavorite = true;
                    // Rebuilds the header buttons so the favorite icon and text follow the new
                    // state.
                    UpdatePageHeaderActionButtons(GetPageHeaderActionButtons());
                }

                // The service message is shown whether or not the call succeeded.
                RxInteraction.Command.ShowToast(result.MessageText);

                return result;
            }
            catch
            {
                // Exceptions, including a null result reaching MessageText, yield an empty
                // DBReturnStatus.
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Each read creates a new command wrapping InsertFavoriteExerciseImpl.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> InsertFavoriteExercise => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(InsertFavoriteExerciseImpl);

        /// <summary>
        /// Unlike the insert, this call sends the exerciseId argument it receives.
        /// </summary>
        private async Task<DBReturnStatus> DeleteFavoriteExerciseImpl(int exerciseId)
        {
            try
            {
                var result = await ServiceAPI.Exercise.DeleteFavoriteExercise(exerciseId, Lib.AppResources.GetCurrentUserID(),
                    Lib.AppResources.GetDeviceID());

                if (result is { IsSuccess: true })
                {
                    // Mirrors the insert: IsFavorite is cleared and the header buttons are rebuilt
                    // only on success.
                    Exercise.IsFavorite = false;
                    UpdatePageHeaderActionButtons(GetPageHeaderActionButtons());
                }

                RxInteraction.Command.ShowToast(result.MessageText);

                return result;
            }
            catch
            {
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Each read creates a new command wrapping DeleteFavoriteExerciseImpl.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> DeleteFavoriteExercise => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(DeleteFavoriteExerciseImpl);

        /// <summary>
        /// Each read creates a new command wrapping DeletetTrainingExerciseImpl.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> DeletetTrainingExercise =>
            ReactiveCommand.CreateFromTask<int, DBReturnStatus>(DeletetTrainingExerciseImpl);

        /// <summary>
        /// Adds the current exercise to the training whose id is given.
        /// </summary>
        private async Task<DBReturnStatus> InsertTrainingExerciseImpl(int trainingId)
        {
            try
            {
                var deviceId = Lib.AppResources.GetDeviceID();
                // The third argument is the number of loaded trainings, for example 4 when the
                // user owns four trainings.
                var result = await ServiceAPI.Exercise.InsertTrainingExercise(trainingId, Exercise.Id, _exerciseTrainings.Count,
                    deviceId);

                // Recording the id keeps the picker's ShowSelected state correct the next time it
                // opens.
                if (result.IsSuccess)
                {
                    Exercise.lAddedTrainingIds.Add(trainingId);
                }

                RxInteraction.Command.ShowToast(result.MessageText);

                return result;
            }
            catch
            {
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Removes the current exercise from the given training, holding IsBusy for the duration of
        /// the call.
        /// </summary>
        public async Task<DBReturnStatus> DeletetTrainingExerciseImpl(int id)
        {
            IsBusy = true;
            try
            {
                var deviceId = Lib.AppResources.GetDeviceID();
                var result = await ServiceAPI.Exercise.DeleteTrainingExercise(id, Exercise.Id, deviceId);

                if (result.IsSuccess)
                {
                    // Removing the id makes the row show as unselected on the next picker opening.
                    Exercise.lAddedTrainingIds.Remove(id);
                    RxInteraction.Command.ShowToast(result.MessageText);

                    IsBusy = false;
                }
                else
                {
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(result.MessageText);
                }

                // Callers receive a new DBReturnStatus on every path rather than the service
                // result.
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Builds the two header tiles once and assigns them last, so the early return skips
        /// rebuilding on later loads.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            // PageHeaderItems is only assigned at the end, so a non-null value means the header
            // already exists.
            if (PageHeaderItems != null) return;

            var listItems = new List<TileModel>();

            // The tag cloud shows the exercise name as title with its theme and sub-theme as tags;
            // it is stored both on the view model and in the first tile.
            PageHeaderConfiguration = new TagCloudHeaderConfiguration()
            {
                Title = Exercise.Name,
                SummaryTextAlignment = TextAlignment.Center,
                Tags = new []
                {
                    Exercise.ThemeName,
                    Exercise.UnderThemeName
                },
                Identifier = TileIdentifier.TagCloudPageHeader.ToString()
            };

            listItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TagCloudPageHeader.ToString(),
                Extras = PageHeaderConfiguration
            });

            // Second tile is a content header carrying the exercise sponsor banner.
            listItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.Exercise_Child_Training)
            });

            // Buttons are set before PageHeaderItems so they are in place when the header appears.
            UpdatePageHeaderActionButtons(GetPageHeaderActionButtons());

            PageHeaderItems = listItems;
        }

        /// <summary>
        /// Always returns two buttons: share, then either a favorite toggle (futsal) or an
        /// add-exercise button; called again after each favorite change.
        /// </summary>
        private ButtonConfiguration[] GetPageHeaderActionButtons()
        {
            return new[]
            {
                new ButtonConfiguration()
                    .SetIdentifier("share")
                    .SetText(TXT.Get("share"))
                    .SetIconBundleResource("Share_48")
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetAction(() =>
                    {
                        // Uses the backing field, so the exercise current at tap time is shared,
                        // and does nothing if no Share handler is set.
                        Share?.Invoke(_exercise);
                    }),
                Exercise.IsFutsal ? 
                    new ButtonConfiguration()
                        .SetIdentifier("toggle_favorite")
                        .SetText(Exercise.IsFavorite ? TXT.RemoveFromFavorites : TXT.AddToFavorites)
                        .SetIconBundleResource(Exercise.IsFavorite ? "MO_Favorite_Filled_80" : "MO_Favorite_80")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(UpdateFavoriteExercise) :
                    new ButtonConfiguration()
                        .SetIdentifier("add_exercise")
                        .SetText(TXT.Get("add_exercise"))
                        .SetIconBundleResource("Practice_80")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() =>
                        {
                            // The picker only opens through the callback RequestLoginPage1 is
                            // given.
                            RequestLoginPage1(() =>
                            {
                                PickExerciseTraining();
                            });
                        })
            };
        }

        /// <summary>
        /// Replaces the context menu with a single help entry that opens the exercise guide
        /// content.
        /// </summary>
        public override void InitContextMenu()
        {
            base.InitContextMenu();

            ContextMenuItems = new List<ContextMenuViewModel.ItemViewModel>()
            {
                new()
                {
                    Title = TXT.Get("help"),
                    Icon = IconType.Help_Outline,
                    SelectAction = () =>
                    {
                        RequestHelpContent("ExerciseChildGuideExercise");
                    }
                }
            };
        }

        /// <summary>
        /// Builds the content list; Exercise must already be loaded. As async void, exceptions are
        /// not returned to the caller.
        /// </summary>
        public async void InitForm()
        {
            var listItem = new List<ListItemModel>();


            // The YouTube frame base URL is initialized once, behind a spinner, before any video
            // tile is created.
            if (!YouTubeVideoUtils.HasSelfHostedYouTubeVideoFrameBaseUrl)
            {
                ShowHudSpinner();
                await YouTubeVideoUtils.InitializeSelfHostedYouTubeVideoFrameBaseUrl();
                DismissHud();
            }

            // Only text fields with visible characters get a tile; the info tile is always added.
            if (Exercise.VideoUrl.HasVisibleCharacters())
            {
                var nVideoModel = GetVideoTile(0);
                listItem.Add(nVideoModel);
            }

            // Indexes are fixed per tile kind, so a skipped tile leaves a gap, e.g. no video means
            // the list starts at index 2.
            var infoTile = GetInfoTile(2);
            listItem.Add(infoTile);

            if (Exercise.FocusPoints.HasVisibleCharacters())
            {
                var focusTile = GetFocusTile(3);
                listItem.Add(focusTile);
            }

            if (Exercise.Differentiation.HasVisibleCharacters())
            {
                var diffTile = GetDifferentieringTile(4);
                listItem.Add(diffTile);
            }

            if (Exercise.Description.HasVisibleCharacters())
            {
                var descTile = GetDescriptionTile(5);
                listItem.Add(descTile);
            }

            if (Exercise.CompetitionDescription.HasVisibleCharacters())
            {
                var descTile = GetCompetitionDesciptionTile(6);
                listItem.Add(descTile);
            }

            // Web contents are measured at the list-item width before the list is published, so
            // tiles arrive already sized.
            await new WebContentLoader()
                .SetWebContentItems(listItem.GetWebContents())
                .SetMeasuringWidth(StyleManager.Dimension.HtmlDimensionsMeasuringWidth.ListItemWebTileView)
                .Start();

            // Assigning FlatListItems publishes the finished list; nothing is shown until loading
            // completes.
            FlatListItems = listItem;



        }

        /// <summary>
        /// Fire-and-forget wrapper so the constructor can start the load without awaiting it.
        /// </summary>
        private async void GetExerciseFromId()
        {
            await GetExercise.Execute();
        }

        /// <summary>
        /// Competition tile: web content without click effect; links open externally.
        /// </summary>
        private ListItemModel GetCompetitionDesciptionTile(int index)
        {
            return new ListItemModel
            {
                Title = "Konkurrence",
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = WebContent.FromSource(Exercise.CompetitionDescription),
                CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
                Extras = new ListItemWebTileConfiguration
                {
                    RenderStatic = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleFontSize = 14,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    SubtitleLineSpacing = 5,
                    ShowVisualClickEffect = false,
                    OpenLinkExternal = true
                }
            };
        }

        /// <summary>
        /// Description tile differs from the other web tiles by a black title, the stack aligned
        /// under the label and a click effect.
        /// </summary>
        private ListItemModel GetDescriptionTile(int index)
        {
            return new ListItemModel
            {
                Title = "Beskrivelse",
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = WebContent.FromSource(Exercise.Description),
                CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
                Extras = new ListItemWebTileConfiguration
                {
                    RenderStatic = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleFontSize = 14,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    SubtitleLineSpacing = 5,
                    AlignBaseStackViewUnderLabel = true,
                    ShowVisualClickEffect = true,
                    OpenLinkExternal = true
                }
            };
        }

        /// <summary>
        /// Variations tile built from Differentiation, styled like the focus tile.
        /// </summary>
        private ListItemModel GetDifferentieringTile(int index)
        {
            return new ListItemModel
            {
                Title = "Variationer",
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = WebContent.FromSource(Exercise.Differentiation),
                CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
                Extras = new ListItemWebTileConfiguration
                {
                    RenderStatic = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleFontSize = 14,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    ShowVisualClickEffect = false,
                    OpenLinkExternal = true
                }
            };
        }

        /// <summary>
        /// Focus-points tile built from FocusPoints; no click effect, external links.
        /// </summary>
        private ListItemModel GetFocusTile(int index)
        {
            return new ListItemModel
            {
                Title = "Fokuspunkter",
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = WebContent.FromSource(Exercise.FocusPoints),
                CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
                Extras = new ListItemWebTileConfiguration
                {
                    RenderStatic = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleFontSize = 14,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    ShowVisualClickEffect = false,
                    OpenLinkExternal = true
                }
            };
        }

        /// <summary>
        /// Builds a two-column table of key facts plus a button to view the formation image.
        /// </summary>
        private ListItemModel GetInfoTile(int index)
        {
            string aldersgruppe = "";

            // Several divisions give "first - last", one gives that name alone, and none or a null
            // list leaves the string empty so its row is skipped.
            if (Exercise.lExerciseDivision?.Count > 1)
            {
                aldersgruppe = $"{Exercise.lExerciseDivision?.First().Name.RemoveTrailingSlashTrim()} - {Exercise.lExerciseDivision?.Last().Name.RemoveTrailingSlashTrim()}";
            }
            else if (Exercise.lExerciseDivision?.Count == 1)
            {
                aldersgruppe = $"{Exercise.lExerciseDivision?.First()?.Name.RemoveTrailingSlashTrim()}";
            }

            // Shared by every row so left labels and right values line up.
            int lineSpacing = 1;

            var leftItems = new List<TextRow>();
            var rightItems = new List<TextRow>();

            // Each fact adds one row to both lists at once, so left and right stay paired by
            // position.
            if (Exercise.MinuteMin > 0)
            {
                leftItems.Add(new TextRow("Tid")
                {
                    TextFontWeight = SystemFontWeight.Bold,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });

                // MinuteMin 10 with MinuteMax 15 gives "10 - 15 minutter"; with MinuteMax 0 it
                // gives "10 minutter".
                rightItems.Add(new TextRow($"{Exercise.MinuteMin}{(Exercise.MinuteMax > 0 ? " - " + Exercise.MinuteMax : "")} minutter")
                {
                    TextFontWeight = SystemFontWeight.Regular,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });
            }

            if (aldersgruppe.HasVisibleCharacters())
            {
                leftItems.Add(new TextRow("Årgang")
                {
                    TextFontWeight = SystemFontWeight.Bold,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });

                rightItems.Add(new TextRow(aldersgruppe ?? "")
                {
                    TextFontWeight = SystemFontWeight.Regular,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });
            }

            if (Exercise.PlayerMin > 0)
            {
                leftItems.Add(new TextRow("Antal")
                {
                    TextFontWeight = SystemFontWeight.Bold,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });

                // Same pattern without a unit: PlayerMin 8 and PlayerMax 12 give "8 - 12",
                // PlayerMax 0 gives "8".
                rightItems.Add(new TextRow($"{Exercise.PlayerMin}{(Exercise.PlayerMax > 0 ? " - " + Exercise.PlayerMax : "")}")
                {
                    TextFontWeight = SystemFontWeight.Regular,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });
            }

            // Only FieldWidth is checked; width 20 and length 30 show "20 X 30 meter".
            if (Exercise.FieldWidth > 0)
            {
                leftItems.Add(new TextRow("Banestørrelse")
                {
                    TextFontWeight = SystemFontWeight.Bold,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });

                rightItems.Add(new TextRow($"{Exercise.FieldWidth} X {Exercise.FieldLength} meter")
                {
                    TextFontWeight = SystemFontWeight.Regular,
                    TextSize = StyleManager.AppFont.BodySmall.Size,
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                    LineSpacing = lineSpacing
                });
            }

            // Labels take 37% of the width and values 63%.
            var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
            {
                ScaleFontSize = true,
                ShowVisualClickEffect = false,
                ColumnWeights = (0.37f, 0.63f),
                LeftTextRows = leftItems.ToArray(),
                RightTextRows = rightItems.ToArray(),
            };

            var listItemTileConfigurationButton = new ButtonConfiguration()
                .SetIdentifier("formation")
                .SetText("Se opstilling af øvelse")
                .SetIconBundleResource("Formation_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetButtonAction(ip =>
                {
                    // An image URL with visible characters opens the formation view; otherwise a
                    // toast says no formation is attached.
                    if (Exercise.ImageFileUrl != null && Exercise.ImageFileUrl.HasVisibleCharacters())
                    {
                        OpenFormationImage?.Invoke();
                    }
                    else
                    {
                        ShowToast("Der er ikke vedhæftet nogen opstilling på øvelsen");
                    }
                });

            // The formation button sits in a horizontal icon-button group anchored to the tile's
            // bottom, separated by a top edge.
            listItemTileConfiguration.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.TopEdge, listItemTileConfigurationButton.ToNewArray());

            var listItemModel = new ListItemModel
            {
                Title = "",
                Index = index,
                IndexPath = IndexPath.FromRow(index),
                Payload = "",
                CellIdentifier = TileIdentifier.TextRowListItem.ToString(),
                Extras = listItemTileConfiguration
            };

            // Set after the model exists because the model and its configuration refer to each
            // other.
            listItemTileConfiguration.BottomAnchoredButtonGroupConfiguration.Payload = listItemModel;

            return listItemModel;
        }

        /// <summary>
        /// Video tile whose payload is the raw VideoUrl, shown on a transparent tile over the gray
        /// cell background.
        /// </summary>
        private ListItemModel GetVideoTile(int index)
        {
            var config = new ListItemTileConfiguration(TileIdentifier.ExerciseWebView)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                TileBackgroundColor = ColorInfo.Transparent
            };

            var listItemModel = new ListItemModel
            {
                Payload = Exercise.VideoUrl,
                CellIdentifier = TileIdentifier.ExerciseWebView.ToString(),
                TileConfiguration = config,
                Index = index,
                IndexPath = IndexPath.FromRow(index)
            };

            return listItemModel;
        }
    }
}
