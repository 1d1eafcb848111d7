/*
 * Loads and shows the sponsors, also called advantages, of one club card. The list command picks
 * one of two service endpoints by the card's TypeId, copies the result onto the card, and turns it
 * into sponsor tiles. It can also record a sponsor visit when the static flag allows it. The
 * instance registers itself under RuntimeID so that each tile can refer back to this view model.
 * ListType only picks the header text and the analytics sub-path, and CardModel must be set before
 * the load command runs.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Linq;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ClubCardSponsorListViewModel : ViewModelBase
    {
        #region VARIABLES, PROPERTIES

        /// <summary>
        /// A value other than None also becomes the analytics sub-path, for example "Club".
        /// </summary>
        public enum SponsorListType
        {
            None = 0,
            Club = 1,
            TALTENEX = 2,
        }

        private List<ClubCardSponsorDTO> sponsors;

        public List<ClubCardSponsorDTO> Sponsors
        {
            get { return sponsors; }
            set { this.RaiseAndSetIfChanged(ref sponsors, value); }
        }

        /// <summary>
        /// This is set only after a non-empty load and requires IsCardList. For example, 4 sponsors
        /// give true, while 3 sponsors or IsCardList false give false.
        /// </summary>
        bool canStep = false;
        public bool CanStep
        {
            get { return canStep; }
            set { this.RaiseAndSetIfChanged(ref canStep, value); }
        }

        public ClubCardDTO CardModel { get; set; }

        /// <summary>
        /// Defaults to false. When true, no visits are recorded, and CanStep can become true.
        /// </summary>
        public bool IsCardList { get; set; }

        public SponsorListType ListType { get; set; }

        /// <summary>
        /// This flag is static, so it is shared by every instance. When it is true, each non-empty
        /// load also runs the visit command.
        /// </summary>
        public static bool CanTrackSponsorVisits = false;

        /// <summary>
        /// Read once in the constructor and passed to both sponsor-list endpoints.
        /// </summary>
        long personId;

        #endregion



        #region API

        /// <summary>
        /// The tuple's first flag becomes cardList and the second taltenexSponsor in the service
        /// call.
        /// </summary>
        public ReactiveCommand<(bool isCardSponsor, bool taltenexSponsor), List<ClubCardSponsorDTO>> GetClubCardSponsorList { get; private set; } 


        /// <summary>
        /// Each read builds a new command, so the command created during a load is executed on the
        /// spot.
        /// </summary>
        public ReactiveCommand<Unit, DBReturnDTO> InsertClubCardSponsorVisit { get { return ReactiveCommand.CreateFromTask<Unit, DBReturnDTO>(async _ => await InsertClubCardSponsorVisitImpl()); } }

        #endregion


        /// <summary>
        /// Leaves CardModel null, so CardModel must be assigned before loading. Otherwise the
        /// TypeId read throws, and the load returns null.
        /// </summary>
        public ClubCardSponsorListViewModel() : this(SponsorListType.None, null)
        {

        }

        public ClubCardSponsorListViewModel(SponsorListType sponsorListType, ClubCardDTO clubCard)
        {
            ViewTitle = "Fordele";
            personId = UserAccount.GetPersonId();
            ListType = sponsorListType;
            CardModel = clubCard;

            GetClubCardSponsorList = ReactiveCommand.CreateFromTask<(bool isCardSponsor, bool taltenexSponsor), List<ClubCardSponsorDTO>>(
            async x =>
                await GetClubCardSponsorListImpl(x.isCardSponsor, x.taltenexSponsor));

            // The registration lets the tiles resolve this instance through the
            // UnderlyingViewModelProviderId set on each item.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            // Shows a preparing placeholder until the first load replaces FlatListItems.
            FlatListItems = ListItemModelFactory.NoDataDescription.PreparingList();

            AnalyticsTrackingSegment = TrackingAppSegment.WA;
            if (sponsorListType != SponsorListType.None)
            {
                AnalyticsTrackingSubPath = sponsorListType.ToString();
            }
        }


        #region PAGE HEADER ITEMS

        protected override void InitPageHeaderItems()
        {
            // The header is built only once, and later calls keep the first tiles.
            if (PageHeaderItems != null)
                return;

            var headerTileModels = new List<TileModel>();

            try
            {
                var pageHeaderConfiguration = new ControlConfiguration.PageHeaderConfiguration
                {
                    Title = ListType == SponsorListType.Club ? "Klubfordele" : "Fordele",
                    Summary = ListType == SponsorListType.Club ? "Her finder du de fordele, som din klub tilbyder dig." : "Her finder du overblik over dine fordele fra TALTENEX",
                    SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
                };
                headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });

                headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
            }
            catch (Exception exc)
            {
                // The exception is logged. PageHeaderItems is still assigned with whatever tiles
                // were added before the failure.
                exc.WriteToConsole();
            }

            PageHeaderItems = headerTileModels;
        }
        #endregion


        /// <summary>
        /// cardList and taltenexSponsor are passed unchanged to whichever endpoint is used,
        /// together with the card ID and personId.
        /// </summary>
        private async Task<List<ClubCardSponsorDTO>> GetClubCardSponsorListImpl(bool cardList, bool taltenexSponsor)
        {
            try
            {
                IsBusy = true;
                List<ClubCardSponsorDTO> model = new List<ClubCardSponsorDTO>();
                // Cards with TypeId 5 use the advantage-card endpoint, whose wrapped result is
                // unwrapped through ListOrDefault. Every other card uses the club-card endpoint,
                // which returns the list directly.
                if (CardModel.TypeId == 5)
                {
                     model = (await ServiceAPI.ClubCard.GetAdvantageCardSponsorList(CardModel.Id,cardList,taltenexSponsor,personId)).ListOrDefault;
                }
                else
                {
                   model = await ServiceAPI.ClubCard.GetClubCardSponsorList(CardModel.Id,cardList,taltenexSponsor,personId);
                }
               
                
                // On a null or empty result, only the no-data message is shown. Sponsors keeps its
                // previous value, which is then returned.
                if (model != null && model.Count > 0)
                {
                    // The card gets its own copy of the list, so later changes to one list do not
                    // show in the other.
                    CardModel.Sponsors = new List<ClubCardSponsorDTO>(model);
                    Sponsors = model;
                    if (CanTrackSponsorVisits)
                    {
                       // The visit is fired without waiting for its result. Its implementation
                       // catches its own exceptions and returns null.
                       InsertClubCardSponsorVisit.Execute().Subscribe();
                    }

                    CanStep = IsCardList && Sponsors.Count > 3;

                    var listItems = ListItemModelFactory.Wrap(Sponsors, TileIdentifier.ClubCardSponsorListItem);
                    listItems.ForEach(x =>
                    {
                        ClubCardSponsorDTO sponsorDTO = (ClubCardSponsorDTO)x.Data;
                        x.Title = sponsorDTO.Name;
                        x.Subtitle = sponsorDTO.ShortDescription;
                        // Each tile carries RuntimeID so it can find this view model through
                        // ViewModelProvider.
                        x.Extras = new ControlConfiguration.ListItemTileConfiguration(TileIdentifier.ClubCardSponsorListItem) { CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, UnderlyingViewModelProviderId = RuntimeID };
                    });

                    FlatListItems = listItems;
                }
                else
                {
                    FlatListItems = ListItemModelFactory.NoDataDescription.List($"Der blev ikke fundet nogle fordele");
                }
                    

                IsBusy = false;
                return Sponsors;
            }
            catch
            {
                // Any exception, including one from the service call or a cast, clears IsBusy and
                // returns null. The tiles shown stay as they were.
                IsBusy = false;
                return null;
            }
        }

        async Task<DBReturnDTO> InsertClubCardSponsorVisitImpl()
        {
            // Card lists never record a visit and return a failure result without calling the
            // service.
            if (IsCardList)
                return DBReturnDTO.FakeFailure("");

            try
            {
                List<int> idList = new List<int>();
                // The IDs of all loaded sponsors are sent in list order as one list-type visit for
                // the local person and card.
                Sponsors.ForEach(x => idList.Add(x.Id));

                return await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(AuthorizationUtils.LocalPerson.ID, CardModel.Id, idList.ToArray(), WalletLib.BLL.CardSponsorVisitType.List, null);
            }
            catch
            {
                return null;
            }
        }
    }
}
