/*
 * Runs a search form where the user picks a gender, a team type and a year range, then requests a
 * team page for that choice. InitForms builds one form tile with three dropdown rows keyed
 * "gender", "team" and "date" plus a reset/apply button pair, and must run before any of the
 * private property setters, which dereference _formConfiguration to push new display text into
 * those rows. Choosing a gender executes GetTeamTypes, which fills teamTypes from a per-gender
 * cache or the service. The team picker reads teamTypes, and GoToSelected checks that a gender and
 * a team type are set before sending the page request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NTeamSearchViewModel : ViewModelBase
    {
        /// <summary>
        /// Pairs a display name with a Gender value; Id is what PickGender matches on to find the
        /// currently selected picker row.
        /// </summary>
        private class GenderType
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public Gender Gender { get; set; }
        }

        private SearchFormListItemTileConfiguration _formConfiguration;

        /// <summary>
        /// teamTypes is the list the team picker shows, while the male and female lists cache each
        /// gender's fetched types so switching back skips a service call.
        /// </summary>
        private List<NTeamTeamTypeDTO> teamTypes;
        private List<NTeamTeamTypeDTO> teamTypesMale;
        private List<NTeamTeamTypeDTO> teamTypesFemale;

        private int yearFrom;
        private int yearTo;
        private GenderType selectedGender;
        private NTeamTeamTypeDTO selectedTeamType;
        /// <summary>
        /// Every set, changed or not, rewrites the "date" row as both years joined by "til" and
        /// notifies the row through OnUpdated.
        /// </summary>
        private int YearFrom
        {
            get => yearFrom;
            set
            {
                yearFrom = this.RaiseAndSetIfChanged(ref yearFrom, value);
                var row = _formConfiguration.GetDropdownButtonConfiguration("date");
                if (row != null)
                {
                    row.Info.Text = $"{yearFrom} til {yearTo}";
                    row.Info.OnUpdated?.Invoke(row.Info);
                }
            }
        }

        private int YearTo
        {
            get => yearTo;
            set
            {
                yearTo = this.RaiseAndSetIfChanged(ref yearTo, value);
                var row = _formConfiguration.GetDropdownButtonConfiguration("date");
                if (row != null)
                {
                    row.Info.Text = $"{yearFrom} til {yearTo}";
                    row.Info.OnUpdated?.Invoke(row.Info);
                }
            }
        }

        /// <summary>
        /// Besides updating the "gender" row, every set reloads team types, including a set to
        /// null, where GetTeamTypesImpl returns an empty list without touching teamTypes.
        /// </summary>
        private GenderType SelectedGender
        {
            get => selectedGender;
            set
            {
                selectedGender = this.RaiseAndSetIfChanged(ref selectedGender, value);
                var row = _formConfiguration.GetDropdownButtonConfiguration("gender");
                if (row != null)
                {
                    row.Info.Text = selectedGender != null ? selectedGender.Name : "Ikke valgt";
                    row.Info.OnUpdated?.Invoke(row.Info);
                }

                // Subscribe is what starts the command; its result is discarded because
                // GetTeamTypesImpl already stores the list in teamTypes.
                GetTeamTypes.Execute().Subscribe();
            }
        }

        private NTeamTeamTypeDTO SelectedTeamType
        {
            get => selectedTeamType;
            set
            {
                selectedTeamType = this.RaiseAndSetIfChanged(ref selectedTeamType, value);
                var row = _formConfiguration.GetDropdownButtonConfiguration("team");
                if (row != null)
                {
                    row.Info.Text = selectedTeamType != null ? selectedTeamType.Name : "Ikke valgt";
                    row.Info.OnUpdated?.Invoke(row.Info);
                }
            }
        }

        /// <summary>
        /// Array order is the picker order, so Array.FindIndex on this array gives the picker's
        /// selected index.
        /// </summary>
        readonly GenderType[] _availableGenders =
        [
            new() { Id = 0, Name = "Herrer/drenge", Gender = Gender.Male },
            new() { Id = 1, Name = "Kvinder/piger", Gender = Gender.Female }
        ];


        public ReactiveCommand<Unit, List<NTeamTeamTypeDTO>> GetTeamTypes { get; private set; }


        public NTeamSearchViewModel()
        {
            // Default range is the current year to the next; ResetRowForm restores the same pair.
            yearFrom = DateTime.Now.Year;
            yearTo = DateTime.Now.AddYears(1).Year;

            GetTeamTypes = ReactiveCommand.CreateFromTask(() => GetTeamTypesImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.LH;

            // Registered under RuntimeID, the same id InitForms places in the form's
            // UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }


        /// <summary>
        /// With no gender it returns a fresh empty list; otherwise a cached list that passes
        /// NotNullAndAny is reused, and only then is the service called.
        /// </summary>
        public async Task<List<NTeamTeamTypeDTO>> GetTeamTypesImpl()
        {
            if (selectedGender == null)
            {
                return new();
            }

            if (selectedGender.Gender == Gender.Male)
            {
                if (teamTypesMale.NotNullAndAny())
                {
                    teamTypes = teamTypesMale;
                    return teamTypesMale;
                }
            }
            else if (selectedGender.Gender == Gender.Female)
            {
                if (teamTypesFemale.NotNullAndAny())
                {
                    teamTypes = teamTypesFemale;
                    return teamTypesFemale;
                }
            }

            try
            {
                var (isSuccess, types, message) = await ServiceAPI.NTeam.FetchTeamTypes(selectedGender.Gender);
                if (isSuccess)
                {
                    // Only a successful fetch is cached, so after a failure the next gender
                    // selection asks the service again.
                    switch (selectedGender.Gender)
                    {
                        case Gender.Male:
                            teamTypesMale = types;
                            break;

                        case Gender.Female:
                            teamTypesFemale = types;
                            break;
                    }

                    teamTypes = types;
                }
                else
                {
                    // On a failed call the picker list is emptied and the service message is shown
                    // as a toast.
                    teamTypes = new();
                    RxInteraction.Command.ShowToast(message);
                }

                return teamTypes;
            }
            catch (Exception ex)
            {
                // An exception yields an empty result with a toast, and teamTypes is cleared so
                // the picker does not keep the other gender's team types.
                teamTypes = new();
                RxInteraction.Command.ShowToast(ex.Message);
                return teamTypes;
            }
        }

        public void InitForms()
        {
            _formConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                ShowVisualClickEffect = false
            };

            // These keys must match the strings the setters look up; a mismatch gives a null row
            // and the text simply stops updating.
            _formConfiguration.Controls =
            [
                CreateDropdownButtonConfiguration("gender", "Køn", "Ikke valgt", PickGender),
                CreateDropdownButtonConfiguration("team", "Hold", "Ikke valgt", PickNTeamType),
                CreateDropdownButtonConfiguration("date", "Årstal", $"{yearFrom} til {yearTo}", PickRangeYear),
                
                CreateButtonGroup(() => ResetRowForm(), () => GoToSelected(), "Nulstil", "Anvend")
            ];

            var formItem = new ListItemModel
            {
                CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
                TileConfiguration = _formConfiguration
            };

            // One section holding the single form tile.
            SectionedListItems =
            [
                [ formItem ]
            ];
        }

        private void ResetRowForm()
        {
            // Setting the gender to null also runs GetTeamTypes, which returns early on the null
            // gender.
            SelectedGender = null;
            SelectedTeamType = null;
            YearFrom = DateTime.Now.Year;
            YearTo = DateTime.Now.AddYears(1).Year;
        }
        
        private void GoToSelected()
        {
            // Gender is checked before team type, so with both missing only the gender alert
            // appears.
            if (SelectedGender == null)
            {
                ShowAlertDialog("Køn skal være valgt", TXT.Error, TXT.Close);
                return;
            }

            if (SelectedTeamType == null)
            {
                ShowAlertDialog("Hold skal være valgt", TXT.Error, TXT.Close);
                return;
            }

            RequestPage(new PageRequests.NTeamPageRequest(SelectedGender.Gender, SelectedTeamType, YearFrom, YearTo));
        }

        private void PickGender()
        {
            List<PickerSheetListItemModel> items = [];

            _availableGenders.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    var model = (PickerSheetListItemModel)a;
                    SelectedGender = (GenderType)model.Payload;

                    // Cleared on every gender pick, even a repeat of the same gender, since the
                    // old choice may belong to the other gender's list.
                    SelectedTeamType = null;
                }
            }));

            // With no gender selected the lookup yields -1, meaning no preselected row.
            RequestPickerSheet(TXT.PickGender, items.ToArray(), Array.FindIndex(_availableGenders, x => x.Id == SelectedGender?.Id));
        }
        
        private void PickNTeamType()
        {
            if (SelectedGender == null)
            {
                ShowAlertDialog("Vælg køn først", TXT.Info, TXT.Close);
                return;
            }
            
            // teamTypes stays null until the first fetch finishes, so the picker simply does not
            // open before then.
            if (teamTypes == null)
            {
                return;
            }

            List<PickerSheetListItemModel> items = [];

            teamTypes.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    var model = (PickerSheetListItemModel)a;
                    SelectedTeamType = (NTeamTeamTypeDTO)model.Payload;
                }
            }));

            // The preselected index is -1 when no team type is selected or the selected object is
            // not in the current list.
            RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(), teamTypes.FindIndex(x => x == SelectedTeamType));
        }

        private void PickRangeYear()
        {
            RequestYearRangePickerSheet(YearFrom, YearTo);
            // The handler is assigned after the request; each setter call refreshes the "date"
            // row, once for YearFrom and again for YearTo.
            OnYearRangePickerSheetValueChanged = years =>
            {
                YearFrom = years.Item1;
                YearTo = years.Item2;
            };
        }
    }
}
