/*
 * Loads a club's stadiums through the service API when GetStadiums executes and turns them into
 * list tiles with map, phone and match-program actions. The constructor stores the club id, builds
 * the command, registers the view model under its RuntimeID and sets analytics tracking.
 * GetStadiumsImpl fills Stadiums and FlatListItems, shows a no-data item for an empty list, or
 * sets UserContentError on failure. Tile callbacks find their stadium through FlatListItems by
 * row, so they depend on FlatListItems holding the wrapped list.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class StadiumListViewModel : ViewModelBase
{
    readonly int _clubId;
    List<Stadium> _stadiums;
    public List<Stadium> Stadiums
    {
        get => _stadiums;
        set => this.RaiseAndSetIfChanged(ref _stadiums, value);
    }

    public ReactiveCommand<Unit, List<Stadium>> GetStadiums
    {
        get;
        private set;
    }

    public StadiumListViewModel(int clubId)
    {
        _clubId = clubId;
        // The command's result is whatever GetStadiumsImpl returns, which is the Stadiums
        // property.
        GetStadiums = ReactiveCommand.CreateFromTask(async _ => await GetStadiumsImpl());

        ViewModelProvider.Instance.Set(RuntimeID, this);

        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        AddAnalyticsTrackingParameter("ClubId", clubId);
    }

    private async Task<List<Stadium>> GetStadiumsImpl()
    {
        try
        {
            IsBusy = true;
            var (success, result, msg) = await ServiceAPI.Stadium.GetStadiumsByClub(_clubId);
            // IsBusy is cleared before results are processed; the catch block clears it on the
            // exception path.
            IsBusy = false;
            if (success)
            {
                Stadiums = result;
                if (Stadiums.Count > 0)
                {
                    var modelWrappedResult = ListItemModelFactory.Wrap(Stadiums, TileIdentifier.LocationListItem);
                    modelWrappedResult.ForEach(x =>
                    {
                        _ = (Stadium)x.Data;
                        // Relies on each wrapped item's row matching its position in Stadiums.
                        var stadium = Stadiums[x.IndexPath.Row];

                        Action<MapModel> mapTapped = (map) => {
                            RequestMap(map);
                        };

                        Action<IndexPath> listPhone = ip =>
                        {
                            // Resolves the stadium when the tap happens, from FlatListItems by the
                            // tapped row.
                            RequestPhoneDialer(GetStadiumByIndexPath(ip).PhoneNumbers());
                        };

                        Action<IndexPath> listMatchProgram = ip =>
                        {
                            // Fetches 7 units back and 7 days forward for this stadium; the
                            // subtitle uses the stadium captured when the tile was built.
                            var config = new UnifiedMatchProgramConfiguration
                            {
                                FetchBackwardsDateSpanUnits = 7,
                                FetchForwardDateSpanDays = 7,
                                MatchProgramKind = MatchProgramKind.ByStadium,
                                StadiumID = GetStadiumByIndexPath(ip).Id.ToInt(),
                                ViewTitle = TXT.MatchProgram,
                                ViewSubtitle = stadium.Name
                            };
                            RequestMatchProgram(config);
                        };

                        var vm = ControlConfiguration.LocationListItemTileConfiguration.CreateStadium(
                            x,
                            stadium,
                            RuntimeID,
                            mapTapped,
                            listPhone,
                            listMatchProgram);

                        // Attaches the wrapped item as the button group's payload.
                        vm.ActionButtonGroup.Payload = x;
                    });
                    FlatListItems = modelWrappedResult;
                }
                else
                {
                    // An empty result becomes a single no-data message item on a gray background.
                    FlatListItems = ListItemModelFactory.NoDataDescription.List(
                        "Der er ingen spillesteder tilknyttet denne klub",
                        Styling.StyleManager.AppColor.BackgroundGray.ColorInfo);
                }

            }
            else
            {
                // Falls back to the generic transfer error text when the API gives no message.
                UserContentError = new(msg ?? TXT.DataTransferErrorMessage);
            }
        }
        catch
        {
            // Exceptions are swallowed here, so the method still returns the current Stadiums
            // value, possibly null or an earlier list.
            IsBusy = false;
        }

        return Stadiums;
    }

    private Stadium GetStadiumByIndexPath(IndexPath indexPath)
    {
        // The cast relies on each item's Data holding a Stadium.
        return (Stadium)FlatListItems[indexPath.Row].Data;
    }
}
