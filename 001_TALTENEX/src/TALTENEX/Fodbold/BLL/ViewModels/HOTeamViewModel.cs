/*
 * Drives a team page for the signed-in person's team. The constructor hands the team and the
 * person's role to the legacy view model, then registers this instance with ViewModelProvider
 * under RuntimeID. On the first resume it builds the header tiles (club logo and role, four tabs,
 * and a content header with a sponsor banner) and starts a background fetch of the bulletin-board
 * message count. Action buttons depend on the role: coaches get more of them. One button opens a
 * team-contact invitation dialog that loads club data, checks the form input and submits the
 * invite.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using System.Reactive.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOTeamViewModel : HOViewModelBase
    {
        public Action Ical { get; set; }

        private int _teamBoardNewMessagesCount = 0;

        /// <summary>
        /// Raises a change notification only when the value actually differs. It is written once
        /// per view, by GetTeamBoardMessageCount after the first resume.
        /// </summary>
        public int TeamBoardNewMessagesCount
        {
            get { return _teamBoardNewMessagesCount; }
            set { this.RaiseAndSetIfChanged(ref _teamBoardNewMessagesCount, value); }
        }

        /// <summary>
        /// The array order fixes each tab's index (0 to 3), and GetContentPageSponsorInfo uses the
        /// same indexes. The array is rebuilt, and TXT.Get is called again, on every access to the
        /// property.
        /// </summary>
        private (string title, string iconName)[] Tabs => new[]
        {
            (TXT.Get("activities"), "MO_Calendar_80"),
            (TXT.Get("club_activities"), "ClubCalendar_80"),
            (TXT.Get("bulletinboard"), "Comment_80"),
            (TXT.Get("the_team"), "LineUp_80")
        };

        HOTeamDTO _hoTeam;
        int _initialPageIndex;

        /// <summary>
        /// initialPageIndex is only used to pick the sponsor banner for the content header tile;
        /// anything outside 0 to 3 leaves that tile without a sponsor.
        /// </summary>
        public HOTeamViewModel(HOTeamDTO hoTeam, int initialPageIndex = 0)
        {
            _hoTeam = hoTeam;
            _initialPageIndex = initialPageIndex;

            // The base constructor has already created LegacyHOViewModel when this runs. Its Team
            // is set here so that GetTeamBoardMessageCount can read it later. The role is cast by
            // number from HOTeamDTO.TeamRole to the separate TeamRole type.
            LegacyHOViewModel.With(ho =>
            {
                ho.Team = _hoTeam;
                ho.TeamRole = (TeamRole)_hoTeam.Role;
            });

            // The invitation dialog passes RuntimeID as UnderlyingViewModelProviderId, so this
            // registration must happen before any dialog is opened.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Only the first resume builds headers and fetches the count; later resumes go
            // straight to the base handler.
            if (firstResume)
            {
                InitPageHeaderItems();
                GetTeamBoardMessageCount();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// Because it is async void, the resume handler does not wait for it. The count arrives
        /// later and reaches the view through the property's change notification. A temporary board
        /// view model is created only to run its count command.
        /// </summary>
        async void GetTeamBoardMessageCount()
        {
            var teamBoardViewModel = new ViewModels.HO.HOTeamBoardViewModel(
                LegacyHOViewModel.Team,
                LegacyHOViewModel.GetHOPerson(),
                false);

            var messageCount = await teamBoardViewModel.GetTeamBoardNewMessagesCount.Execute();

            TeamBoardNewMessagesCount = messageCount;
        }

        protected override void InitPageHeaderItems()
        {
            // PageHeaderItems being non-null means the headers were already built, so this method
            // builds them at most once.
            if (PageHeaderItems != null)
            {
                return;
            }

            var tileModels = new List<TileModel>();

            // For a contact person the subtitle is the role text followed by the contact person's
            // first name in brackets. Every other role shows only the role text.
            var subtitle = _hoTeam.Role == HOTeamDTO.TeamRole.ContactPerson
              ? $"{_hoTeam.Role.DisplayText()} ({_hoTeam.ContactPerson.FirstName})"
              : $"{_hoTeam.Role.DisplayText()}";

            var teamLogoConfig = new DynamicHeaderConfiguration
            {
                TopImage = new ImageReference(_hoTeam.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                Title = _hoTeam.Name,
                TextRows = new List<TextRow>
                {
                  new TextRow(subtitle, StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)
                }
            };

            // Tiles are added in display order: dynamic header, tab bar, then content view header.
            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = teamLogoConfig,
            });

            var tabBarConfiguration = new TabBarConfiguration();

            var tabItemModels = new List<SSMenuControlItemModel>();

            for (int i = 0; i < Tabs.Length; i++)
            {
                var tabInfo = Tabs[i];
                var tabTitle = tabInfo.title;
                var tabIcon = tabInfo.iconName;

                // SetIndexPath(i) ties each item to its position in Tabs. The click lambda
                // captures tabBarConfiguration, whose ItemModels are only assigned after this
                // loop, but the lambda runs only at click time.
                tabItemModels.Add(new SSMenuControlItemModel()
                    .SetIndexPath(i)
                    .SetIcon(new ImageReference(tabIcon, ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle(tabTitle)
                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked(item => tabBarConfiguration.ItemClicked(item)));
            }

            tabBarConfiguration.ItemModels = tabItemModels.ToArray();

            tileModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration,
            });

            // The sponsor shown here follows the starting page index, not whichever tab is
            // selected later.
            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = GetContentPageSponsorInfo(_initialPageIndex)
            });

            PageHeaderItems = tileModels;
        }

        /// <summary>
        /// Each local function builds a new button model on every call, so the two groups below
        /// never share button instances.
        /// </summary>
        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            DynamicButtonModel helpItem() => new DynamicButtonModel()
            {
                Title = "Hjælp",
                Icon = "Info_80",
                Action = () => RequestHelpContent(FlexiblePageName == "ClubActivitiesList" ? "AppClubActivityGuide" : "AppKampKlarGuide")
            };

            DynamicButtonModel composeMessageItem() => new DynamicButtonModel()
            {
                Title = _hoTeam.Role == HOTeamDTO.TeamRole.Coach ? "Send besked til holdet" : "Send besked",
                Icon = "MessageSettings_80",
                Action = () =>
                {
                    var messageComposerViewInteraction = new MessageCenterComposerViewInteraction()
                    {
                        ComposerConfiguration = new TALTENEX.Fodbold.BLL.Messaging.MessageCenter.MessageCenterComposerConfigurationHO(MessageCenterComposerMode.HOTeam, _hoTeam.Id, _hoTeam.ClubGUID, (TeamRole)_hoTeam.Role)
                    };

                    StartViewInteraction(messageComposerViewInteraction);
                }
            };

            DynamicButtonModel invitePersonItem() => new DynamicButtonModel()
            {
                Title = "Inviter ny holdkontakt",
                Icon = "Send2_80",
                Action = () => ShowTeamPersonInvitationDialog()
            };

            DynamicButtonModel messageSettings() => new DynamicButtonModel()
            {
                Title = "Beskedindstillinger",
                Icon = "Settings_80",
                Action = () => RequestPage(new SettingsHOTeamPageRequest(_hoTeam.Name, _hoTeam.Id, _hoTeam.ClubGUID))
            };

            DynamicButtonModel addAbsence() => new DynamicButtonModel()
            {
                Title = TXT.Get("absence"),
                Icon = "MO_Calendar_80",
                Action = () => RequestPage(new HOPlayerAbsencePageRequest(_hoTeam)),
            };

            DynamicButtonModel addActivity() => new DynamicButtonModel()
            {
                Title = "Opret aktivitet",
                Icon = "ic_add_white_36pt",
                Action = () => RequestPage(new HOCreateActivityViewModel.HOCreateActivityPageRequest(_hoTeam)),
            };

            DynamicButtonModel addToCalendar() => new DynamicButtonModel()
            {
                Title = "Tilføj aktiviteter til kalender",
                Icon = "MO_Calendar_Add_80",
                Action = () => RequestIcal(_hoTeam.MyTeamActivityCalendarURL, ICalContentType.HOActivities)
            };

            DynamicButtonModel editTeam() => new DynamicButtonModel()
            {
                Title = "Rediger holdet",
                Icon = "MO_Team_80",
                Action = () => RequestPage(new PageRequest<HOTeamDTO>("HOEditTeam", _hoTeam))
            };

            var dynamicButtonModels = new List<DynamicButtonModel>();

            // Coaches get seven buttons, starting with creating an activity. Every other role gets
            // four, including absence registration but no editing or inviting.
            if (_hoTeam.Role == HOTeamDTO.TeamRole.Coach)
            {
                dynamicButtonModels.Add(addActivity());
                dynamicButtonModels.Add(editTeam());
                dynamicButtonModels.Add(composeMessageItem());
                dynamicButtonModels.Add(invitePersonItem());
                dynamicButtonModels.Add(addToCalendar());
                dynamicButtonModels.Add(messageSettings());
                dynamicButtonModels.Add(helpItem());
            } else
            {
                dynamicButtonModels.Add(composeMessageItem());
                dynamicButtonModels.Add(addToCalendar());
                dynamicButtonModels.Add(addAbsence());
                dynamicButtonModels.Add(helpItem());
            }

            // The first group has no Identifier; the second group is tagged "EditTeam".
            var buttonGroupModels = new List<DynamicButtonGroupModel>
            {
                new DynamicButtonGroupModel
                {
                    Buttons = dynamicButtonModels,
                }
            };

            var editTeamDynamicButtonModels = new List<DynamicButtonModel>();

            // Same role split as the first group, except that for coaches "edit team" comes first.
            if (_hoTeam.Role == HOTeamDTO.TeamRole.Coach)
            {
                editTeamDynamicButtonModels.Add(editTeam());
                editTeamDynamicButtonModels.Add(addActivity());
                editTeamDynamicButtonModels.Add(composeMessageItem());
                editTeamDynamicButtonModels.Add(invitePersonItem());
                editTeamDynamicButtonModels.Add(addToCalendar());
                editTeamDynamicButtonModels.Add(messageSettings());
                editTeamDynamicButtonModels.Add(helpItem());
            } else
            {
                editTeamDynamicButtonModels.Add(composeMessageItem());
                editTeamDynamicButtonModels.Add(addToCalendar());
                editTeamDynamicButtonModels.Add(addAbsence());
                editTeamDynamicButtonModels.Add(helpItem());
            }

            buttonGroupModels.Add(new DynamicButtonGroupModel
            {
                Identifier = "EditTeam",
                Buttons = editTeamDynamicButtonModels
            });

            return buttonGroupModels;
        }

        /// <summary>
        /// Every early exit dismisses the HUD before showing its alert, so the spinner never stays
        /// on screen over an error.
        /// </summary>
        private async void ShowTeamPersonInvitationDialog()
        {
            ShowHudSpinner();
            await Task.Delay(TimeSpan.FromSeconds(0.25));

            var club = await ClubAPI.GetKOClub(_hoTeam.ClubGUID);

            if (club == null)
            {
                DismissHud();
                ShowAlertDialog("Der kan ikke inviteres holdkontakt da klub-data ikke er tilgængelig");
                return;
            }

            // Team assignments are looked up by the club's FodaClubId, while the invite itself is
            // later sent with ClubId.
            var teamAssignments = await Team.GetListTeamAssignment(club.FodaClubId);

            if (teamAssignments == null)
            {
                DismissHud();
                ShowAlertDialog("Der kan ikke inviteres holdkontakt da holdhverv ikke er tilgængelig");
                return;
            }

            DismissHud();

            var interaction = new HOTeamInvitationViewInteraction()
            {
                DialogTitle = "Inviter holdkontakt",
                UnderlyingViewModelProviderId = RuntimeID,
                TeamAssignments = teamAssignments,
                SubmitAction = async (interaction) =>
                {
                    // Input is checked in order: empty email, then email format, then a positive
                    // team assignment id. Only the first failure is reported, and the dialog stays
                    // open.
                    if (interaction.EmailInputText.NullOrEmpty())
                    {
                        ShowAlertDialog("Indtast en email adresse", TXT.Info, TXT.Ok);
                        return;
                    }

                    if (!interaction.EmailInputText.IsEmail(18))
                    {
                        ShowAlertDialog("Det indtastede skal være en email adresse", TXT.Info, TXT.Ok);
                        return;
                    }

                    if (interaction.TeamAssignmentId <= 0)
                    {
                        ShowAlertDialog("Der skal vælges et holdhverv", TXT.Info, TXT.Ok);
                        return;
                    }

                    // SubmissionWillBegin and SubmissionDidEnd surround the request and the
                    // throttle. DidEnd fires before IsSuccess is checked, so the dialog is told
                    // the submission ended whether the invite succeeded or failed.
                    interaction.SubmissionWillBegin?.Invoke();
                    var throttle = AlreTor.BLL.Timing.Throttle.Initialize(600d);

                    var insertResult = await PersonAPI.InsertTeamPersonInvite(club.ClubId, _hoTeam.Id, interaction.EmailInputText, interaction.TeamAssignmentId, interaction.CommentInputText, AuthorizationUtils.LocalUser.UserID);

                    await throttle.Finalize();

                    interaction.SubmissionDidEnd?.Invoke();

                    // On success the code waits for the user to dismiss the alert before closing
                    // the dialog through CloseDialogRequest. On failure the dialog stays open so
                    // the input can be corrected.
                    if (insertResult.IsSuccess)
                    {
                        await AwaitAlertDialog(insertResult.MessageText, TXT.Info, true);
                        interaction.CloseDialogRequest?.Invoke();
                        await Task.Delay(TimeSpan.FromSeconds(0.15));
                    } else
                    {
                        ShowAlertDialog(insertResult.MessageText, TXT.Error, TXT.Ok);
                    }
                },
                CloseDialogRequest = () => RequestCloseView()
            };

            StartViewInteraction(interaction);
        }

        /// <summary>
        /// Maps a tab index to its banner type, in Tabs order: activities, club activities,
        /// bulletin board, then the team. Any other index returns null.
        /// </summary>
        public override Sponsor.SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
            Sponsor.SponsorInfo sponsorInfo = null;

            switch (pageIndex)
            {
                case 0:
                    sponsorInfo = new Sponsor.SponsorInfo(SponsorBannerType.KampKlarActivities);
                    break;
                case 1:
                    sponsorInfo = new Sponsor.SponsorInfo(SponsorBannerType.ClubActivityList);
                    break;
                case 2:
                    sponsorInfo = new Sponsor.SponsorInfo(SponsorBannerType.KampKlarBulletinBoard);
                    break;
                case 3:
                    sponsorInfo = new Sponsor.SponsorInfo(SponsorBannerType.KampKlarPersonInfo);
                    break;
            }

            return sponsorInfo;
        }
    }
}
