/*
 * Shows one club card sponsor benefit and records visits to it through ServiceAPI.ClubCard. Both
 * the visit command and the "use benefit" command send the current sponsor Id together with the
 * card's Id and person ID; they differ only in the visit type. Using a benefit records the visit,
 * then re-fetches the sponsor list and updates the sponsor quietly, and finally signals completion
 * through ClubCardSponserUsed. Every service failure is caught and turns into a null result rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;

using WalletLib.BLL;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class ClubCardSponsorInfoViewModel : ViewModelBase
	{
		private ClubCardSponsorDTO sponsor;
		private ClubCardDTO cardModel;
		private DBReturnDTO clubCardSponserUsed;

		public ClubCardSponsorDTO Sponsor
		{
			get => sponsor;
			set => this.RaiseAndSetIfChanged(ref sponsor, value);
		}

		public ClubCardDTO CardModel
		{
			get => cardModel;
			set => this.RaiseAndSetIfChanged(ref cardModel, value);
		}

		public DBReturnDTO ClubCardSponserUsed
		{
			get => clubCardSponserUsed;
			set => this.RaiseAndSetIfChanged(ref clubCardSponserUsed, value);
		}

		public ReactiveCommand<Unit, DBReturnDTO> InsertClubCardSponsorVisit { get; private set; }
		/// <summary>
		/// Expression-bodied, so each read of this property builds a new command instance.
		/// </summary>
		public ReactiveCommand<Unit, DBReturnDTO> InsertUsedClubCardSponser => ReactiveCommand.CreateFromTask<Unit, DBReturnDTO>(p => InsertUsedClubCardSponserImpl());
		public ReactiveCommand<bool, List<ClubCardSponsorDTO>> GetSponserCard => ReactiveCommand.CreateFromTask<bool, List<ClubCardSponsorDTO>>(p => GetClubCardSponsorListImpl(p));
		public bool InsertClubCardSponsorVisitOnViewStart { get; set; } = true;

		/// <summary>
		/// The sponsor goes straight into the backing field, so it raises no change notification;
		/// screen tracking is manual and fires once, here.
		/// </summary>
		public ClubCardSponsorInfoViewModel(ClubCardSponsorDTO sponsor, ClubCardDTO cardModel) : base()
		{
			ViewTitle = "Fordel";
			CardModel = cardModel;
			this.sponsor = sponsor;

			InsertClubCardSponsorVisit = ReactiveCommand.CreateFromTask(cancel => InsertClubCardSponsorVisitImpl());

			AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
			AnalyticsTrackingSegment = TrackingAppSegment.WA;

			TrackAnalyticsScreen();
		}

		public override void OnAssociatedViewStart()
		{
			base.OnAssociatedViewStart();
		}


		/// <summary>
		/// The raise flag picks between the notifying Sponsor setter and a silent assignment to the
		/// field. If the response has no sponsor with the current Id, First throws; the catch then
		/// clears IsBusy and returns null, and the sponsor stays unchanged.
		/// </summary>
		private async Task<List<ClubCardSponsorDTO>> GetClubCardSponsorListImpl(bool raise)
		{
			try
			{
				IsBusy = true;

				List<ClubCardSponsorDTO> sponsorList = new List<ClubCardSponsorDTO>();

				// The fetched list is returned, and the sponsor is re-read from it, so the
				// refreshed sponsor reflects this response.
				sponsorList = new List<ClubCardSponsorDTO>(await ServiceAPI.ClubCard.GetClubCardSponsorList(CardModel.Id, false, sponsor.IsTALTENEX, cardModel.Person.ID));

				if (raise)
				{
					Sponsor = sponsorList.Where(x => x.Id == sponsor.Id).First();
				}
				else
				{
					// There is no notification here; the calling path announces the change itself
					// through ClubCardSponserUsed.
					sponsor = sponsorList.Where(x => x.Id == sponsor.Id).First();
				}

				IsBusy = false;

				return sponsorList;
			}
			catch
			{
				IsBusy = false;
				return null;
			}
		}

		/// <summary>
		/// Since GetClubCardSponsorListImpl catches its own errors, a failed refresh does not stop
		/// this method. A new DBReturnDTO is still assigned to ClubCardSponserUsed, and that
		/// assignment is the only notification this path raises.
		/// </summary>
		private async Task<DBReturnDTO> InsertUsedClubCardSponserImpl()
		{
			try
			{
				await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(cardModel.Person.ID, cardModel.Id, new int[] { sponsor.Id }, CardSponsorVisitType.BrugFordel, null);

				await GetClubCardSponsorListImpl(false);

				ClubCardSponserUsed = new DBReturnDTO();

				return new DBReturnDTO();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Records a SponsorPage visit and passes on the service's own result; any exception
		/// becomes null.
		/// </summary>
		private async Task<DBReturnDTO> InsertClubCardSponsorVisitImpl()
		{
			try
			{
				return await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(cardModel.Person.ID, cardModel.Id, new int[] { sponsor.Id }, CardSponsorVisitType.SponsorPage, null);
			}
			catch
			{
				return null;
			}
		}
	}
}
