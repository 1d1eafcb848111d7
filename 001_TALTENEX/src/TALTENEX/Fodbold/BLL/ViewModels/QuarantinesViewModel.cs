/*
 * Loads player quarantine bookings for one football pool or one club and turns each booking into a
 * two-column list item of labels and values. A constructor fixes the scope and ids, and the
 * GetBookings command runs GetBookingsImpl, which sets the footer text and picks one of three
 * loaders by scope and flag. Each loader sets IsBusy around the API call and stores the parsed
 * bookings in its own list property. It then maps every booking through GetListItemModel into
 * FlatListItems, falling back to a single no-data item when nothing came back. A failed parse sets
 * UserContentError instead, and any exception is swallowed after IsBusy is cleared.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TXT = TALTENEX.Fodbold.BLL.TXT;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class QuarantinesViewModel : ViewModelBase
{
    /// <summary>
    /// Selects which id the loads use: Pool goes through the pool booking call with _poolId, and
    /// Club goes through the club booking call with _clubId.
    /// </summary>
    public enum QuarantineScope
    {
        Pool,
        Club
    }

    private QuarantineScope _scope;
    /// <summary>
    /// Read only for Pool scope, where true routes the load to PoolPlayerBookingList and false to
    /// PoolBookingNonTALTENEXList; both paths make the same API call.
    /// </summary>
    private bool _isTALTENEX;
    private int _clubId;
    private int _poolId;
    /// <summary>
    /// Each loader writes only its own list, so a load in one path leaves the other two at their
    /// previous value, which is null until first filled.
    /// </summary>
    private List<DAL.AppService.DTO.PlayerBooking> _poolPlayerBookingList;
    private List<DAL.AppService.DTO.PlayerBooking> _poolBookingsNonTALTENEXList;
    private List<DAL.AppService.DTO.PlayerBooking> _clubPlayerBookingList;

    /// <summary>
    /// RaiseAndSetIfChanged stores the value and raises a change notification only when it differs
    /// by default equality, which for List means reference identity.
    /// </summary>
    public List<DAL.AppService.DTO.PlayerBooking> PoolPlayerBookingList
    {
        get => _poolPlayerBookingList;
        set => this.RaiseAndSetIfChanged(ref _poolPlayerBookingList, value);
    }

    public List<DAL.AppService.DTO.PlayerBooking> PoolBookingNonTALTENEXList
    {
        get => _poolBookingsNonTALTENEXList;
        set => this.RaiseAndSetIfChanged(ref _poolBookingsNonTALTENEXList, value);
    }

    public List<DAL.AppService.DTO.PlayerBooking> ClubPlayerBookingList
    {
        get => _clubPlayerBookingList;
        set => this.RaiseAndSetIfChanged(ref _clubPlayerBookingList, value);
    }

    /// <summary>
    /// Each execution awaits GetBookingsImpl and yields Unit; a ReactiveCommand reports itself
    /// unable to execute while a previous run is still in progress.
    /// </summary>
    public ReactiveUI.ReactiveCommand<Unit, Unit> GetBookings { get; private set; }

    /// <summary>
    /// Set from the scope at the start of each load; as a plain auto-property its setter raises no
    /// change notification.
    /// </summary>
    public string FooterDescription { get; private set; }

    /// <summary>
    /// This overload stores only the scope and the flag, so the club and pool ids stay 0.
    /// </summary>
    public QuarantinesViewModel(QuarantineScope scope, bool isTALTENEX)
    {
        _scope = scope;
        _isTALTENEX = isTALTENEX;

        // Creating the command does not start a load, so a caller must execute GetBookings before
        // any list or FlatListItems is filled.
        GetBookings = ReactiveUI.ReactiveCommand.CreateFromTask(_ => GetBookingsImpl());

        ViewModelProvider.Instance.Set(RuntimeID, this);

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
    }

    /// <summary>
    /// Stores both ids while _isTALTENEX keeps its default false, so a Pool-scoped instance built
    /// here always loads through the PoolBookingNonTALTENEXList path.
    /// </summary>
    public QuarantinesViewModel(QuarantineScope scope, int clubId, int poolId)
    {
        _scope = scope;
        _clubId = clubId;
        _poolId = poolId;

        GetBookings = ReactiveUI.ReactiveCommand.CreateFromTask(_ => GetBookingsImpl());

        ViewModelProvider.Instance.Set(RuntimeID, this);

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        // Only the id that matches the scope is added as a tracking parameter; for example, Club
        // scope with clubId 12 adds ClubId = 12 and ignores poolId.
        if (scope == QuarantineScope.Club)
            AddAnalyticsTrackingParameter("ClubId", clubId);
        else
            AddAnalyticsTrackingParameter("PoolId", poolId);
    }

    private async Task<Unit> GetBookingsImpl()
    {
        // The footer text is set before the awaited load, so it is in place even when the load
        // fails or throws.
        switch (_scope)
        {
            case QuarantineScope.Pool:
                FooterDescription = "Karantæner optjent/afsonet i pokalturneringer og eventuelle oprykningskampe fremgår ikke af denne side.";
                // Both branches call the same pool endpoint with _poolId and differ only in which
                // list property receives the data.
                if (_isTALTENEX)
                    await GetPoolBookingsImpl();
                else
                    await GetPoolBookingsNonTALTENEXImpl();
                break;
            case QuarantineScope.Club:
                FooterDescription = "Karantæneoplysninger er ikke nødvendigvis komplette.";
                await GetClubPlayerBookingsImpl();
                break;

        }

        // Loader return values are discarded here; callers see the outcome through the list
        // properties, FlatListItems and UserContentError.
        return Unit.Default;
    }

    private async Task<List<DAL.AppService.DTO.PlayerBooking>> GetPoolBookingsImpl()
    {
        try
        {
            // IsBusy is cleared right after the await and before mapping, so it is false again
            // whether the call returns, mapping throws or the catch runs.
            IsBusy = true;
            var response = await DAL.AppService.API.FDK.BookingAPI.GetPoolPlayerBooking(_poolId);
            IsBusy = false;

            // When Parsed is false nothing is mapped and FlatListItems keeps whatever an earlier
            // load put there; only the error is set.
            if (response.Parsed)
            {
                PoolPlayerBookingList = response.Data;

                var listItems = new List<ListItemModel>();

                // The null-conditional call skips mapping when Data is null, which then ends in
                // the no-data item just as an empty list does.
                PoolPlayerBookingList?.ForEach(item =>
                {
                    var listItem = GetListItemModel(item);
                    listItems.Add(listItem);
                });

                // A null or empty booking list yields exactly one placeholder item, so a parsed
                // response never leaves FlatListItems as an empty collection.
                if (listItems.Any())
                    FlatListItems = listItems;
                else
                    FlatListItems = new List<ListItemModel>() { ListItemModelFactory.NoDataDescription.Item("Ingen karantæner tildelt p.t.") };
            }
            else
                UserContentError = new ErrorInfo(TXT.DataTransferErrorMessage);
        }
        catch
        {
            // Every exception, from the API call or from GetListItemModel, ends here with no error
            // shown; FlatListItems keeps its previous value, though PoolPlayerBookingList may
            // already hold the new data if mapping threw.
            IsBusy = false;
        }

        // Returns the property, so after a failure it yields the previous list or null.
        return PoolPlayerBookingList;
    }

    /// <summary>
    /// Same flow as the pool load above, but the result is stored in PoolBookingNonTALTENEXList.
    /// </summary>
    private async Task<List<DAL.AppService.DTO.PlayerBooking>> GetPoolBookingsNonTALTENEXImpl()
    {
        try
        {
            IsBusy = true;
            var response = await DAL.AppService.API.FDK.BookingAPI.GetPoolPlayerBooking(_poolId);
            IsBusy = false;

            if (response.Parsed)
            {
                PoolBookingNonTALTENEXList = response.Data;

                var listItems = new List<ListItemModel>();

                PoolBookingNonTALTENEXList?.ForEach(item =>
                {
                    var listItem = GetListItemModel(item);
                    listItems.Add(listItem);
                });

                if (listItems.Any())
                    FlatListItems = listItems;
                else
                    FlatListItems = new List<ListItemModel>() { ListItemModelFactory.NoDataDescription.Item("Ingen karantæner tildelt p.t.") };
            }
            else
                UserContentError = new ErrorInfo(TXT.DataTransferErrorMessage);
        }
        catch
        {
            IsBusy = false;
        }

        return PoolBookingNonTALTENEXList;
    }

    private async Task<List<DAL.AppService.DTO.PlayerBooking>> GetClubPlayerBookingsImpl()
    {
        try
        {
            IsBusy = true;
            // Club scope queries by _clubId; the rest mirrors the pool loaders, including the
            // single placeholder item for an empty result.
            var response = await DAL.AppService.API.FDK.BookingAPI.GetClubPlayerBooking(_clubId);
            IsBusy = false;

            if (response.Parsed)
            {
                ClubPlayerBookingList = response.Data;

                var listItems = new List<ListItemModel>();

                ClubPlayerBookingList?.ForEach(item =>
                {
                    var listItem = GetListItemModel(item);
                    listItems.Add(listItem);
                });

                if (listItems.Any())
                    FlatListItems = listItems;
                else
                    FlatListItems = new List<ListItemModel>() { ListItemModelFactory.NoDataDescription.Item("Ingen karantæner tildelt p.t.") };
            }
            else
                UserContentError = new ErrorInfo(TXT.DataTransferErrorMessage);
        }
        catch
        {
            IsBusy = false;
        }

        return ClubPlayerBookingList;
    }

    /// <summary>
    /// Builds two parallel row lists. Every label added to the left list is paired with exactly one
    /// value added to the right, so both arrays have equal length and left index i labels right
    /// index i.
    /// </summary>
    private ListItemModel GetListItemModel(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PlayerBooking item)
    {
            var stackLeftTextRows = new List<TextRow>();
            var stackRightTextRows = new List<TextRow>();

            // Team is always shown. Labels use light dark-gray text and values regular black text,
            // while quarantine figures use red.
            stackLeftTextRows.Add(new TextRow("Hold",
                                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                                        SystemFontWeight.Light,
                                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
            stackRightTextRows.Add(new TextRow(item.TeamName,
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                SystemFontWeight.Regular,
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
            // Row and pool names are shown only when they contain visible characters, so blank
            // strings add no empty pair.
            if (item.RowName.HasVisibleCharacters())
            {
                stackLeftTextRows.Add(new TextRow("Række",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Light,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                stackRightTextRows.Add(new TextRow($"{item.RowName}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
            }
            if (item.PoolName.HasVisibleCharacters())
            {
                stackLeftTextRows.Add(new TextRow("Pulje",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Light,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                stackRightTextRows.Add(new TextRow($"{item.PoolName}",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Regular,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
            }

            stackLeftTextRows.Add(new TextRow("Spilledato",
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                SystemFontWeight.Light,
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
            // Match date is always shown, formatted as two-digit day and month and four-digit year
            // separated by dots.
            stackRightTextRows.Add(new TextRow($"{item.MatchDate.ToString("dd.MM.yyyy")}",
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                SystemFontWeight.Regular,
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));

            //Karantænepoint
            if (item.Points != null)
            {
                // A non-null Points value selects the points layout of points, days and serving
                // dates; a null Points switches to assignment date and either a day count or a
                // start-end period.
                stackLeftTextRows.Add(new TextRow("Karantænepoint",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Light,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                stackRightTextRows.Add(new TextRow($"{item.Points}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));

                //Karantænedage
                if (item.NumberOfDays != null)
                {
                    stackLeftTextRows.Add(new TextRow("Karantænedage",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Light,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                    // The plural form is used only above one: 3 gives "3 dage" and 1 gives "1
                    // dag".
                    string dayString = (item.NumberOfDays.Value > 1) ? "dage" : "dag";
                    stackRightTextRows.Add(new TextRow($"{item.NumberOfDays.Value} {dayString}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));
                }
                else
                {
                    // Without a day count the pair still appears with the value Ikke angivet, so
                    // the points layout always has a days row.
                    stackLeftTextRows.Add(new TextRow("Karantænedage",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Light,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                    stackRightTextRows.Add(new TextRow($"Ikke angivet",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Regular,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));
                }

                //Karantænedatoer
                if (item.MatchDates.NotNullAndAny())
                {
                    stackLeftTextRows.Add(new TextRow("Afsones",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Light,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                    // All serving dates go into one right-hand row separated by newlines beside a
                    // single Afsones label, which keeps the pairing intact; three dates give one
                    // row of three lines.
                    var matchDates = string.Join("\n", item.MatchDates.Select(x => x.ToString("dd.MM.yyyy")));
                    stackRightTextRows.Add(new TextRow($"{matchDates}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
                }
                else
                {
                    // EndDate is the fallback serving date when no match dates exist; with
                    // neither, no Afsones pair is added.
                    if (item.EndDate != null)
                    {
                        stackLeftTextRows.Add(new TextRow("Afsones",
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                            SystemFontWeight.Light,
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                        stackRightTextRows.Add(new TextRow($"{item.EndDate.Value.ToString("dd.MM.yyyy")}",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Regular,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
                    }
                }
            }
            else
            {
                // Without points, the assignment date is shown only when present.
                if (item.AssignDate != null)
                {
                    stackLeftTextRows.Add(new TextRow("Tildelingsdato",
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                            SystemFontWeight.Light,
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                    stackRightTextRows.Add(new TextRow($"{item.AssignDate.Value.ToString("dd.MM.yyyy")}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo));
                }

                //Karantænedage
                if (item.NumberOfDays != null)
                {
                    stackLeftTextRows.Add(new TextRow("Karantænedage",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Light,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                    string dayString = (item.NumberOfDays.Value > 1) ? "dage" : "dag";
                    stackRightTextRows.Add(new TextRow($"{item.NumberOfDays.Value} {dayString}",
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                    SystemFontWeight.Regular,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));
                }
                else
                {
                    // A start and end date together show as one period value in the form start -
                    // end; if either is missing, Karantænedage is shown as Ikke angivet.
                    if (item.NumberOfDays == null && item.StartDate != null && item.EndDate != null)
                    {
                        stackLeftTextRows.Add(new TextRow("Karantæneperiode",
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                            SystemFontWeight.Light,
                            TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                        stackRightTextRows.Add(new TextRow($"{item.StartDate.Value.ToString("dd.MM.yyyy")} - {item.EndDate.Value.ToString("dd.MM.yyyy")}",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Regular,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));
                    }
                    else
                    {
                        stackLeftTextRows.Add(new TextRow("Karantænedage",
                               TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                               SystemFontWeight.Light,
                               TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.DarkGray.ColorInfo));
                        stackRightTextRows.Add(new TextRow($"Ikke angivet",
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                        SystemFontWeight.Regular,
                        TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.TaltenexRed.ColorInfo));
                    }
                }
            }


            // All value rows are left-aligned after building, which covers every branch at once.
            stackRightTextRows.ForEach(x => { x.TextAlignment = TextAlignment.Left; });

            // Labels get a column weight of 0.40 and values 0.60; no click effect and
            // non-interactive rows on both sides make the tile display-only.
            var myTileConfiguration = new TwoColumnTextListItemTileConfiguration()
            {
                ShowVisualClickEffect = false,
                ColumnWeights = (.40f, .60f),
                LeftTextRows = stackLeftTextRows.ToArray(),
                RightTextRows = stackRightTextRows.ToArray(),
                AddExtraTopAndBottomPadding = false,
                Spacing = 2,
                LeftTextRowsInteractive = false,
                RightTextRowsInteractive = false,
            };

        // The cell identifier is the name of the TwoColumnTableListItem enum member as text, and
        // the player name becomes the item title.
        var cellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString();
        return new ListItemModel
        {
            Title = item.PlayerName,
            CellIdentifier = cellIdentifier,
            TileConfiguration = myTileConfiguration,
        };
    }
}
