/*
 * Loads the local person's teams once, when the view first resumes, then groups them into sections
 * by role and publishes them as list items. FetchTeams subscribes to the DTO's completion and
 * failure events before starting the request, and handles only the first event that arrives. On
 * success it stores Teams and TeamsGroupedByRole, and WrapAndPublish turns the groups into
 * sectioned list items with a circular contact-person image. An empty result or a failure
 * publishes a placeholder list instead. Selecting a team requests that team's page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using AlreTor.LocalDB.SQLite;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOTeamRolesViewModel : HOViewModelBase
    {

        public List<HOTeamDTO> Teams { get { return teams; } set { this.RaiseAndSetIfChanged(ref teams, value); } }
        public Dictionary<string, List<HOTeamDTO>> TeamsGroupedByRole { get { return teamsGroupedByRole; } set { this.RaiseAndSetIfChanged(ref teamsGroupedByRole, value); } }
        List<HOTeamDTO> teams = null;
        Dictionary<string, List<HOTeamDTO>> teamsGroupedByRole = null;
        public HOTeamRolesViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                FetchTeams();
            }
            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// When makeGroups is false, Teams is still stored but no sections or list items are built,
        /// so SectionedListItems keeps its previous value.
        /// </summary>
        Unit FetchTeams(bool makeGroups = true)
        {
            IsBusy = true;
            var dto = new HOTeamDTO();
            // The variable is declared as null first so the handler lambda below can refer to it
            // and dispose its own subscription.
            IDisposable subscription = null;
            // The handler runs on the synchronization context that was current when FetchTeams was
            // called. The subscription exists before GetHOTeams is called at the end, so events
            // raised by that call reach the handler.
            subscription = Observable.Merge(Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"), Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure")).ObserveOn(SynchronizationContext.Current).Subscribe((result) =>
            {
                IsBusy = false;
                switch (result.EventArgs.EventName)
                {
                    case "OnComplete":

                        Teams = dto.ListOutput;
                        // A null or empty list takes the else branch and shows the "Ingen roller
                        // fundet" placeholder instead of sections.
                        if (Teams.NotNullAndAny())
                        {
                            if (makeGroups)
                            {
                                var grouped = new Dictionary<string, List<HOTeamDTO>>();


                                // Sections are added in a fixed order: coaches, contact persons,
                                // players. SectionIndex is read from grouped.Count before the Add,
                                // so it equals the position of the section about to be added. For
                                // example, with no coaches, contact persons get index 0 and
                                // players get index 1. Teams with any other role appear in no
                                // section.
                                var coaches = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.Coach);
                                if (coaches.NotNullAndAny())
                                {
                                    coaches.First().IsFirstInSection = true;
                                    coaches.Last().IsLastInSection = true;
                                    coaches.ForEach((c) => c.SectionIndex = grouped.Count);
                                    grouped.Add("Holdadministrator", coaches.ToList());
                                }

                                var contactPersons = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.ContactPerson);
                                if (contactPersons.NotNullAndAny())
                                {
                                    contactPersons.First().IsFirstInSection = true;
                                    contactPersons.Last().IsLastInSection = true;
                                    contactPersons.ForEach((c) => c.SectionIndex = grouped.Count);
                                    grouped.Add("Kontaktperson", contactPersons.ToList());
                                }



                                var players = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.Player);
                                if (players.NotNullAndAny())
                                {
                                    players.First().IsFirstInSection = true;
                                    players.Last().IsLastInSection = true;
                                    players.ForEach((p) => p.SectionIndex = grouped.Count);
                                    grouped.Add("Spiller", players.ToList());
                                }


                                TeamsGroupedByRole = grouped;

                                WrapAndPublish();
                            }
                        }
                        else
                        {
                            SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen roller fundet");
                        }

                        break;

                    case "OnFailure":
                        SectionedListItems = ListItemModelFactory.NoDataDescription.ErrorSectionedList();
                        break;
                }
                // Disposing here means only the first complete or failure event is handled.
                subscription.Dispose();
            });
            dto.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
            return Unit.Default;
        }

        /// <summary>
        /// Builds two parallel collections from the dictionary: one list of teams per key, and the
        /// keys in the same order. Wrap receives them as section contents and section titles.
        /// </summary>
        void WrapAndPublish()
        {
            if (TeamsGroupedByRole.NotNullAndAny())
            {
                var sourceList = new List<List<HOTeamDTO>>();
                var keys = new List<string>();
                TeamsGroupedByRole.Keys.ForEach((k) =>
                {
                    keys.Add(k);
                    sourceList.Add(new List<HOTeamDTO>());
                    // Each key's teams go into the list just added for that key, so a null value
                    // gives an empty section rather than shifting later sections.
                    TeamsGroupedByRole[k]?.ForEach((t) => sourceList.Last().Add(t));
                });


                var listItems = ListItemModelFactory.Wrap(sourceList, keys.ToArray(), TileIdentifier.ListItem);

                listItems?.Flatten().ForEach(x =>
                {
                    // Every payload here comes from sourceList, so the cast to HOTeamDTO matches
                    // what was wrapped.
                    var dto = (HOTeamDTO)x.Payload;
                    x.Title = dto.Name;

                    x.Subtitle = dto.ClubName;
                    x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem);

                    // The accessory label defaults to the "me2" text. It becomes the first word of
                    // the contact person's first name when the team's role is ContactPerson or the
                    // contact person is not the current person.
                    var text = TXT.Get("me2");
                    if (dto.ContactPerson != null && (dto.Role == HOTeamDTO.TeamRole.ContactPerson || dto.ContactPerson.ID != AppResources.GetCurrentPersonID()))
                    {
                        text = dto.ContactPerson.FirstName.FirstWord();
                    }
                    // Without a contact person or user, the reference stays empty and the
                    // "ProfileImageDummy" placeholder resource is set for the image.
                    var imagePath = "";
                    if (dto.ContactPerson != null && dto.ContactPerson.User != null)
                    {
                        imagePath = dto.ContactPerson.User.ProfileImagePath;
                    }

                    var accessoryImage = ListItemAccessoryConfiguration.CircularImageAccessory(new ImageReference
                    {
                        Type = ImageReference.ReferenceType.RemoteUrl,
                        Reference = imagePath,
                        PlaceholderImageResource = "ProfileImageDummy",
                        Name = text
                    }, x.IndexPath);
                    // While the label is still the "me2" text, inspecting the image shows the
                    // local user's full name instead.
                    accessoryImage.ImageInspectionTitle = text == TXT.Get("me2") ? AuthorizationUtils.LocalUser.FullName() : text;
                    accessoryImage.ImageInspectionEnabled = true;
                    accessoryImage.ImageAccessorySize = 30f;
                    x.RightAccessories = new[] { accessoryImage };
                });
                SectionedListItems = listItems;
            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Only HOTeamDTO payloads open a page. The team is passed with an empty string as the
            // second argument.
            if (listItem.Payload is HOTeamDTO)
            {
                var item = (HOTeamDTO)listItem.Payload;
                if (item != null)
                    RequestPage(new PageRequests.HOTeamPageRequest(item, ""));
            }
        }
    }
}
