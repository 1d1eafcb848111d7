/*
 * Holds the list of wallet card models shown in the container, and keeps the sharing state of
 * company cards current by listening for share-update messages.
 */
using WalletLib.BLL.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CardContainerViewModel : ViewModelBase
    {
        public List<CardModel> CardModels
        {
            get
            {
                return this.cardModels;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.cardModels, value);
            }
        }

        /// <summary>
        /// A plain flag with no change notification.
        /// </summary>
        public bool DidShowFullScreenInfoOnCard { get; set; } = false;

        #region Data
        private List<CardModel> cardModels;
        #endregion Data


        public CardContainerViewModel()
        {
            // Listens for the "CompanyCardShareUpdated" contract on the thread context captured at
            // construction. It copies ShareCardPerson only onto a model with the same id that is
            // itself a CompanyCardDTO. A null CardModels throws inside the handler.
            this.ValueObservables.Add(
                    MessageBus.Current.Listen<CompanyCardDTO>("CompanyCardShareUpdated")
                            .ObserveOn(System.Threading.SynchronizationContext.Current)
                            .Subscribe(cardDto =>
                            {
                                var card = this.CardModels.SingleOrDefault(x => x.Id == cardDto.Id) as CompanyCardDTO;
                                if (card != null)
                                    card.ShareCardPerson = cardDto.ShareCardPerson;
                            })
                );
        }
    }
}
