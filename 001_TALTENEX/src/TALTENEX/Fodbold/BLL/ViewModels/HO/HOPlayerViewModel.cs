/*
 * View model for one team member's profile page, built from a team member record plus the club and
 * team context it was opened with. The team role decides what the page shows: coaches get a
 * two-tab bar and a group line in the header. Coaches and the member themselves get action buttons
 * to send login details or add an absence. Sending login details runs through a confirmation
 * dialog, then a reactive command that calls the person service and reports the outcome in an
 * alert.
 */
using System.Reactive;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    public class HOPlayerViewModel : ViewModelBase
    {
        public HOTeamMemberDTO HOTeamMember { get; private set; }

        public int ClubId { get; private set; }

        public Guid ClubGuid { get; private set; }

        public HOTeamDTO.TeamRole TeamRole { get; private set; }
        public int TeamId { get; private set; }

        /// <summary>
        /// True only for the Coach role; it gates the tab bar, the group text row and the action
        /// buttons.
        /// </summary>
        public bool IsCoach
        {
            get
            {
                return TeamRole == HOTeamDTO.TeamRole.Coach;
            }
        }

        /// <summary>
        /// Compares the shown person's ID with the signed-in person's ID, so members viewing their
        /// own page also get the action buttons.
        /// </summary>
        public bool IsLocalUser
        {
            get
            {
                return (this.HOTeamMember.Person.ID == AuthorizationUtils.LocalPerson.ID);
            }
        }

        /// <summary>
        /// Each read builds a new command around SendUserInformationImpl, so no state is kept
        /// between reads.
        /// </summary>
        public ReactiveCommand<Unit, DBReturnDTO> SendUserInformation
        {
            get
            {
                return ReactiveCommand.CreateFromTask<DBReturnDTO>(async cancel => await this.SendUserInformationImpl(), null);
            }
        }

        /// <summary>
        /// All context is fixed here; the page header and buttons built later read only these
        /// values.
        /// </summary>
        public HOPlayerViewModel(HOTeamMemberDTO hoTeamMember, int clubId, Guid clubGuid, HOTeamDTO.TeamRole teamRole, int teamId)
        {
            this.HOTeamMember = hoTeamMember;
            this.ClubId = clubId;
            this.ClubGuid = clubGuid;
            this.TeamRole = teamRole;
            this.TeamId = teamId;
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        #region Impl

        /// <summary>
        /// Sets IsBusy around the service call. A null result shows no dialog; success shows the
        /// server's message, and failure shows a fixed error text. The caller always gets a new
        /// empty DBReturnDTO, not the service result.
        /// </summary>
        private async Task<DBReturnDTO> SendUserInformationImpl()
        {
            this.IsBusy = true;

            var returnValue = await ServiceAPI.Person.SendUserInformation(this.HOTeamMember.Person.ID, this.ClubGuid, AuthorizationUtils.LocalPerson.ID);

            if (returnValue != null)
            {
                if (returnValue.IsSuccess)
                {
                    ShowAlertDialog(returnValue.Message);
                }
                else
                {
                    ShowAlertDialog("Der opstod desværre en fejl under udsendelse af loginoplysningerne.");
                }
            }

            this.IsBusy = false;

            return new DBReturnDTO();
        }

        protected override void InitPageHeaderItems()
        {
            // The base runs first; if PageHeaderItems is set after that, the header is not
            // rebuilt.
            base.InitPageHeaderItems();

            if (this.PageHeaderItems != null)
            {
                return;
            }

            // Tiles are added in display order: dynamic header, then the tab bar for coaches only,
            // then the content view header.
            var tileModels = new List<TileModel>();

            var dynamicHeaderConfig = new DynamicHeaderConfiguration()
            {
                TopImage = new ImageReference(this.HOTeamMember.Person.User?.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                Title = this.HOTeamMember.Person.PlayerInfo.NickName.HasVisibleCharacters() && this.HOTeamMember.Person.ID > 0 ? this.HOTeamMember.Person.FullName + "\n'" + this.HOTeamMember.Person.PlayerInfo.NickName + "'" : this.HOTeamMember.Person.FullName,
            };


            var textRows = new List<TextRow>();

            // A person with ID 0 shows the nickname (or empty text) instead of birth date and age.
            // For such a person the title is the full name alone, because the title adds the
            // quoted nickname only when ID > 0.
            if (this.HOTeamMember.Person.ID == 0)
            {
                textRows.Add(new TextRow(this.HOTeamMember.Person.PlayerInfo.NickName ?? "", (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
            }
            else
            {
                // Birth date on one line and age on the next, e.g. a verbose date followed by "12
                // år".
                textRows.Add(new TextRow(this.HOTeamMember.Person.BirthDate.FormatDayMonthYearVerbose(false) + "\n" + this.HOTeamMember.Person.BirthDate.Age() + " år", (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
            }

            // Shown only to coaches and only when the member's group has a visible name; the row
            // reads the name in quotes, a hyphen, then the lower-cased translated group word.
            if (IsCoach && HOTeamMember.TeamGroup != null && HOTeamMember.TeamGroup.Name.HasVisibleCharacters())
            {
                textRows.Add(new TextRow("\"" + HOTeamMember.TeamGroup.Name + "\"-" + TXT.Get("the_group").ToLower(), (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
            }

            dynamicHeaderConfig.TextRows = textRows;

            tileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.DynamicHeader.ToString(), Extras = dynamicHeaderConfig });

            if (IsCoach)
            {
                var tabBarConfiguration = new TabBarConfiguration();

                // Both items forward clicks to tabBarConfiguration.ItemClicked. The lambdas read
                // that property when a click happens, so a handler set after this method still
                // receives them.
                tabBarConfiguration.ItemModels = new List<SSMenuControlItemModel>() {
                    new SSMenuControlItemModel()
                        .SetIndexPath(0)
                        .SetIcon(new ImageReference("Player_80", ImageReference.ReferenceType.EmbeddedResource))
                        .SetTitle("Spillerinfo")
                        .SetTitleFont(Lib.AppResources.GetTabBarFont())
                        .SetVerticalSpacing(5)
                        .SetItemClicked(item => { tabBarConfiguration.ItemClicked.Invoke(item); }),
                    new SSMenuControlItemModel()
                        .SetIndexPath(1)
                        .SetIcon(new ImageReference("MO_Calendar_80", ImageReference.ReferenceType.EmbeddedResource))
                        .SetTitle("Fravær")
                        .SetTitleFont(Lib.AppResources.GetTabBarFont())
                        .SetVerticalSpacing(5)
                        .SetItemClicked(item => { tabBarConfiguration.ItemClicked.Invoke(item); })
                }.ToArray();

                tileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });
            }

            tileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            this.PageHeaderItems = tileModels;
        }

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            // Coaches and the local user get two groups, "PlayerInfo" and "PlayerAbsence";
            // everyone else gets null.
            if (IsCoach || IsLocalUser)
            {
                    return new List<DynamicButtonGroupModel>()
                    {
                        new DynamicButtonGroupModel()
                        {
                            Identifier = "PlayerInfo",
                            Buttons = new List<DynamicButtonModel>() { new DynamicButtonModel() {Title="Send login", Icon = "Door_Key_80", Action=()=>{ ConfirmSendUserInformation(); } },
                            }
                        },
                        new DynamicButtonGroupModel()
                        {
                            Identifier = "PlayerAbsence",
                            Buttons = new List<DynamicButtonModel>() { new DynamicButtonModel() {Title="Tilføj nyt fravær", Icon = "MO_Calendar_Add_80", Action=()=>{ AddAbsence(); } }}
                        },
                    };
            }

            return null;
        }

        /// <summary>
        /// Async void, so it runs on its own once started from the button action. It sends only
        /// when the custom Send option is chosen; cancelling does nothing.
        /// </summary>
        private async void ConfirmSendUserInformation()
        {
            var title = TXT.Confirm;
            var text = $"Vil du sende loginoplysninger til {this.HOTeamMember.Person.FullName}?";

            var selectedOption = await AwaitConfirmationDialog(text, title, RxInteraction.Command.CancelOption(), RxInteraction.Command.Custom1Option(TXT.Send));

            if (selectedOption == RxInteraction.Command.RecoveryOption.Custom1)
            {
                // Subscribe is needed because a ReactiveCommand's Execute observable does not run
                // until subscribed.
                SendUserInformation.Execute().Subscribe();
            }
        }

        private void AddAbsence()
        {
            // Opens the absence editor for this person, club and team; the last argument is passed
            // as null.
            RequestPage(new HOPlayerAbsenceEditPageRequest(HOTeamMember.Person.ID, this.ClubGuid, this.TeamId, null));
        }
        #endregion
    }
}
