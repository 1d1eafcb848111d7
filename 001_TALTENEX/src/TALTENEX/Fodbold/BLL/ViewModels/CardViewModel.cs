using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// View model for a single card: which sides it renders, its side images and the company-card
    /// share commands.
    /// </summary>
    public class CardViewModel : ViewModelBase
    {
        #region Read-only Properties
        /// <summary>
        /// Get flag telling if the card is rendered on just the front side or also the backside
        /// </summary>
        public bool IsTwoSided => HasFrontSide && HasBackSide;
        #endregion

        #region Properties
        /// <summary>
        /// Get/set sides the card contains
        /// </summary>
        public CardSides Sides { get; private set; }

        /// <summary>
        /// Get/set cardview mode
        /// </summary>
        public CardViewMode ViewMode { get; set; }

        /// <summary>
        /// Get/set flag telling if card view is in full screen or normal
        /// </summary>
        public bool IsFullScreen { get; set; }

        /// <summary>
        /// Get/set flag telling if card has been added to saved cards
        /// </summary>
        public bool IsInWallet { get; set; }

        /// <summary>
        /// Get/set flag telling if this card is the last card in a saved cards card list
        /// </summary>
        public bool IsLastCard { get; set; }

        /// <summary>
        /// Get flag telling if the card contains a front side
        /// </summary>
        public bool HasFrontSide => Sides.Has(CardSides.Front);

        /// <summary>
        /// Get flag telling if the card contains a back side
        /// </summary>
        public bool HasBackSide => Sides.Has(CardSides.Back);

        /// <summary>
        /// Get/set background card image URL
        /// </summary>
        public string FrontSideBackgroundImageUrl { get => frontSideBackgroundImageUrl; set => this.RaiseAndSetIfChanged(ref frontSideBackgroundImageUrl, value); }
        private string frontSideBackgroundImageUrl;

        /// <summary>
        /// Get/set background card image URL
        /// </summary>
        public string BackSideBackgroundImageUrl { get => backSideBackgroundImageUrl; set => this.RaiseAndSetIfChanged(ref backSideBackgroundImageUrl, value); }
        private string backSideBackgroundImageUrl;

        public CardModel CardModel { get => cardModel; set => this.RaiseAndSetIfChanged(ref cardModel, value); }
        private CardModel cardModel;
        #endregion

        #region Reactive Commands
        /// <summary>
        /// Pass card id and qr data to this command in order to query the TALTENEX SERVICE API for update company share viewing
        /// </summary>
        public ReactiveCommand<(int, string), DBReturnStatus> UpdateCompanySharePerson => ReactiveCommand.CreateFromTask<(int, string), DBReturnStatus>(UpdateCompanySharePersonImpl);

        /// <summary>
        /// Pass card id to this command in order to query the TALTENEX SERVICE API for delete company share viewing
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> DeleteCompanySharePerson => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(DeleteCompanySharePersonImpl);
        #endregion

        #region Constructors
        /// <summary>
        /// With no sides given, the card renders its back side only, so IsTwoSided is false.
        /// </summary>
        public CardViewModel()
        {
            Sides = CardSides.Back;
        }

        /// <summary>
        /// Sides is a flag set, and IsTwoSided is true only when it holds both Front and Back.
        /// </summary>
        public CardViewModel(CardSides sides)
        {
            Sides = sides;
        }
        #endregion

        #region ReactiveCommand Implementation
        /// <summary>
        /// Implementation for UpdateCompanySharePerson command
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns>DBReturnStatus model.</returns>
        private async Task<DBReturnStatus> UpdateCompanySharePersonImpl((int cardId, string username) inputData)
        {
            var (cardId, username) = inputData;

            try
            {
                // The service is called only for a positive card id and a username with
                // characters. Anything else shows an alert and returns a precondition-failed
                // status.
                if (cardId > 0 && username.HasCharacters())
                {
                    IsBusy = true;

                    // IsBusy is set before this await, so every exit below must clear it again.
                    var response = await ServiceAPI.Card.UpdateCompanySharePerson(cardId, username);

                    if (response.IsSuccess)
                    {
                        // The lookup considers only company cards with this id. More than one
                        // match makes SingleOrDefault throw, which the catch turns into an
                        // exception status.
                        var card = (await WalletUtils.GetWalletCards())
                                      .SingleOrDefault(x => x is CompanyCardDTO && x.Id == cardId);

                        if (card != null)
                        {
                            // Do this to force wallet UI to refresh sharing details for this company card
                            RxMessageBus.SendMessage((CompanyCardDTO)card, "CompanyCardShareUpdated");
                        }
                    }
                    else
                    {
                        ShowAlertDialog(response.MessageText, TXT.Get("sharing_failed"), TXT.Get("ok"));
                    }

                    // Sent on success and on failure alike, so listeners always receive the
                    // response together with the card id.
                    RxMessageBus.SendMessage((response, cardId), "CompanyCard_UpdateSharingResult");

                    IsBusy = false;

                    return response;
                }
                else
                {
                    ShowAlertDialog(TXT.Get("username_missing"));

                    return DBReturnStatus.FromPreconditionFailed();
                }
            }
            catch (Exception ex)
            {
                // The normal reset of IsBusy is skipped when an exception is thrown, so it is
                // cleared here.
                IsBusy = false;

                // display a message to the user here
                ShowAlertDialog(TXT.Get("sharing_failed"));

                return DBReturnStatus.FromException(ex);
            }
        }
        #endregion

        #region ReactiveCommand Implementation (TaskPool)
        /// <summary>
        /// Implementation for DeleteCompanySharePerson command
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns>DBReturnStatus model.</returns>
        private async Task<DBReturnStatus> DeleteCompanySharePersonImpl(int cardId)
        {
            try
            {
                // Only the card id is checked here. Unlike the update command, no sharing-result
                // message is sent afterwards.
                if (cardId > 0)
                {
                    IsBusy = true;

                    var response = await ServiceAPI.Card.DeleteCompanySharePerson(cardId);

                    if (response.IsSuccess)
                    {
                        // A card that is missing from the wallet after a successful delete is not
                        // an error; no refresh message is sent for it.
                        var card = (await WalletUtils.GetWalletCards())
                                      .SingleOrDefault(x => x is CompanyCardDTO && x.Id == cardId);

                        if (card != null)
                        {
                            // Do this to force wallet UI to refresh sharing details for this company card
                            RxMessageBus.SendMessage((CompanyCardDTO)card, "CompanyCardShareUpdated");
                        }
                    }
                    else
                    {
                        ShowAlertDialog(response.MessageText, TXT.Get("failed"), TXT.Get("ok"));
                    }

                    IsBusy = false;

                    return response;
                }
                else
                {
                    ShowAlertDialog(TXT.Get("server_client_error_message"), TXT.Get("unsuccessful"), TXT.Get("ok"));

                    return DBReturnStatus.FromPreconditionFailed();
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;

                // display a message to the user here
                ShowAlertDialog(TXT.Get("failed"));

                return DBReturnStatus.FromException(ex);
            }
        }
        #endregion
    }
}
