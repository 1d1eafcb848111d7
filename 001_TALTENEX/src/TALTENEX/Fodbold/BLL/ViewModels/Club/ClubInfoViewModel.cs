// The club info tab: the club's address, contact details, union and kit as a flat list.
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class ClubInfoViewModel : ViewModelBase
{
    public int ClubId { get; }

    /// <summary>
    /// Holds the last successfully loaded info; a failed load leaves it unchanged.
    /// </summary>
    ClubInfoDTO _clubInfo;
    public ClubInfoDTO ClubInfo
    {
        get => _clubInfo;
        set => this.RaiseAndSetIfChanged(ref _clubInfo, value);
    }

    public ReactiveCommand<Unit, ClubInfoDTO> GetClubInfo { get; private set; }

    public ClubInfoViewModel(int clubId)
    {
        ClubId = clubId;
        GetClubInfo = ReactiveCommand.CreateFromTask(_ => GetClubInfoImpl());

        ViewModelProvider.Instance.Set(RuntimeID, this);

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        AddAnalyticsTrackingParameter("ClubId", clubId);
    }

    /// <summary>
    /// The API call returns a success flag, the info and an error text. On success, ClubInfo and
    /// FlatListItems are replaced; otherwise UserContentError gets the error text or a generic
    /// data-transfer message. A thrown exception only clears IsBusy. The method returns ClubInfo
    /// either way, so a failed load yields the previous value or null.
    /// </summary>
    async Task<ClubInfoDTO> GetClubInfoImpl()
    {
        try
        {
            IsBusy = true;
            var (success, clubInfo, error) = await ServiceAPI.Club.GetClubInfo(ClubId);
            IsBusy = false;

            if (success)
            {
                ClubInfo = clubInfo;
                FlatListItems = CreateItems(clubInfo);
            }
            else
            {
                UserContentError = new ErrorInfo(error ?? TXT.DataTransferErrorMessage);
            }
        }
        catch
        {
            IsBusy = false;
        }

        return ClubInfo;
    }

    List<ListItemModel> CreateItems(ClubInfoDTO info)
    {
        // Groups appear in a fixed order: address, postal address, contact, membership, kit. Add
        // drops a group when none of its lines is visible, and if all groups are dropped a single
        // no-data item takes their place.
        var items = new List<ListItemModel>();

        // Zip and city are joined and then trimmed. Zip "5000" with no city gives "5000", and
        // neither gives an empty line that Add skips.
        Add(items, "Adresse", info.Attention, info.Adress1, info.Adress2, $"{info.Zip} {info.City}".Trim(), info.CountryName);
        Add(items, "Postadresse", info.MailName, info.MailAdressCo, info.MailAdress1, info.MailAdress2, $"{info.MailZip} {info.MailCity}".Trim(), info.MailCountry);
        Add(items, TXT.Get("contact"), info.Telephone1, info.Telephone2, info.Fax, info.Email, info.Homepage);
        Add(items, "Medlem af", info.MemberOf);
        Add(items, "Klubdragt", Kit("Trøje", info.Shirt1, info.Shirt2), Kit("Shorts", info.Shorts1, info.Shorts2), Kit("Strømper", info.Socks1, info.Socks2));

        if (items.Count == 0)
            items.Add(ListItemModelFactory.NoDataDescription.Item("Der er ingen oplysninger om klubben"));

        return items;
    }

    /// <summary>
    /// Example: shirt colours "Rød" and "Hvid" give "Trøje: Rød / Hvid", only "Rød" gives "Trøje:
    /// Rød", and none gives null, which Add then skips.
    /// </summary>
    static string Kit(string name, string first, string second)
    {
        var colors = string.Join(" / ", new[] { first, second }.Where(x => x.HasVisibleCharacters()));
        return colors.HasVisibleCharacters() ? $"{name}: {colors}" : null;
    }

    // A group with no visible line is left out.
    static void Add(List<ListItemModel> items, string title, params string[] lines)
    {
        var rows = new List<TextRow>();
        foreach (var line in lines)
        {
            if (line.HasVisibleCharacters())
                rows.Add(new TextRow(line));
        }

        if (rows.Count == 0)
            return;

        // Each kept group becomes a non-clickable list item on the grey background, with its
        // visible lines as detail rows in input order.
        items.Add(new ListItemModel
        {
            CellIdentifier = TileIdentifier.ListItem.ToString(),
            Title = title,
            TextDetails = rows.ToArray(),
            ShowVisualClickEffect = false,
            Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                ShowVisualClickEffect = false,
                CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo
            }
        });
    }
}
