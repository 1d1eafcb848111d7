/*
 * Searches message center recipients under the HO configuration, filtered by the player, contact
 * and team-person switches, a team group and a sign-up status. The constructor starts loading the
 * filter options from the service and then applies the configuration's saved filter values.
 * GetMessageReceiverListImpl queries the service with the current filters and marks receivers
 * already in SelectedRecipients. It then builds a tree in which each player is followed by the
 * contact persons linked to it. MessageReceiverTreeWrappedAndGrouped turns that tree into styled
 * list items, where each player and its contacts form one visual group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MessageCenterSearchRecipientsViewModelHO : MessageCenterSearchRecipientsViewModelBase
    {
        [Reactive]
        public bool Player { get; set; }

        [Reactive]
        public bool Contact { get; set; }

        [Reactive]
        public bool TeamPerson { get; set; }

        [Reactive]
        public HOTeamGroupDTO TeamGroup { get; set; }

        [Reactive]
        public HOTeamActivitySignUpStatusDTO SignUpStatus { get; set; }

        [Reactive]
        public MessageReceiverFilterDTO MessageReceiverFilter { get; set; }

        [Reactive]
        public List<MessageReceiverListModel> MessageReceiverTree { get; set; }

        /// <summary>
        /// Rebuilt on every read from MessageReceiverTree and returns null when that tree is null
        /// or empty.
        /// </summary>
        public List<ListItemModel> MessageReceiverTreeWrappedAndGrouped
        {
            get
            {
                if (MessageReceiverTree.NullOrEmpty()) return null;

                TileIdentifier tileIdentifier = TileIdentifier.MessageCenterSearchRecipientsListItem;

                List<ListItemModel> converted = ListItemModelFactory.Wrap(MessageReceiverTree, tileIdentifier);
                converted.ForEach(x =>
                {
                    MessageReceiverListModel payload = (MessageReceiverListModel)x.Payload;

                    x.Title = payload.Receiver.Person.FullName;

                    string notificationSettingsText = GetNotificationSettingTypesText(payload.Receiver.Person.ID);
                    bool hasNotificationSettingsText = notificationSettingsText.HasVisibleCharacters();

                    List<TextRow> textDetails = new();

                    // Relation text
                    if (payload.Receiver.ShowText.HasVisibleCharacters())
                    {
                        // Related rows use size 9 and stand-alone rows size 10. The 3-point bottom
                        // padding is added only when a "Modtages som" row follows.
                        textDetails.Add(new TextRow(text: payload.Receiver.ShowText,
                                                    fontSize: payload.IsRelated ? 9 : 10,
                                                    fontWeight: SystemFontWeight.Regular,
                                                    textColorInfo: StyleManager.AppColor.CtaRed.ColorInfo, paddingBottom: hasNotificationSettingsText ? 3 : 0));
                    }

                    // Modtages som [x]
                    if (hasNotificationSettingsText)
                    {
                        textDetails.Add(new TextRow(text: "Modtages som: " + notificationSettingsText,
                                                    fontSize: 8,
                                                    fontWeight: SystemFontWeight.Regular,
                                                    textColorInfo: StyleManager.AppColor.FootballBlack.ColorInfo,
                                                    paddingBottom: 0));
                    }

                    x.TextDetails = textDetails.ToArray();
                    // The checkbox image mirrors IsSelected, so the list has to be re-read after a
                    // selection changes for the image to update.
                    x.RightAccessories = new ListItemAccessoryConfiguration[] { ListItemAccessoryConfiguration.ImageAccessory(ImageReference.ResourceImage(payload.Receiver.IsSelected ? "Checkbox_Checked_30" : "Checkbox_Unchecked_30")) };

                    // Worked case for a player P with two linked contacts A and B, in tree order
                    // P, A, B. P is not related but has relations, so it gets Top. A is related
                    // but not last, so it gets Middle. B is the last related, so it gets Bottom. A
                    // receiver with no relations keeps None.
                    CellGroupStyle cellGroupStyle = CellGroupStyle.None;
                    if (!payload.IsRelated && payload.HasRelations)
                    {
                        cellGroupStyle = CellGroupStyle.Top;
                    }
                    else if (payload.IsRelated && !payload.IsLastRelated)
                    {
                        cellGroupStyle = CellGroupStyle.Middle;
                    }
                    else if (payload.IsLastRelated)
                    {
                        cellGroupStyle = CellGroupStyle.Bottom;
                    }

                    x.TileConfiguration = new ListItemTileConfiguration(tileIdentifier) { CellGroupStyle = cellGroupStyle, LeftSideImage = ImageReference.RemoteProfileImage(payload.Receiver.Person?.ImageUrl), LeftSideImageInspectionEnabled = true, LeftSideImageInspectionTitle = payload.Receiver.Person?.FullName, LeftSideImageShape = Shape2D.Circle, TitleFontSize = payload.IsRelated ? StyleManager.AppFont.Body.Size : StyleManager.AppFont.ListItemTitle.Size, CellGroupStyleBottomPadding = 5, CellGroupStyleTopPadding = 5 };
                });

                return converted;
            }
        }

        public int TeamGroupSelectedIndex
        {
            get => _teamGroupSelectedIndex;
            set => this.RaiseAndSetIfChanged(ref _teamGroupSelectedIndex, value);
        }
        private int _teamGroupSelectedIndex;

        public int SignUpStatusIndex
        {
            get => _signUpStatusIndex;
            set => this.RaiseAndSetIfChanged(ref _signUpStatusIndex, value);
        }
        private int _signUpStatusIndex;

        /// <summary>
        /// The command is built anew on each read of the property, so the constructor's call runs
        /// its own instance.
        /// </summary>
        public ReactiveCommand<Unit, Unit> GetFormData => ReactiveCommand.CreateFromTask(_ => GetFormDataImpl());

        /// <summary>
        /// Any failure while loading the filter is swallowed, and the command always completes with
        /// Unit.Default.
        /// </summary>
        private async Task<Unit> GetFormDataImpl()
        {
            try
            {
                await GetMessageReceiverFilterImpl();
                return Unit.Default;
            }
            catch
            {
                return Unit.Default;
            }
        }

        public ReactiveCommand<Unit, MessageReceiverFilterDTO> GetMessageReceiverFilter => ReactiveCommand.CreateFromTask(_ => GetMessageReceiverFilterImpl());

        public MessageCenterSearchRecipientsViewModelHO(MessageCenterComposerConfigurationHO configuration, List<MessageReceiverDTO> selectedRecipients) : base(configuration, selectedRecipients)
        {
            // All three switches are set to true before the filter load starts. They are then
            // replaced by the configuration values.
            Player = true;
            Contact = true;
            TeamPerson = true;

            // The constructor does not await this load, so the assignments below run without
            // waiting for MessageReceiverFilter to arrive.
            GetFormData.Execute().Subscribe();

            // A null setting in the configuration becomes false.
            Player = configuration.FilterSetting_Player.GetValueOrDefault();
            Contact = configuration.FilterSetting_Contact.GetValueOrDefault();
            TeamPerson = configuration.FilterSetting_TeamPerson.GetValueOrDefault();

            TeamGroup = configuration.FilterSetting_TeamGroup;
            SignUpStatus = configuration.FilterSetting_SignUpStatus;
        }

        protected override async Task<List<MessageReceiverDTO>> GetMessageReceiverListImpl()
        {
            try
            {
                // When only team persons are searched, the team group and sign-up status are
                // cleared, so the request below sends 0 and -1 for them.
                if (!Player && !Contact && TeamPerson)
                {
                    TeamGroup = null;
                    SignUpStatus = null;
                }

                IsBusyGettingMessageReceiverList = true;
                // The busy state is both stored and broadcast under this message key. The same
                // pair is sent with false once the service call returns.
                RxMessageBus.SendMessage(true, "MessageCenterSearchRecipients_IsBusyGettingMessageReceiverList");

                await Task.Delay(750);

                MessageCenterComposerConfigurationHO filterConfiguration = (MessageCenterComposerConfigurationHO)Configuration;

                // A missing team group is sent as id 0 and a missing sign-up status as id -1.
                List<MessageReceiverDTO> messageReceivers = await ServiceAPI.MessageCenter.GetMessageReceiverListHO(name: Name,
                                                                                                                    teamId: filterConfiguration.TeamID,
                                                                                                                    clubGuid: filterConfiguration.ClubGuid,
                                                                                                                    player: Player,
                                                                                                                    contact: Contact,
                                                                                                                    teamPerson: TeamPerson,
                                                                                                                    activityId: filterConfiguration.ActivityID,
                                                                                                                    teamGroupId: TeamGroup != null ? TeamGroup.Id : 0,
                                                                                                                    signUpStatusId: SignUpStatus != null ? SignUpStatus.Id : -1);

                IsBusyGettingMessageReceiverList = false;
                RxMessageBus.SendMessage(false, "MessageCenterSearchRecipients_IsBusyGettingMessageReceiverList");

                // A null reply leaves the previous MessageReceivers and tree in place, and the
                // method then returns that earlier list, or an empty one if there was none.
                if (messageReceivers != null)
                {
                    if (SelectedRecipients.NotNullAndAny())
                    {
                        // Selection is restored by person ID, so every returned receiver whose
                        // person is in SelectedRecipients is marked selected.
                        messageReceivers.ForEach(x => x.IsSelected = SelectedRecipients.Exists(y => y.Person.ID == x.Person.ID));
                    }

                    // An empty reply does not rebuild the tree, so the old tree stays while
                    // MessageReceivers becomes the empty list.
                    if (messageReceivers.NotNullAndAny()) CreateMessageReceiverTree(messageReceivers);

                    MessageReceivers = messageReceivers;
                }

                UpdateAllRecipientsSelected();
                UpdateNumRecipientsCounter();

                return MessageReceivers ?? new List<MessageReceiverDTO>();
            }
            catch
            {
                return new List<MessageReceiverDTO>();
            }
        }

        /// <summary>
        /// Loads the options for the team group and sign-up status pickers. The coach flag is taken
        /// from the configured role.
        /// </summary>
        private async Task<MessageReceiverFilterDTO> GetMessageReceiverFilterImpl()
        {
            try
            {
                MessageCenterComposerConfigurationHO config = (MessageCenterComposerConfigurationHO)Configuration;

                IsBusy = true;
                MessageReceiverFilterDTO filter = await ServiceAPI.MessageCenter.GetMessageReceiverFilter(teamId: config.TeamID,
                                                                                                             clubGuid: config.ClubGuid,
                                                                                                             activityId: config.ActivityID,
                                                                                                             isCoach: config.Role == TeamRole.Coach);

                IsBusy = false;

                // A null reply keeps any earlier filter. In dev-debug builds it also shows an
                // error alert.
                if (filter != null)
                {
                    MessageReceiverFilter = filter;
                }
                else if (Global.IsDevDebug)
                {
                    RxInteraction.Command.ShowAlertDialog("GetMessageReceiverFilter", TXT.Get("error"));
                }

                // Returns the stored filter rather than the reply, so after a null reply this may
                // be the earlier value or null.
                return MessageReceiverFilter;
            }
            catch
            {
                return null;
            }
        }

        #region Select list pickers

        /// <summary>
        /// Builds the picker list with a "not chosen" entry (Id -1) at index 0 ahead of the
        /// filter's team groups. Example: groups A (Id 5) and B (Id 7) with TeamGroup Id 7 give the
        /// list [not chosen, A, B] and selectedIndex 2. A TeamGroup missing from the list gives -1.
        /// </summary>
        public List<HOTeamGroupDTO> GetTeamGroupPickerValues(out int selectedIndex)
        {
            List<HOTeamGroupDTO> list = new List<HOTeamGroupDTO>(MessageReceiverFilter?.TeamGroups ?? Enumerable.Empty<HOTeamGroupDTO>());
            list.Insert(0, new HOTeamGroupDTO() { Id = -1, Name = TXT.Get("not_chosen") });

            selectedIndex = TeamGroup == null ? 0 : list.FindIndex(x => x.Id == TeamGroup.Id);

            return list;
        }

        /// <summary>
        /// Same scheme as the team group picker: the "not chosen" entry sits at index 0, no status
        /// selected gives 0, and a status not in the list gives -1.
        /// </summary>
        public List<HOTeamActivitySignUpStatusDTO> GetSignUpStatusPickerValues(out int selectedIndex)
        {
            List<HOTeamActivitySignUpStatusDTO> list = new List<HOTeamActivitySignUpStatusDTO>(MessageReceiverFilter?.SignUpStatuses ?? Enumerable.Empty<HOTeamActivitySignUpStatusDTO>());
            list.Insert(0, new HOTeamActivitySignUpStatusDTO() { Id = -1, Name = TXT.Get("not_chosen") });

            selectedIndex = SignUpStatus == null ? 0 : list.FindIndex(x => x.Id == SignUpStatus.Id);

            return list;
        }

        #endregion Select list pickers

        #region Logic
        /// <summary>
        /// Walks baseList in order and skips any receiver whose ReceiverID is already in the tree.
        /// For a player, each relation ID is matched to a contact person in baseList whose own
        /// relations point back to that player. That contact is added as a related row right after
        /// the player.
        /// </summary>
        private void CreateMessageReceiverTree(List<MessageReceiverDTO> baseList)
        {
            List<MessageReceiverListModel> tree = new();

            baseList.ForEach(x =>
            {
                if (!tree.Exists(y => y.Receiver.ReceiverID == x.ReceiverID))
                {
                    MessageReceiverListModel model = new MessageReceiverListModel(x);
                    tree.Add(model);

                    if (x.RelationPersonId.NotNullAndAny())
                    {
                        // HasRelations is set from the relation IDs alone, even if no matching
                        // contact is found below.
                        model.HasRelations = true;
                        x.RelationPersonId.ForEach(r =>
                        {
                            if (x.Role == HOTeamDTO.TeamRole.Player)
                            {
                                var relatedCandidate = baseList.FirstOrDefault(c => c.Person.ID == r && c.Role == HOTeamDTO.TeamRole.ContactPerson && c.RelationPersonId is not null && c.RelationPersonId.Exists(r => r == x.Person.ID));
                                if (relatedCandidate is not null)
                                {
                                    model = new(relatedCandidate, x.Person.ID);
                                    // Worked case: a player with relation IDs [11, 12] marks
                                    // contact 12 as last. If 12 has no matching contact, no row in
                                    // that group is marked last.
                                    model.IsLastRelated = model.Receiver.Person.ID == x.RelationPersonId.Last();
                                    tree.Add(model);
                                }
                            }
                        });
                    }

                    // After the loop, model refers to the last related row added, or to the
                    // receiver's own row when none was added. The divider flag is therefore set on
                    // the final row of each group, and only when the player or contact switch is
                    // off.
                    model.ForceShowDivider = Player == false || Contact == false;
                }
            });

            MessageReceiverTree = tree;
        }

        #endregion
    }
}
