/*
 * Searches exercises by division, theme, sub-theme and free text, and lets the user append hits to
 * one training session. InitForms puts the search form first in the list and starts loading the
 * pickers' lists. Each search keeps that form and replaces every item after it with the hits.
 * Adding an exercise posts it to the service and, on success, also appends it to the training held
 * here, so later additions get the next priority.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise
{
    /// <summary>
    /// Search for exercises and add them to a training session: the search form first, then the
    /// hits, each with an add icon that appends the exercise to the training.
    /// </summary>
    public class ExerciseAddExerciseToTrainingViewModel : ExerciseViewModel
    {
        List<ExerciseDTO> _exercises;

        /// <summary>
        /// Each read of these two properties creates a new command.
        /// </summary>
        public ReactiveCommand<Unit, List<ExerciseDTO>> GetExerciseList
            => ReactiveCommand.CreateFromTask(_ => GetExerciseListImpl());

        public ReactiveCommand<ExerciseDTO, DBReturnStatus> AddExerciseToTraining
            => ReactiveCommand.CreateFromTask<ExerciseDTO, DBReturnStatus>(AddExerciseToTrainingImpl);

        public ExerciseAddExerciseToTrainingViewModel(ExerciseTrainingDTO training) : base(ExerciseSearchViewModel.ExerciseType.Football)
        {
            _exerciseTraining = training;
        }

        public void InitForms()
        {
            FlatListItems = new List<ListItemModel>
            {
                GetSearchForm(() => GetExerciseList.Execute().Subscribe(), 0)
            };

            // The division, theme and sub-theme lists load in the background; this method does not
            // wait for their results.
            GetExerciseDivisions.Execute(false).Subscribe();
            GetListTheme.Execute(false).Subscribe();
            GetListUnderTheme.Execute(false).Subscribe();
        }

        async Task<List<ExerciseDTO>> GetExerciseListImpl()
        {
            // A division is required: with none, or with a negative id, the user gets a toast and
            // an empty result, and the list stays as it is.
            if (SelectedExerciseDivison == null || SelectedExerciseDivison.ID < 0)
            {
                RxInteraction.Command.ShowToast("Årgang skal vælges");
                return new List<ExerciseDTO>();
            }

            // While a search is already running, this call returns null and leaves the list
            // unchanged.
            if (IsBusy)
            {
                return null;
            }

            IsBusy = true;
            try
            {
                var result = await ServiceAPI.Exercise.GetExerciseList(TextInput, SelectedExerciseDivison.ID, SelectedExerciseTheme?.ID ?? -1,
                    SelectedExerciseSubTheme?.ID ?? -1, Lib.AppResources.GetCurrentUserID(), Lib.AppResources.GetDeviceID());
                // A null or unparsed reply, or an exception, counts as no hits, so the list below
                // shows the no-exercises row.
                _exercises = result != null && result.Parsed ? result.List : new List<ExerciseDTO>();
            }
            catch
            {
                _exercises = new List<ExerciseDTO>();
            }
            finally
            {
                IsBusy = false;
            }

            // Item zero is the search form and is kept. Hits are numbered from 1, so three hits
            // get indexes 1, 2 and 3. Each hit's add icon runs AddExerciseToTraining with that
            // row's exercise.
            var items = new List<ListItemModel> { FlatListItems[0] };
            if (_exercises.NotNullAndAny())
            {
                var rows = ListItemModelFactory.Wrap(_exercises, TileIdentifier.Exercise);
                var index = 1;
                rows.ForEach(x =>
                {
                    x.CellIdentifier = TileIdentifier.Exercise.ToString();
                    x.TileConfiguration = new ExerciseListItemTileConfiguration(ExerciseListItemTileConfiguration.RightSideIconType.add,
                        e => AddExerciseToTraining.Execute(e.Exercise).Subscribe())
                    {
                        Index = index++,
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID,
                        ExpandedState = ExpandableState.Collapsed
                    };
                });
                items.AddRange(rows);
            }
            else
            {
                items.Add(ListItemModelFactory.NoDataDescription.Item("Ingen øvelser fundet"));
            }

            FlatListItems = items;
            return _exercises;
        }

        /// <summary>
        /// The new exercise goes last in the training: its priority is one more than the number of
        /// exercises the training holds.
        /// </summary>
        async Task<DBReturnStatus> AddExerciseToTrainingImpl(ExerciseDTO exercise)
        {
            // A missing exercise or training returns an empty status without calling the service.
            if (exercise == null || _exerciseTraining == null)
            {
                return new DBReturnStatus();
            }

            IsBusy = true;
            try
            {
                // Example: a training holding 4 exercises gives priority 5. Because a successful
                // insert is also appended locally, the next addition gets priority 6.
                var priority = (_exerciseTraining.lExercise?.Count ?? 0) + 1;
                var response = await ServiceAPI.Exercise.InsertTrainingExercise(_exerciseTraining.ID, exercise.Id, priority, Lib.AppResources.GetDeviceID());
                if (response.IsSuccess)
                {
                    _exerciseTraining.lExercise ??= new List<ExerciseTrainingExerciseDTO>();
                    _exerciseTraining.lExercise.Add(new ExerciseTrainingExerciseDTO { Exercise = exercise, Priority = priority });
                }

                // The service's message is shown as a toast on success and on failure. An
                // exception is turned into a status instead of escaping the command.
                RxInteraction.Command.ShowToast(response.MessageText);
                return response;
            }
            catch (Exception e)
            {
                return DBReturnStatus.FromException(e);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
