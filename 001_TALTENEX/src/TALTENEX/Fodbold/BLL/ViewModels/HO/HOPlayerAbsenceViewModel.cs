/*
 * View model that loads the absence records of one team, club and person and shows them as a
 * tappable list. Either constructor stores the three identifiers and builds the load command. When
 * run, that command fetches the absences from the service, stores them in Absences and rebuilds
 * the list through FillView. Tapping a list row opens the edit page for that absence. The header's
 * add button opens the same page with a null absence.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;

#endregion

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    public class HOPlayerAbsenceViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for Absences; the setter raises a change notification only when a
        /// different list is assigned.
        /// </summary>
        List<HOTeamAbsenceDTO> _absences;

        public int    TeamId   { get; private set; }
        public Guid   ClubGuid { get; private set; }
        public long   PersonId { get; private set; }

        public List<HOTeamAbsenceDTO> Absences
        {
            get => _absences;
            set => this.RaiseAndSetIfChanged(ref _absences, value);
        }

        public ReactiveCommand<Unit, List<HOTeamAbsenceDTO>> GetHOTeamAbsences { get; private set; }

        /// <summary>
        /// Unlike the team-based constructor, this one sets no view title or summary.
        /// </summary>
        public HOPlayerAbsenceViewModel(int teamId, Guid clubGuid, long personId)
        {
            TeamId = teamId;
            ClubGuid = clubGuid;
            PersonId = personId;

            GetHOTeamAbsences = ReactiveCommand.CreateFromTask(
                _ => GetHOTeamAbsencesImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public HOPlayerAbsenceViewModel(HOTeamDTO hoTeam)
        {
            TeamId = hoTeam.Id;
            ClubGuid = hoTeam.ClubGUID;
            // If the team has no contact person, absences are loaded for the locally signed-in
            // person instead.
            PersonId = hoTeam.ContactPerson?.ID ?? AuthorizationUtils.LocalPerson.ID;

            ViewTitle = TXT.Get("absence");

            // The contact person's name appears as the summary only when the role is ContactPerson
            // and a contact person is present; otherwise the summary is left as it is.
            if (hoTeam.Role == HOTeamDTO.TeamRole.ContactPerson && hoTeam.ContactPerson != null)
            {
                ViewSummary = hoTeam.ContactPerson.FullName;
            }

            GetHOTeamAbsences = ReactiveCommand.CreateFromTask(
                _ => GetHOTeamAbsencesImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        async Task<List<HOTeamAbsenceDTO>> GetHOTeamAbsencesImpl()
        {
            try
            {
                IsBusy = true;

                var absences = await ServiceAPI.HOTeamActivity.GetHOTeamAbsences(TeamId, ClubGuid, PersonId);

                // The busy flag is cleared before the list is rebuilt.
                IsBusy = false;

                Absences = absences;

                FillView();

                return absences;
            }
            catch 
            {
                // Every exception is caught here and not rethrown, so the command completes with
                // null instead of faulting. Absences becomes null, which makes FillView show the
                // no-data message.
                IsBusy = false;

                Absences = null;

                FillView();

                return null;
            }
        }

        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            // If the header is already built, by the base call or an earlier run, it is kept, so
            // the tiles are not created twice.
            if (PageHeaderItems != null)
            {
                return;
            }

            var items = new List<TileModel>
            {
                new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = new PageHeaderConfiguration
                    {
                        Title = ViewTitle,
                        Summary = ViewSummary,
                        SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center,
                        ChildControlConfigurations =
                        {
                            new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                                    new ButtonConfiguration()
                                        .SetText("Tilføj nyt fravær")
                                        .SetIdentifier("btn_1")
                                        .SetIconBundleResource("MO_Calendar_Add_80")
                                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                        .SetAction(() => AddAbsence()))
                        }
                    }
                },
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            };

            PageHeaderItems = items;
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Only rows whose payload is an absence open the edit page. Other rows, such as the
            // no-data description, are ignored.
            if (listItem.Payload is HOTeamAbsenceDTO absenceDTO)
            {   
                RequestPage(new HOPlayerAbsenceEditPageRequest(PersonId, ClubGuid, TeamId, absenceDTO));
            }
        }

        public void FillView()
        {
            // A null list and an empty list both show the same no-data message.
            if(Absences.NullOrEmpty())
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List("Intet registreret fravær fundet");
            }
            else
            {
                var items = ListItemModelFactory.Wrap(Absences, TileIdentifier.DateRangeListItem);

                items.ForEach(x =>
                {
                    var absenceDTO = ((HOTeamAbsenceDTO)x.Payload);

                    // The row title is the absence's numeric Id as text; for example, Id 42 shows
                    // as "42".
                    x.Title = absenceDTO.Id.ToString();

                    x.Extras = new ListItemTileConfiguration(TileIdentifier.DateRangeListItem)
                    {
                        ShowVisualClickEffect = true
                    };
                });

                FlatListItems = items;
            }
        }

        void AddAbsence()
        {
            // A null absence tells the edit page to create a new record rather than edit an
            // existing one.
            RequestPage(new HOPlayerAbsenceEditPageRequest(PersonId, ClubGuid, TeamId, null));
        }
    }
}
