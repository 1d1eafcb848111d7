/*
 * View model for a screen that creates a new training session or edits an existing one, built on
 * ExerciseViewModel with the Football exercise type. The constructor used picks the mode: the
 * create constructor stores only a creation callback, while the edit constructor stores the
 * training, its name and the callbacks for adding, deleting and sorting exercises. ShowTiles
 * builds the list sections: the search form, then the training's exercise tiles in edit mode, then
 * a button section. The buttons and delete icons run reactive commands that call
 * ServiceAPI.Exercise and report the outcome as a toast. After a successful edit, the commands
 * re-fetch the training through GetExerciseTraining, which rebuilds the tiles and clears IsBusy.
 * InitForms is the entry point that draws the tiles and starts loading divisions, themes and
 * sub-themes.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise
{
    public class ExerciseCreateAndEditTrainingViewModel : ExerciseViewModel
    {
        private string _searchResultUpdated;
        /// <summary>
        /// Called by CreateTrainingImpl with the freshly fetched training, once the insert and the
        /// follow-up fetch have both succeeded.
        /// </summary>
        private Action<ExerciseTrainingDTO> _didCreateTraining;
        /// <summary>
        /// Called by the edit-mode "add exercise" button with the current training.
        /// </summary>
        private Action<ExerciseTrainingDTO> _addExercises;
        /// <summary>
        /// Called only after the server confirms that the training was deleted.
        /// </summary>
        private Action _deleteExercises;
        /// <summary>
        /// Called by the edit-mode sort button; the new order comes back through ItemsToBeSorted.
        /// </summary>
        private Action _sortExerciseTrainings;
        /// <summary>
        /// Its order sets the priorities written by UpdateTrainingExercisePriorityImpl, so it must
        /// be filled before that command runs.
        /// </summary>
        public List<SortableItem> ItemsToBeSorted { get; set; }

        /// <summary>
        /// Each of these is an expression-bodied property, so every read creates a new
        /// ReactiveCommand; each button action therefore executes its own command instance. The
        /// DBReturnStatus these commands produce is always newly constructed, whatever the outcome;
        /// the user sees the actual result as a toast.
        /// </summary>
        public ReactiveCommand<Unit, DBReturnStatus> CreateTraining => ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => { return CreateTrainingImpl(); });
        public ReactiveCommand<Unit, DBReturnStatus> UpdateTraining => ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => { return UpdateTrainingImpl(); });
        public ReactiveCommand<Unit, DBReturnStatus> DeleteTraining => ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => { return DeleteTrainingImpl(); });
        /// <summary>
        /// Takes a training ID and reloads that training. The other commands run it after a
        /// successful change to refresh the screen and clear IsBusy.
        /// </summary>
        public ReactiveCommand<int, ExerciseTrainingDTO> GetExerciseTraining => ReactiveCommand.CreateFromTask<int, ExerciseTrainingDTO>(p => { return GetExerciseTrainingImpl(p); });

        /// <summary>
        /// Takes the ID of one exercise in the training; the delete icon on each exercise tile runs
        /// it.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> DeletetTrainingExercise => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(p => { return DeletetTrainingExerciseImpl(p); });
        public ReactiveCommand<Unit, DBReturnStatus> UpdateTrainingExercisePriority => ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(p => { return UpdateTrainingExercisePriorityImpl(); });

        private string _noDataDescriptionText = "Ingen data at vise";
        /// <summary>
        /// Edit-mode constructor. It seeds TextInput with the training's name so the form opens
        /// pre-filled. It registers the instance with ViewModelProvider under RuntimeID, the same
        /// ID the button tile passes as UnderlyingViewModelProviderId.
        /// </summary>
        public ExerciseCreateAndEditTrainingViewModel(ExerciseTrainingDTO exerciseTraining, Action<ExerciseTrainingDTO> addExercises, Action deleteExercises, Action sortExerciseTrainings) : base(ExerciseSearchViewModel.ExerciseType.Football)
        {
            _sortExerciseTrainings = sortExerciseTrainings;
            _deleteExercises = deleteExercises;
            FillOutForm = true;
            _exerciseTraining = exerciseTraining;
            _addExercises = addExercises;
            TextInput = exerciseTraining.Name;
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }
        /// <summary>
        /// Create-mode constructor; it stores only the creation callback before registering with
        /// ViewModelProvider.
        /// </summary>
        public ExerciseCreateAndEditTrainingViewModel(Action<ExerciseTrainingDTO> didCreateTraining) : base(ExerciseSearchViewModel.ExerciseType.Football)
        {
            _didCreateTraining = didCreateTraining;
            ViewModelProvider.Instance.Set(RuntimeID, this);

        }
        /// <summary>
        /// Saves the name and the selected division, theme and sub-theme, together with the current
        /// user and device IDs. Invalid input returns early, before IsBusy is set. On success
        /// IsBusy stays set until the refresh through GetExerciseTraining clears it. On failure or
        /// an exception it is cleared here.
        /// </summary>
        public async Task<DBReturnStatus> UpdateTrainingImpl()
        {
            if (VerifyInputs() == false)
            {
                return new DBReturnStatus();
            }
            IsBusy = true;
            try
            {
                var response = await ServiceAPI.Exercise.UpdateTraining(TextInput, _exerciseTraining.ID, SelectedExerciseDivison.ID, SelectedExerciseTheme.ID, SelectedExerciseSubTheme.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (response.IsSuccess)
                {
                    RxInteraction.Command.ShowToast(response.MessageText);
                    await GetExerciseTraining.Execute(_exerciseTraining.ID);
                }
                else
                {
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(response.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Gives each item in ItemsToBeSorted a priority matching its 1-based position. For
        /// example, items with IDs 7, 4, 9 send (7,1), (4,2), (9,3). All requests run at the same
        /// time, and only the first result decides which toast appears and whether a refresh
        /// follows.
        /// </summary>
        public async Task<DBReturnStatus> UpdateTrainingExercisePriorityImpl()
        {

            IsBusy = true;
            try
            {
                var tasks = new List<Task<DBReturnStatus>>();
                int priority = 1;

                foreach (SortableItem x in ItemsToBeSorted)
                {
                    tasks.Add(DoWorkAsync(x.Id, priority));
                    priority++;
                }
                DBReturnStatus dBReturnStatus = new DBReturnStatus();
                // If any request throws, this await throws and the catch clears IsBusy. An empty
                // ItemsToBeSorted gives an empty array, so First() throws and the same catch
                // handles it.
                var results = await Task.WhenAll(tasks);
                dBReturnStatus = results.First();
                if (dBReturnStatus.IsSuccess)
                {
                    RxInteraction.Command.ShowToast(dBReturnStatus.MessageText);
                    await GetExerciseTraining.Execute(_exerciseTraining.ID);
                }
                else
                {
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(dBReturnStatus.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Sends one priority update; unlike the other calls, it passes only the device ID and no
        /// user ID.
        /// </summary>
        public async Task<DBReturnStatus> DoWorkAsync(int id, int prio)
        {
            return await ServiceAPI.Exercise.UpdateTrainingExercisePriority(id, prio, AppResources.GetDeviceID());
        }

        /// <summary>
        /// Asks for a yes/no confirmation first. A non-positive answer returns before IsBusy is set
        /// and before any server call.
        /// </summary>
        public async Task<DBReturnStatus> DeleteTrainingImpl()
        {
            var confirmationOption = await RxInteraction.Command.AwaitConfirmationDialog("Er du sikker på du vil slette dette træningspas?", RxInteraction.Command.YesOption(), RxInteraction.Command.NoOption());
            if (confirmationOption.IsPositive() == false) {
                return new DBReturnStatus();
               
            }

            IsBusy = true;
            try
            {
                var response = await ServiceAPI.Exercise.DeleteTraining(_exerciseTraining.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (response.IsSuccess)
                {

                    IsBusy = false;
                    RxInteraction.Command.ShowToast(response.MessageText);
                    // IsBusy is cleared just before this, because no refresh follows a delete; the
                    // owner decides what happens next.
                    _deleteExercises?.Invoke();
                }
                else
                {
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(response.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }



        /// <summary>
        /// Inserts a new training, then fetches it by the ID the insert returned, stores it in
        /// _exerciseTraining and passes it to _didCreateTraining. The tiles are not rebuilt here,
        /// so the create screen stays as it is unless the callback changes it.
        /// </summary>
        public async Task<DBReturnStatus> CreateTrainingImpl()
        {
            if (VerifyInputs() == false)
            {
                return new DBReturnStatus();
            }
            IsBusy = true;
            try
            {
                var response = await ServiceAPI.Exercise.InsertTraining(TextInput, SelectedExerciseDivison.ID, SelectedExerciseTheme.ID, SelectedExerciseSubTheme.ID, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (response.IsSuccess)
                {
                    RxInteraction.Command.ShowToast(response.MessageText);
                    // The insert response's ReturnValue is used as the new training's ID for this
                    // fetch.
                    var result = await ServiceAPI.Exercise.GetExerciseTraining(response.ReturnValue, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                    if (result.Parsed)
                    {
                        var obj = result.Single;
                        _exerciseTraining = obj;
                        _didCreateTraining?.Invoke(_exerciseTraining); ;
                        IsBusy = false;
                    }
                    else
                    {
                        // If the fetch fails, IsBusy is cleared, even though the training was
                        // already created.
                        IsBusy = false;
                        RxInteraction.Command.ShowToast(result.Error.Message);
                    }
                }
                else
                {
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(response.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Removes one exercise from the training by its ID. On success it reloads the training,
        /// which also rebuilds the exercise tiles and clears IsBusy.
        /// </summary>
        public async Task<DBReturnStatus> DeletetTrainingExerciseImpl(int id)
        {
            IsBusy = true;
            try
            {
                var response = await ServiceAPI.Exercise.DeleteTrainingExercise(id, AppResources.GetDeviceID());
                if (response.IsSuccess)
                {                    
                    RxInteraction.Command.ShowToast(response.MessageText);
                    await GetExerciseTraining.Execute(_exerciseTraining.ID);
                }
                else
                {
                    IsBusy = false;

                    RxInteraction.Command.ShowToast(response.MessageText);
                }
                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// Loads the training for the given ID, stores it through the ExerciseTraining property and
        /// redraws the tiles. It clears IsBusy on every path. An exception yields a new empty
        /// ExerciseTrainingDTO rather than null.
        /// </summary>
        public async Task<ExerciseTrainingDTO> GetExerciseTrainingImpl(int id)
        {
            try
            {
                var result = await ServiceAPI.Exercise.GetExerciseTraining(id, AppResources.GetCurrentUserID(), AppResources.GetDeviceID());
                if (result.Parsed)
                {
                    var obj = result.Single;
                    ExerciseTraining = obj;
                    // Redrawing here makes the exercise list and its order match what the server
                    // returned.
                    ShowTiles();
                    IsBusy = false;

                }
                else
                {
                    // On a failed parse IsBusy is cleared here as well, so callers that set it do
                    // not stay busy.
                    IsBusy = false;
                    RxInteraction.Command.ShowToast(result.Error.Message);
                }
                return _exerciseTraining;
            }
            catch
            {
                IsBusy = false;
                return new ExerciseTrainingDTO();
            }
        }

        /// <summary>
        /// Builds the last tile. Create mode gets a single "Opret" button. Edit mode gets add,
        /// sort, save ("Gem") and delete ("Slet") buttons, in that order.
        /// </summary>
        private ListItemModel GetButtons(bool isEdit)
        {
            var config = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                IOSCellReuseIdentifierVariant = "Buttons",
                AddExtraTitleTopMargin = true,
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = RuntimeID
            };
            if (isEdit == false)
            {
                config.Controls = new IControlConfiguration[]
                {
                    new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, Orientation.Vertical, new ButtonConfiguration[] {
                        new ButtonConfiguration().SetIdentifier("submit").SetText("Opret").SetSideMargin(0)
                        .SetEnabled(true).SetStyle(ButtonConfiguration.ColorStyle.Success)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(_ => { CreateTraining.Execute().Subscribe(); })
                        .SetWidthValue(300)
                    })
                };
            }
            else
            {
                config.Controls = new IControlConfiguration[]
                    {
                    new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK,
                        Orientation.Vertical,
                        ButtonGroupConfiguration.Separator.None, new ButtonConfiguration[] {
                        new ButtonConfiguration().SetIdentifier("add_exercise").SetText(TXT.Get("add_exercise"))
                        .SetEnabled(true).SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(_ => { _addExercises?.Invoke(_exerciseTraining); })
                        .SetWidthValue(300),
                        new ButtonConfiguration().SetIdentifier("sort_exerciseTraining").SetText(TXT.Get("sort_exerciseTraining"))
                        .SetEnabled(true).SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(_ => { _sortExerciseTrainings?.Invoke(); })
                        .SetWidthValue(300),
                        new ButtonConfiguration().SetIdentifier("save").SetText("Gem")
                        .SetEnabled(true).SetStyle(ButtonConfiguration.ColorStyle.Success)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(_ => { UpdateTraining.Execute().Subscribe(); })
                        .SetWidthValue(300),
                        new ButtonConfiguration()
                            .SetIdentifier("delete")
                            .SetText("Slet")
                            .SetEnabled(true)
                            .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                            .SetSize(SizeCategory.Large)
                            .SetButtonAction(_ => { DeleteTraining.Execute().Subscribe(); })
                            .SetWidthValue(300)

                    })
                    {
                        // One column makes the four edit buttons stack vertically, with 10 units
                        // between them.
                        MaxColumns =1,
                        FDKButtonSpacing = 10
                    }
                };
            }


            return new ListItemModel {
                CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
                TileConfiguration = config,
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                ShowVisualClickEffect = false,
                IndexPath = new IndexPath(0,2)
            };


        }
        
        /// <summary>
        /// Wraps the training's lExercise list under the section title "Øvelser". Each tile gets a
        /// delete icon whose action runs DeletetTrainingExercise with that exercise's Id. A null or
        /// empty list returns no sections, so ShowTiles then adds nothing between the form and the
        /// buttons.
        /// </summary>
        public List<List<ListItemModel>> GetExerciseTiles()
        {
            if(_exerciseTraining.lExercise.NullOrEmpty() == false)
            {
                var sectionedList = ListItemModelFactory.Wrap(new List<List<ExerciseTrainingExerciseDTO>>() { _exerciseTraining.lExercise }, new string[] { "Øvelser" }, TileIdentifier.Exercise);
                int i = 0;
                sectionedList.Flatten().ForEach(x => {
                    var item = (ExerciseTrainingExerciseDTO)x.Payload;
                    x.Payload = item;

                    var tileConfig = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.delete, e =>
                    {
                        DeletetTrainingExercise.Execute(e.Id).Subscribe();
                    });
                    // The first value counts up from 0 in list order; the second is 1 for every
                    // exercise tile, while the button tile uses (0,2).
                    x.IndexPath = new IndexPath(i,1);
                    tileConfig.ShowVisualClickEffect = false;
                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = tileConfig;
                    i++;
                });

                return sectionedList;
            }
            return new List<List<ListItemModel>>();
        } 

        /// <summary>
        /// Stops at the first failing check and shows a toast naming the missing field. A name
        /// needs at least one visible character. Any selected ID below zero, such as -1, counts as
        /// not chosen, so a missing division is reported before a missing theme.
        /// </summary>
        private bool VerifyInputs()
        {   
            if (TextInput.HasVisibleCharacters() == false)
            {
                RxInteraction.Command.ShowToast("Træningspasset skal have et navn");
                return false;
            }
            if (SelectedExerciseDivison.ID < 0)
            {
                RxInteraction.Command.ShowToast("Årgang skal vælges");
                return false;
            }
            if(SelectedExerciseTheme .ID < 0)
            {
                RxInteraction.Command.ShowToast("Tema skal vælges");
                return false;
            }
            if (SelectedExerciseSubTheme.ID < 0)
            {
                RxInteraction.Command.ShowToast("Undertema skal vælges");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The three loads are fire-and-forget subscriptions started after the tiles are drawn, so
        /// the form appears before its choices arrive.
        /// </summary>
        public void InitForms()
        {
            ShowTiles();
            GetExerciseDivisions.Execute().Subscribe();
            GetListTheme.Execute().Subscribe();
            GetListUnderTheme.Execute().Subscribe();
        }

        /// <summary>
        /// Rebuilds every section in a fixed order: form, then exercises in edit mode, then
        /// buttons. For example, editing a training with exercises gives the form section, the
        /// sections from GetExerciseTiles, and the button section last.
        /// </summary>
        private void ShowTiles()
        {
            bool isEdit = _exerciseTraining != null;
            List<List<ListItemModel>> sections = new List<List<ListItemModel>>();

            // Reusing the existing first section keeps the current form across rebuilds instead of
            // creating a new one. The fresh form with side margin 50 is built only when no
            // sections exist yet.
            if (SectionedListItems.NullOrEmpty() == false)
            {
                sections.Add(SectionedListItems[0]);
            }
            else
            {
                sections.Add(new List<ListItemModel>() { GetSearchForm(sideMargin: 50) });
            }

            if (isEdit)
            {
                sections.AddRange(GetExerciseTiles());
            }

            sections.Add(new List<ListItemModel>() { GetButtons(isEdit) });
            SectionedListItems = sections;
        }


        /// <summary>
        /// The base runs first. If PageHeaderItems is already set, whether by the base or by an
        /// earlier call, nothing is rebuilt. Otherwise the header has two tiles: a floating page
        /// header, titled with the training's name or "Nyt træningspas" when there is no training,
        /// and a gray content header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> tileModels = new List<TileModel>();

            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = _exerciseTraining == null ? "Nyt træningspas" : _exerciseTraining.Name,
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center,
            };

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = pageHeaderConfiguration
            });

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = tileModels;


        }
    }
}
