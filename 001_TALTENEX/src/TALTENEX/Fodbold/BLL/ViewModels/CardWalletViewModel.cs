/*
 * View model for the wallet page that fetches the user's card list from the service API and turns
 * each entry into a typed card model. Both commands run the same steps: show a spinner, fetch, map
 * each entry by its numeric type code, then dismiss the spinner. GetWalletCards publishes the
 * result through the CardModels property, which raises a change notification. UpdateWalletCards
 * writes the backing field quietly and signals completion by replacing UpdateCardsDto instead.
 * Both commands use the person id read in the constructor to label club cards that belong to
 * someone else.
 */
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Utilities;
using AlreTor.BLL.ViewModels;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    using CardType = WalletLib.BLL.CardType;

    public class CardWalletViewModel : ReactiveViewModelBase
    {
        #region Fields
        /// <summary>
        /// Backing fields for CardModels and UpdateCardsDto; UpdateWalletCardsImpl writes
        /// _cardModels directly to skip the CardModels change notification.
        /// </summary>
        private List<CardModel> _cardModels;
        private DBReturnDTO _updateCardsDto;

        /// <summary>
        /// Flag telling if the stacked card info view is colorized
        /// </summary>
        public const bool ColorizeStackedCardInfoView = false;
        #endregion

        #region Read-only properties
        /// <summary>
        /// Filled once by the constructor from the user account. _personId decides which club cards
        /// get a contact person label.
        /// </summary>
        private readonly int _userId;
        private readonly long _personId;
        #endregion

        #region Properties
        /// <summary>
        /// Get/set card items collection
        /// </summary>
        public List<CardModel> CardModels { get => _cardModels; set => this.RaiseAndSetIfChanged(ref _cardModels, value); }

        /// <summary>
        /// Get/set result dto for update card action
        /// </summary>
        public DBReturnDTO UpdateCardsDto { get => _updateCardsDto; set => this.RaiseAndSetIfChanged(ref _updateCardsDto, value); }

        /// <summary>
        /// Danish help texts in three lengths. Medium is the start of the full text, and Minimal is
        /// the start of Medium, so a view can pick one by the space it has.
        /// </summary>
        public static string WalletDescription => "TALTENEX Wallet er din digitale kortholder, hvor du finder dit medlemskort fra din klub (hvis din klub har aktiveret dette) samt øvrige personlige digitale kort.\r\nHvis du er kontaktperson for dit barn, vil du også kunne se medlemskort fra deres klub.\r\n\r\nSkulle du mod forventning mangle et kort, så kontakt din klub eller TALTENEX.";

        public static string WalletDescriptionMedium => "TALTENEX Wallet er din digitale kortholder, hvor du finder dit medlemskort fra din klub (hvis din klub har aktiveret dette) samt øvrige personlige digitale kort.\r\nHvis du er kontaktperson for dit barn, vil du også kunne se medlemskort fra deres klub.";

        public static string WalletDescriptionMinimal => @"TALTENEX Wallet er din digitale kortholder, hvor du finder dit medlemskort fra din klub (hvis din klub har aktiveret dette) samt øvrige personlige digitale kort.";

        public static string NoCardsDescription => "Du har i øjeblikket ikke nogen kort i TALTENEX Wallet.";
        #endregion

        #region Constructors
        public CardWalletViewModel()
        {
            // Commands are built before the view model is registered, so anything that looks it up
            // by RuntimeID finds them ready. The Unit input is ignored.
            ViewTitle = "TALTENEX Wallet";
            AppHelpIdentifier = "WalletPage";
            GetWalletCards = ReactiveCommand.CreateFromTask<List<CardModel>>(async _ => await GetWalletCardsImpl());
            UpdateWalletCards = ReactiveCommand.CreateFromTask<List<CardModel>>(async _ => await UpdateWalletCardsImpl());

            UserAccount.ReadUserAndPerson(out _userId, out _personId);

            // Register viewmodel instance in object storage repo
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }
        #endregion

        #region Reactive Commands
        /// <summary>
        /// Get wallet cards
        /// </summary>
        public ReactiveCommand<Unit, List<CardModel>> GetWalletCards { get; private set; }

        /// <summary>
        /// Update wallet cards
        /// </summary>
        public ReactiveCommand<Unit, List<CardModel>> UpdateWalletCards { get; private set; }
        #endregion

        #region Private methods
        /// <summary>
        /// Loads the card list and publishes it through CardModels. A null reply from the service
        /// gives an empty list plus a network message. An exception resets IsBusy and returns null
        /// instead of a list.
        /// </summary>
        private async Task<List<CardModel>> GetWalletCardsImpl()
        {
            try
            {
                ShowHudSpinner();

                var cardDtos = await ServiceAPI.Wallet.GetWalletCardList();
                if (cardDtos != null)
                {
                    var cardModels = new List<CardModel>();
                    cardDtos.ForEach(x =>
                    {
                        var t = (CardType)x.Type;

                        CardModel model = null;
                        switch (t)
                        {
                            case CardType.AccessCard:
                                model = ACardDTO.GetSingle(x.Card);
                                break;
                            case CardType.ClubCard:
                                model = ClubCardDTO.GetSingle(x.Card);
                                (model as ClubCardDTO).With(c =>
                                {
                                    // Club cards whose person differs from this user's person id,
                                    // for example a child's card seen by a contact person, get
                                    // that person's first name as ContactPersonDisplayName.
                                    if (c.Person != null && c.Person.ID != _personId)
                                    {
                                        c.ContactPersonDisplayName = c.Person.FirstName;
                                    }
                                });
                                break;
                            case CardType.ClubAccessCard:
                                model = ClubAccessCardDTO.GetSingle(x.Card);
                                (model as ClubAccessCardDTO).TypeId = x.Type;
                                break;
                            case CardType.CoachLicense:
                                model = CoachLicenseDTO.GetSingle(x.Card);
                                break;
                            case CardType.RefereeID:
                                model = RefereeCardDTO.GetSingle(x.Card);
                                break;
                            // Advantage cards reuse ClubCardDTO. The raw type code is kept in
                            // TypeId because the DTO class alone cannot tell them apart from club
                            // cards.
                            case CardType.AdvantageCard:
                                model = ClubCardDTO.GetSingle(x.Card);
                                (model as ClubCardDTO).TypeId = x.Type;
                                break;
                            case CardType.CompanyCard:
                                model = CompanyCardDTO.GetSingle(x.Card);
                                break;
                        }
                        if (model != null)
                        {
                            cardModels.Add(model);
                        }
                    });

                    // Assigning through the property raises a change notification, so bound views
                    // redraw with the new list.
                    CardModels = cardModels;
                }
                else
                {
                    // An empty list rather than null lets bindings show the no-cards state while
                    // NetworkMessage explains the failure.
                    CardModels = new List<CardModel>();
                    NetworkMessage = GetNetworkMessage();
                }

                DismissHud();

                // Returns the property rather than the local list, so the null branch also yields
                // the empty list just set.
                return CardModels;
            }
            catch
            {
                IsBusy = false;

                return null;
            }
        }

        /// <summary>
        /// Same fetch and mapping as GetWalletCardsImpl, with the same case-to-DTO choices in a
        /// different order. Any change to the mapping has to be made in both methods.
        /// </summary>
        private async Task<List<CardModel>> UpdateWalletCardsImpl()
        {
            try
            {
                ShowHudSpinner();

                var cardDtos = await ServiceAPI.Wallet.GetWalletCardList();
                if (cardDtos != null)
                {
                    var cardModels = new List<CardModel>();
                    cardDtos.ForEach(x =>
                    {
                        var t = (CardType)x.Type;

                        CardModel model = null;
                        switch (t)
                        {
                            case CardType.AccessCard:
                                model = ACardDTO.GetSingle(x.Card);
                                break;
                            case CardType.ClubCard:
                                model = ClubCardDTO.GetSingle(x.Card);
                                (model as ClubCardDTO).With(c =>
                                {
                                    if (c.Person != null && c.Person.ID != _personId)
                                    {
                                        c.ContactPersonDisplayName = c.Person.FirstName;
                                    }
                                });
                                break;
                            case CardType.AdvantageCard:
                                model = ClubCardDTO.GetSingle(x.Card);
                                (model as ClubCardDTO).TypeId = x.Type;
                                break;
                            case CardType.ClubAccessCard:
                                model = ClubAccessCardDTO.GetSingle(x.Card);
                                (model as ClubAccessCardDTO).TypeId = x.Type;
                                break;
                            case CardType.CoachLicense:
                                model = CoachLicenseDTO.GetSingle(x.Card);
                                break;
                            case CardType.RefereeID:
                                model = RefereeCardDTO.GetSingle(x.Card);
                                break;
                            case CardType.CompanyCard:
                                model = CompanyCardDTO.GetSingle(x.Card);
                                break;
                        }
                        if (model != null)
                        {
                            cardModels.Add(model);
                        }
                    });

                    // Writing the field skips the CardModels notification. The new DBReturnDTO on
                    // the next line is what observers of UpdateCardsDto see instead.
                    _cardModels = cardModels;
                    UpdateCardsDto = new DBReturnDTO();
                }
                else
                {
                    UpdateCardsDto = new DBReturnDTO();
                    NetworkMessage = GetNetworkMessage();
                }

                DismissHud();

                return CardModels;
            }
            catch
            {
                IsBusy = false;

                return null;
            }
        }

        /// <summary>
        /// Uses the localized "data_unavailable" text as the suggested solution in the
        /// network-aware failure message.
        /// </summary>
        protected string GetNetworkMessage()
        {
            return GetNetworkMessage(TXT.Get("data_unavailable"));
        }

        protected string GetNetworkMessage(string solution)
        {
            // Passes null as the first argument and lets ConnectivityUtils build the message
            // around the given solution text.
            return ConnectivityUtils.GetNetworkAwareFailureMessage(null, solution);
        }
        #endregion
    }
}
