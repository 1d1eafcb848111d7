/*
 * Loads message settings from the message API and turns them into a sectioned list for a settings
 * screen: a header info box, then a section of teams and a section with one tile holding a
 * checkbox per exercise division. On the first resume of the view, the load command runs and
 * stores the response's texts and lists in properties, then rebuilds the tiles from them. Each
 * checkbox toggle sends an update through a second command, copies the new state into the stored
 * list only on success, and rebuilds the tiles. Selecting a team row requests a per-team settings
 * page.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System;
using DataSet = AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels.Settings
{
    public class MessageSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the two lists; UpdateTiles and the checkbox handlers read and change
        /// the objects in them.
        /// </summary>
        private List<MessageSettingHOTeam> _hoTeams;
        private List<MessageSettingExerciseDivision> _exerciseDivisions;

        /// <summary>
        /// Plain auto-properties with no change notification; they are read only when UpdateTiles
        /// builds the info boxes.
        /// </summary>
        public string HeaderText { get; set; }
        public string HOTeamsInfoText { get; set; }
        public string ExerciseDivisionsInfoText { get; set; }

        public List<MessageSettingHOTeam> HOTeams
        {
            get
            {
                return _hoTeams;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _hoTeams, value);
            }
        }

        public List<MessageSettingExerciseDivision> ExerciseDivisions
        {
            get
            {
                return _exerciseDivisions;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _exerciseDivisions, value);
            }
        }

        public MessageSettingsViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.IS;
        }

        /// <summary>
        /// Each get builds a new command around GetMessageSettingsImpl, so every access yields a
        /// separate command instance.
        /// </summary>
        public ReactiveCommand<Unit, MessageSetting> GetMessageSettings
        {
            get
            {
                return ReactiveCommand.CreateFromTask((ct) => GetMessageSettingsImpl());
            }
        }

        /// <summary>
        /// The tuple is (exercise division id, new checked state), passed on in that order to
        /// UpdateMessageSettingExerciseDivisionImpl.
        /// </summary>
        public ReactiveCommand<(int, bool), DBReturnStatus> UpdateMessageSettingExerciseDivision
        {
            get
            {
                return ReactiveCommand.CreateFromTask(((int, bool) x) => UpdateMessageSettingExerciseDivisionImpl(x.Item1, x.Item2));
            }
        }

        #region private methods

        /// <summary>
        /// Returns null both when the API returns nothing and when it throws; in those cases, the
        /// properties and SectionedListItems keep their previous values.
        /// </summary>
        private async Task<MessageSetting> GetMessageSettingsImpl()
        {
            try
            {
                IsBusy = true;
                var dr = await MessageAPI.GetMessageSetting();
                // IsBusy is reset on the success path and in the catch block, so the busy state is
                // cleared whether the call returns or throws.
                IsBusy = false;
                if (dr != null)
                {
                    HeaderText = dr.HeaderText;
                    HOTeamsInfoText = dr.HOTeamInfoText;
                    // Both lists must be assigned before UpdateTiles, which builds the sections
                    // from HOTeams and ExerciseDivisions.
                    HOTeams = dr.HOTeamList;
                    ExerciseDivisionsInfoText = dr.ExerciseDivisionInfoText;
                    ExerciseDivisions = dr.ExerciseDivisionList;
                    UpdateTiles();
                    return dr;
                }
                return null;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Turns a null response or an exception into DBReturnStatus.FromNullResponse(), so the
        /// checkbox handler always gets a status whose IsSuccess it can read.
        /// </summary>
        private async Task<DBReturnStatus> UpdateMessageSettingExerciseDivisionImpl(int exerciseDivisionId, bool isChecked)
        {
            try
            {
                IsBusy = true;
                var s = await MessageAPI.UpdateMessageSettingExerciseDivision(exerciseDivisionId, isChecked);
                IsBusy = false;
                if (s != null)
                {
                    return s;
                }
                return DBReturnStatus.FromNullResponse();
            }
            catch
            {
                IsBusy = false;
                return DBReturnStatus.FromNullResponse();
            }
        }

        #endregion

        #region overriden methods

        public override void OnAssociatedViewResume(bool firstResume)
        {

            // Settings load only on the first resume; later resumes keep the list already built.
            // Subscribe is needed because a ReactiveUI command's Execute observable runs only once
            // it is subscribed.
            if (firstResume)
            {
                GetMessageSettings.Execute().Subscribe();
            }
            base.OnAssociatedViewResume(firstResume);
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Only team rows carry a MessageSettingHOTeam payload; info boxes (string payload) and
            // the checkbox tile (CheckboxListModel payload) fall through without navigating.
            if (listItem.Payload is MessageSettingHOTeam hoTeam)
            {
                RequestPage(new BLL.PageRequests.SettingsHOTeamPageRequest(hoTeam.TeamName, hoTeam.TeamId, hoTeam.ClubId));
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds SectionedListItems from the current properties. For example, with three teams
        /// and some divisions, the result has three sections: the header box, the team section
        /// [info box, team1, team2, team3], and the division section [info box, checkbox tile].
        /// </summary>
        private void UpdateTiles()
        {

            List<List<ListItemModel>> sectionedListItems = new List<List<ListItemModel>>();

            // The team section is added only when there is at least one team, so an empty list
            // produces no section and no info box for it.
            if (HOTeams.NotNullAndAny())
            {
                var hoTeamList = ListItemModelFactory.Wrap(HOTeams, TileIdentifier.ListItem);

                hoTeamList.ForEach(x =>
                {
                    var hoTeam = (MessageSettingHOTeam)x.Payload;
                    // Reference comparison with the last wrapped team. The info box is inserted
                    // later at index 0, which leaves the last element unchanged, so exactly one
                    // team row is marked last.
                    bool isLast = x == hoTeamList.Last();

                    x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = true,
                        TitleFontSize = 12,
                        TitleFontWeight = MontserratFontWeight.SemiBold
                    };
                    x.Title = hoTeam.TeamName;
                    x.ShowChevron = true;
                    // IsFirstItem is false for every team row because the info box inserted below
                    // takes the first position in this section.
                    x.Section = new DataSet.SectionInfo()
                    {
                        Title = TXT.Get("ho_title"),
                        IsFirstItem = false,
                        IsLastItem = isLast,
                        CollapsibleState = ListSectionCollapsibleState.Collapsed
                    };
                    x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        Height = StyleManager.Dimension.SectionHeaderHeight,
                        TopPadding = 15
                    };
                    List<DataSet.TextRow> textDetails = new List<DataSet.TextRow>()
                    {
                        new DataSet.TextRow(hoTeam.ClubName)
                        {
                            TextFontWeight = AlreTor.BLL.SystemFontWeight.Regular,
                            TextSize = StyleManager.AppFont.BodySmall.Size,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        }
                    };
                    x.TextDetails = textDetails.ToArray();
                });

                // The info box goes in front of the team rows with the same section title, so it
                // renders as the section's first item.
                hoTeamList.Insert(0, new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = HOTeamsInfoText,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
                    Section = new DataSet.SectionInfo()
                    {
                        Title = TXT.Get("ho_title"),
                        IsFirstItem = true,
                        IsLastItem = false,
                        CollapsibleState = ListSectionCollapsibleState.Collapsed
                    },
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        Height = StyleManager.Dimension.SectionHeaderHeight,
                        TopPadding = 15
                    }
                });
                sectionedListItems.Add(hoTeamList);
            }
            // All divisions share a single tile: GetCheckboxItems builds one checkbox per
            // division, and the tile is preceded by its own info box.
            if (ExerciseDivisions.NotNullAndAny())
            {
                var checkboxListModel = new CheckboxListModel()
                {
                    Title = "Årgange",
                    Details = null,
                    CheckboxItems = GetCheckboxItems(ExerciseDivisions)
                };
                var exerciseDivisionList = new List<ListItemModel>()
                {                    
                    new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = ExerciseDivisionsInfoText,
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
                        Section = new AlreTor.BLL.DataSet.SectionInfo()
                        {
                            Title = TXT.Get("exercise_library"),
                            IsFirstItem = true,
                            IsLastItem = false,
                            CollapsibleState = AlreTor.BLL.ListSectionCollapsibleState.Collapsed
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            Height = StyleManager.Dimension.SectionHeaderHeight,
                            TopPadding = 15
                        }
                    },
                    new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.MultipleCheckboxesListItem.ToString(),
                        Payload = checkboxListModel,
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MultipleCheckboxesListItem)
                        {
                            ShowVisualClickEffect = false,
                            UnderlyingViewModelProviderId = RuntimeID
                        },
                        Section = new AlreTor.BLL.DataSet.SectionInfo()
                        {
                            Title = TXT.Get("exercise_library"),
                            IsFirstItem = false,
                            IsLastItem = true,
                            CollapsibleState = AlreTor.BLL.ListSectionCollapsibleState.Collapsed
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            Height = StyleManager.Dimension.SectionHeaderHeight,
                            TopPadding = 15
                        }
                    }
                };
                sectionedListItems.Add(exerciseDivisionList);
            }

            // The header box is added only when at least one data section exists; otherwise, the
            // no-data list with the literal message text replaces the whole list.
            if (sectionedListItems.Any())
            {
                sectionedListItems.Insert(0, new List<ListItemModel>()
                {
                    new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = HeaderText,
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
                        Section = new DataSet.SectionInfo()
                        {
                            Collapsible = false,
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            IgnoreTitle = true,
                            Height = 0
                        }
                    }
                });
                SectionedListItems = sectionedListItems;
            }
            else
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Notifikations liste kunne ikke hentes");
            }
        }

        /// <summary>
        /// InitiallyChecked comes from the stored IsChecked value, so each rebuild shows the state
        /// last confirmed by the server.
        /// </summary>
        private List<CheckboxItemModel> GetCheckboxItems(List<MessageSettingExerciseDivision> items)
        {
            var list = new List<CheckboxItemModel>();
            items.ForEach(x =>
            {
                list.Add(new CheckboxItemModel()
                {
                    Id = x.Id,
                    Text = x.Name,
                    InitiallyChecked = x.IsChecked,
                    CheckedChanged = async (isChecked, id) =>
                    {
                        // Awaiting the command's observable gives the status from
                        // UpdateMessageSettingExerciseDivisionImpl.
                        var r = await UpdateMessageSettingExerciseDivision.Execute((id, isChecked));
                        if (r.IsSuccess)
                        {
                            // The stored flag changes only on success. On failure, it keeps the
                            // old value, and the UpdateTiles call below redraws the checkbox in
                            // its previous state after the alert.
                            ExerciseDivisions.FirstOrDefault(a => a.Id == id).IsChecked = isChecked;
                        }
                        else
                        {
                            ShowAlertDialog(r.MessageText, TXT.Error, TXT.Ok);
                        }
                        // Runs on both branches, so the list is rebuilt after every toggle,
                        // whatever the result.
                        UpdateTiles();
                    }
                });
            });
            return list;
        }
    }

}
