/*
 * Records one use of a single sponsor benefit on a club card and shows the refreshed sponsor
 * record. The constructor copies the person id, card id, sponsor id and IsTALTENEX flag from the
 * passed DTOs, and both commands work only from those copies. Inserting a visit of type BrugFordel
 * shows a receipt dialog and then reloads the sponsor list, which updates Sponsor. Both paths
 * catch every exception and return null on failure.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using WalletLib.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UseCardSponserViewModel : ViewModelBase
    {
        private ClubCardSponsorDTO? sponsor;
        public ClubCardSponsorDTO? Sponsor
        {
            get
            {
                return sponsor;
            }
            set => this.RaiseAndSetIfChanged(ref sponsor, value);
        }

        private DBReturnDTO clubCardSponserUsed;

        public DBReturnDTO ClubCardSponserUsed
        {
            get => clubCardSponserUsed;
            set => this.RaiseAndSetIfChanged(ref clubCardSponserUsed, value);
        }


        private long _cardPersonId;
        private int _cardModelId;
        private int _sponsorId;
        private bool _isTALTENEX;
        public UseCardSponserViewModel(ClubCardSponsorDTO sponsor, ClubCardDTO cardModel)
        {
            ViewTitle = "Brug fordel";
            _cardPersonId = cardModel.Person.ID;
            _cardModelId = cardModel.Id;
            _sponsorId = sponsor.Id;
            _isTALTENEX = sponsor.IsTALTENEX;
            AnalyticsTrackingSegment = TrackingAppSegment.WA;
        }



        /// <summary>
        /// A new command is created on each read of this property, so a caller must keep and
        /// execute the same instance it subscribes to.
        /// </summary>
        public ReactiveUI.ReactiveCommand<Unit, DBReturnDTO> InsertUsedClubCardSponser => ReactiveUI.ReactiveCommand.CreateFromTask((Unit p) => { return InsertUsedClubCardSponserImpl(); });

        public ReactiveUI.ReactiveCommand<Unit, List<ClubCardSponsorDTO>> GetSponserCard => ReactiveUI.ReactiveCommand.CreateFromTask((Unit p) => { return GetClubCardSponsorListImpl(); });
        private async Task<List<ClubCardSponsorDTO>> GetClubCardSponsorListImpl()
        {
            try
            {
                IsBusy = true;
                List<ClubCardSponsorDTO> result = new();
                result = new List<ClubCardSponsorDTO>(await ServiceAPI.ClubCard.GetClubCardSponsorList(_cardModelId, false, _isTALTENEX, _cardPersonId));
                // First throws when the returned list has no entry with _sponsorId; the catch then
                // returns null and Sponsor keeps its previous value.
                Sponsor = result.Where(x => x.Id == _sponsorId).First();
                IsBusy = false;
                return result;
            }
            catch (System.Exception ___)
            {
                IsBusy = false;
                // IsBusy is also cleared here so that a failed load does not leave the view busy.
                return null;
            }
        }
        private async Task<DBReturnDTO> InsertUsedClubCardSponserImpl()
        {
            try
            {
                // The single sponsor id is passed as a one-element collection.
                await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(_cardPersonId, _cardModelId, [_sponsorId], CardSponsorVisitType.BrugFordel);
                ShowAlertFootballDialog("Du har nu brugt 1 fordel", TXT.Get("receipt"));
                // The reload's returned list is discarded and only its update of Sponsor matters.
                // A failed reload is caught inside it, so this method still returns a new
                // DBReturnDTO.
                await GetClubCardSponsorListImpl();
                return new DBReturnDTO();
            }
            catch (System.Exception ___)
            {
                return null;
            }
        }
    }
}
