/*
 * Shows one person's profile: a page header with picture, name and assignment, then tiles for
 * contact details and home address. The constructor computes visibility flags once from the
 * person's fields, and those flags decide which tiles, rows and buttons are built. InitTiles puts
 * the tiles into FlatListItems, or a single no-data item when neither tile applies. When a contact
 * relation type other than None is given, the header also gets a remove button that runs
 * RemoveContactRelation. That method asks for confirmation, calls the matching delete service, and
 * on success broadcasts a change message and closes the view.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels.Person
{
    public class PersonInfoViewModel : ViewModelBase
    {
        private UnifiedPerson _person = null;
        public UnifiedPerson Person { get => _person; set => this.RaiseAndSetIfChanged(ref _person, value); }

        /// <summary>
        /// None means no remove button. Responsibility selects the relation texts and
        /// DeletePersonContact, and any other value selects the contact-person texts and
        /// DeletePlayerContact.
        /// </summary>
        public ContactRelationType ActiveContactRelationType { get; private set; }

        public bool AllowVisibleAddress { get; private set; }
        public bool AllowVisibleMobile { get; private set; }
        public bool AllowVisibleEmail { get; private set; }
        /// <summary>
        /// The contact tile appears if either a phone or an email can be shown.
        /// </summary>
        public bool AllowVisibleContactInfo => AllowVisibleMobile || AllowVisibleEmail;

        public PersonInfoViewModel(UnifiedPerson person, ContactRelationType contactRelationType = ContactRelationType.None) : base()
        {
            Person = person;
            ActiveContactRelationType = contactRelationType;

            AllowVisibleAddress = this.Person.Address.HasVisibleCharacters();
            // True when Mobile has text, or when Mobile is blank but DialablePhoneNumbers has
            // entries.
            AllowVisibleMobile = this.Person.Mobile.HasVisibleCharacters() || !this.Person.DialablePhoneNumbers.NullOrEmpty();
            AllowVisibleEmail = this.Person.Email.HasVisibleCharacters();
        }

        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            // Builds the header only if PageHeaderItems is still null after the base call, so an
            // existing header is never replaced.
            if (PageHeaderItems != null)
                return;

            // Picture and names
            var items = new List<TileModel>();
            var pageHeaderExtra = new PersonPageHeaderConfiguration()
            {
                Person = Person,
                ImageUrl = Person.ImageUrl,
                Title = Person.NickName.HasVisibleCharacters() ? Person.FirstName + " '" + Person.NickName + "' " + Person.LastName : Person.FullName,
                Summary = Person.AssignmentName.HasVisibleCharacters() ? Person.AssignmentName : ""
            };

            // Actions
            if (ActiveContactRelationType != ContactRelationType.None)
            {
                var actions = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                    new ButtonConfiguration()
                        .SetText(ActiveContactRelationType == ContactRelationType.Responsibility ? TXT.Get("remove", "contact_relation") : TXT.Get("remove", "contact_person"))
                        .SetIconBundleResource("RemovePerson_80")
                        .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() => RemoveContactRelation((decimal)Person.ID))
                );
                pageHeaderExtra.ChildControlConfigurations.Add(actions);
            }
            

            // The second tile has no extras; it only adds a gray content header below the floating
            // page header.
            items.AddMany(
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = pageHeaderExtra
                },
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            );
            PageHeaderItems = items;
        }

        public void InitTiles()
        {
            var items = new List<ListItemModel>();

            if (AllowVisibleContactInfo)
                items.Add(GetContactTile());

            if (AllowVisibleAddress)
                items.Add(GetLocationTile());

            // The no-data text shows only when both tiles are hidden, so the list is never empty.
            if (!AllowVisibleContactInfo && !AllowVisibleAddress)
                items.Add(ListItemModelFactory.NoDataDescription.Item(TXT.Get("no_shared_contact_info")));

            FlatListItems = items;
        }

        private ListItemModel GetContactTile()
        {
            var contactInfo = new ContactDTO()
            {
                PersonTelephone1 = Person.Phone,
                PersonEmail = Person.Email,
                PersonMobile = Person.Mobile
            };

            var tile = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
            };
            // This configuration is set on the tile before the tile is passed to Create further
            // down, whose result then replaces it.
            tile.TileConfiguration = new ContactPersonListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
            {
                ShowVisualClickEffect = false,
                LeftSideImageInspectionTitle = Person.FullName,
                LeftSideImageInspectionEnabled = true,
                AddExtraTopAndBottomPadding = true
            };
            tile.Payload = contactInfo;
            tile.Index = 1;

            // Builds up to three buttons and drops those whose channel is hidden; for example,
            // when only email is visible the list holds just the Email button. SMS and call both
            // use the contact's preferred phone number.
            var horisontalConfig = (from x in new ButtonConfiguration[] {
                AllowVisibleMobile ? new ButtonConfiguration()
                    .SetText("SMS")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction(ip => RequestSMSComposer(contactInfo.PreferredPhoneNumber().ToNewArray())) : null,
                AllowVisibleMobile ? new ButtonConfiguration()
                    .SetText("Mobil")
                    .SetIconBundleResource("Phone_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction(ip => RequestPhoneDialer(contactInfo.PreferredPhoneNumber().ToNewArray())) : null,
                AllowVisibleEmail ? new ButtonConfiguration()
                    .SetText("Email")
                    .SetIconBundleResource("Email_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction(ip => RequestEmailSender(null, contactInfo.PersonEmail))  : null,
            } where x != null select x).ToList();

            tile.TileConfiguration = ContactPersonListItemTileConfiguration.Create(tile, RuntimeID, horisontalConfig, 3);
            tile.Title = TXT.Get("contact");

            var textDetails = new List<TextRow>();
            // The rows follow the same flags as the buttons, so a hidden channel adds neither a
            // row nor a button.
            if (AllowVisibleMobile)
                textDetails.Add(new TextRow("Mobil: " + Person.Mobile));
            if(AllowVisibleEmail)
                textDetails.Add(new TextRow("Email: " + Person.Email));

            tile.TextDetails = textDetails.ToArray();

            return tile;
        }

        private ListItemModel GetLocationTile()
        {
            // The location tile calls this action with its map model, and the action passes that
            // model to RequestMap.
            Action<MapModel> openLocationInMapAppAction = x => RequestMap(x);
            var tileConfig = LocationListItemTileConfiguration.Create(Person.Address, Person.City, Person.Zip, openLocationInMapAppAction);

            tileConfig.CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo;
            tileConfig.AddExtraTopAndBottomPadding = true;

            var tile = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.LocationListItem.ToString(),
                TileConfiguration = tileConfig,
                Title = "Bopæl"
            };

            var textDetails = new List<TextRow>();
            if (AllowVisibleAddress)
                textDetails.Add(new TextRow(Person.Address ?? ""));
            // The zip/city row is added only when it has visible text, so an address without them
            // gives a single row.
            if (Person.ZipCity.HasVisibleCharacters())
                textDetails.Add(new TextRow(Person.ZipCity ?? ""));
            tile.TextDetails = textDetails.ToArray();

            return tile;
        }

        /// <summary>
        /// Confirm first; choosing Cancel leaves everything unchanged and makes no service call.
        /// </summary>
        private async void RemoveContactRelation(decimal contactId)
        {
            var isResponsibilityRelation = ActiveContactRelationType == ContactRelationType.Responsibility;
            var changeHeadline = isResponsibilityRelation ? TXT.Get("remove", "contact_relation") : TXT.Get("remove", "contact_person");

            var changeBody = isResponsibilityRelation ? TXT.Get("remove_relation_message") : TXT.Get("remove_contact_message");
            var userInputResult = await AwaitConfirmationDialog(changeBody, changeHeadline, RxInteraction.Command.CancelOption(), RxInteraction.Command.ContinueOption());

            if (userInputResult == RxInteraction.Command.RecoveryOption.Continue)
            {
                try
                {
                    IsBusy = true;
                    DBReturnStatus contactResult;
                    if (isResponsibilityRelation)
                        contactResult = await ServiceAPI.Person.DeletePersonContact((decimal)AuthorizationUtils.LocalPerson.ID, contactId);
                    else
                        contactResult = await ServiceAPI.Person.DeletePlayerContact((decimal)AuthorizationUtils.LocalPerson.ID, contactId);

                    // On success, true is published under the key "UserContactsListIsDirty", which
                    // signals that the contact list has changed, and then the view closes. On
                    // failure, the service's message text is shown.
                    if (contactResult.IsSuccess)
                    {
                        RxMessageBus.SendMessage<bool>(true, "UserContactsListIsDirty");
                        RequestCloseView();
                    }
                    else
                    {
                        ShowAlertDialog(contactResult.MessageText);
                    }
                    IsBusy = false;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    ShowAlertDialog(isResponsibilityRelation ? TXT.Get("contact_relation_deletion_error") : TXT.Get("contact_person_deletion_error"));
                }
            }
        }
    }
}
