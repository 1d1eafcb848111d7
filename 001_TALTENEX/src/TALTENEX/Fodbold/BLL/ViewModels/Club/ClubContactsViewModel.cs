// The club contacts tab: the club's contact persons with their assignment and SMS, call and e-mail buttons.
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.ErrorHandling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class ClubContactsViewModel : ViewModelBase
{
    public int ClubId { get; }

    /// <summary>
    /// Holds the last successfully parsed list. A failed or thrown load leaves it as it was, which
    /// is null before the first success.
    /// </summary>
    List<ClubContactDTO> _contacts;
    public List<ClubContactDTO> Contacts
    {
        get => _contacts;
        set => this.RaiseAndSetIfChanged(ref _contacts, value);
    }

    public ReactiveCommand<Unit, List<ClubContactDTO>> GetClubContacts { get; private set; }

    public ClubContactsViewModel(int clubId)
    {
        ClubId = clubId;
        GetClubContacts = ReactiveCommand.CreateFromTask(_ => GetClubContactsImpl());

        // Registers this view model under RuntimeID; CreateItem passes the same RuntimeID to each
        // contact tile's configuration.
        ViewModelProvider.Instance.Set(RuntimeID, this);

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        AddAnalyticsTrackingParameter("ClubId", clubId);
    }

    /// <summary>
    /// Fetches through a ServiceProxy call named GetClubContacts with the club id, then parses the
    /// reply. A parsed reply replaces Contacts and FlatListItems, and an empty or null list becomes
    /// a single no-contacts row. An unparsed reply sets UserContentError from the parse error, or
    /// from a generic data-transfer message when there is none. A thrown exception only clears
    /// IsBusy. The method returns Contacts, so a failed load returns the previous list.
    /// </summary>
    async Task<List<ClubContactDTO>> GetClubContactsImpl()
    {
        try
        {
            IsBusy = true;
            var service = new ServiceProxy<string>("GetClubContacts");
            service.AddRequestParameter(ClubId);
            var result = ClubContactDTO.ParseList(await service.Get());
            IsBusy = false;

            if (result.Parsed)
            {
                Contacts = result.ListOrDefault;
                FlatListItems = Contacts.NullOrEmpty()
                    ? ListItemModelFactory.NoDataDescription.List("Der er ingen kontaktpersoner tilknyttet denne klub", Styling.StyleManager.AppColor.BackgroundGray.ColorInfo)
                    : Contacts.Select(CreateItem).ToList();
            }
            else
            {
                UserContentError = result.Error ?? new ErrorInfo(TXT.DataTransferErrorMessage);
            }
        }
        catch
        {
            IsBusy = false;
        }

        return Contacts;
    }

    ListItemModel CreateItem(ClubContactDTO contact)
    {
        // Trim removes the stray space when the first or last name is missing. A contact without a
        // visible assignment gets no detail rows.
        var tile = new ListItemModel
        {
            CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
            Title = $"{contact.PersonName} {contact.PersonLastname}".Trim(),
            TextDetails = contact.AssignmentName.HasVisibleCharacters() ? new[] { new TextRow(contact.AssignmentName) } : new TextRow[0],
            Payload = contact,
            ShowVisualClickEffect = false
        };

        // There are up to three buttons: SMS and call need a phone number, and e-mail needs a
        // visible address. Absent buttons are null and filtered out. Example: a contact with only
        // an e-mail gets a single Email button, and a contact with neither gets an empty list.
        var buttons = (from x in new[]
        {
            contact.HasPhoneNumber() ? new ButtonConfiguration()
                .SetText("SMS")
                .SetIconBundleResource("Feedback_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetButtonAction(ip => RequestSMSComposer(contact.PhoneNumbers())) : null,
            contact.HasPhoneNumber() ? new ButtonConfiguration()
                .SetText("Ring")
                .SetIconBundleResource("Phone_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetButtonAction(ip => RequestPhoneDialer(contact.PhoneNumbers())) : null,
            contact.PersonEmail.HasVisibleCharacters() ? new ButtonConfiguration()
                .SetText("Email")
                .SetIconBundleResource("Email_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetButtonAction(ip => RequestEmailSender(null, contact.PersonEmail)) : null,
        } where x != null select x).ToList();

        tile.TileConfiguration = ContactPersonListItemTileConfiguration.Create(tile, RuntimeID, buttons, 3);

        return tile;
    }
}
