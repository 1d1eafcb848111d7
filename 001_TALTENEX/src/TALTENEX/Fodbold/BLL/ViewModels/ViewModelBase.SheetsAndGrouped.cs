/*
 * Gives the football view models shared picker helpers and, for grouped-list screens, shared
 * state. The static gender lookup fills a memory cache from the row service once and serves later
 * calls from that cache. The gender and category sheet methods turn fetched records into picker
 * items, each of which hands its record to a callback when selected, and then open a picker sheet.
 * The generic subclass holds the top and bottom grouped sections, sponsor banners and shared
 * information, each loaded by a reactive command whose task also stores the result on the matching
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Constants;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Utilities;
using FDK = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public partial class ViewModelBase : AlreTor.BLL.ViewModels.ReactiveViewModelBase
	{
		public enum AnalyticsScreenTrackingModes
		{
			Auto,
			Manual
		}

		/// <summary>
		/// Fetches only while the cache is null or empty; if the service returns null the cache
		/// stays unfilled and the next call tries again. The flag builds a new array and leaves the
		/// cache as it is: a cache of [A, B] returns [All, A, B], and the All entry has Id -1 so
		/// callers can tell it from real genders.
		/// </summary>
		public static async Task<FDK.PersonGender[]> GetCachedRowGenders(bool insertAllElementFirstInList = false)
		{
			if (ServiceAPI.MemoryCache.RowGenders.NullOrEmpty())
			{
				var genders = await ServiceAPI.Row.GetRowGenderList();
				if (genders != null)
				{
					ServiceAPI.MemoryCache.RowGenders = genders.ToArray();
				}
			}

			if (insertAllElementFirstInList)
			{
				return
				[
					new FDK.PersonGender
					{
						Id = -1,
						Name = TXT.All
					},
					.. ServiceAPI.MemoryCache.RowGenders
				];
			}

			return ServiceAPI.MemoryCache.RowGenders;
		}

		/// <summary>
		/// As async void, callers cannot await this; the sheet opens only after the genders have
		/// loaded. The cached list is fetched without the All entry, and the entry is prepended
		/// here instead, so the cache is not changed.
		/// </summary>
		public async void RequestGenderSheet(
			Action<FDK.PersonGender> onPicked,
			FDK.PersonGender initialValue = null,
			bool insertAllElementFirstInList = false)
		{
			var localGenderOutputList = await GetCachedRowGenders();
			if (localGenderOutputList.NotNullAndAny())
			{
				var items = new List<PickerSheetListItemModel>();
				var genders = localGenderOutputList;
				FDK.PersonGender outputGender = null;

				if (genders.NullOrEmpty())
				{
					ShowToast("Ingen køn at vise");
					return;
				}
				if (insertAllElementFirstInList)
				{
					genders =
					[
						new FDK.PersonGender
						{
							Id = -1,
							Name = TXT.All
						},
						.. genders
					];
				}
				// Each item carries its gender as Payload; the selection handler casts it back and
				// passes it to onPicked, so the callback receives the record that was shown,
				// including the Id -1 entry.
				genders.ForEach(x => items.Add(new PickerSheetListItemModel
				{
					Title = x.Name,
					Payload = x,
					ItemSelected = y => onPicked?.Invoke((FDK.PersonGender)((PickerSheetListItemModel)y).Payload)
				}));

				// The preselected index counts the All entry when present, and FindIndex yields -1
				// when initialValue matches no entry.
				RequestPickerSheet(TXT.PickGender, items.ToArray(), Array.FindIndex(genders, x => x == initialValue));
			}
		}

		public async void RequestCategories(
			Action<FDK.KOField> onPicked,
			FDK.KOField initialValue = null,
			bool insertAllElementFirstInList = false,
			bool editedByAdmin = false)
		{
			// The admin flag picks between the two service overloads, and ?.Result turns a null
			// response into a null list, which skips the sheet. After ConfigureAwait(false), the
			// rest of the method, including the picker request, is not tied to the calling
			// context.
			var catList = (!editedByAdmin ?
					await ServiceAPI.Misc.GetUniqueCategoriesBySource(0, Source.Fodbold, 0).ConfigureAwait(false) :
					await ServiceAPI.Misc.GetUniqueCategoriesBySource(0, Source.Fodbold, 0, editedByAdmin).ConfigureAwait(false)
				)?.Result;
			if (catList.NotNullAndAny())
			{
				var items = new List<PickerSheetListItemModel>();
				var categories = catList;
				if (categories != null && categories.Any())
				{
					// Same prepending as the gender sheet: an Id -1 All entry at index 0, followed
					// by the fetched categories.
					if (insertAllElementFirstInList)
					{
						categories =
						[
							new FDK.KOField
							{
								Id = -1,
								Name = TXT.All
							},
							.. categories
						];
					}
					categories.ForEach(x => items.Add(new PickerSheetListItemModel
					{
						Title = x.Name,
						Payload = x,
						ItemSelected = y => onPicked?.Invoke((FDK.KOField)((PickerSheetListItemModel)y).Payload)
					}));

					RequestPickerSheet(TXT.PickCategory, items.ToArray(), Array.FindIndex(categories, x => x == initialValue));
				}
				else
				{
					ShowToast("Ingen kategorier at vise");
				}
			}
		}

	}

	public class ViewModelBase<TGroupable> : AlreTor.BLL.ViewModels.ReactiveViewModelBase<TGroupable>
		where TGroupable : AlreTor.BLL.DAL.Remote.Service.DTO.BaseGroupableDTO
	{
		private List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>> _listItemsTop;
		private List<List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>>> _listItemsBottom;
		private TALTENEX.Fodbold.BLL.DAL.AppService.DTO.UserContentDTO _userContent;
		private string _viewSummary;

		protected TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation sharedInformation;
		protected List<TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel> sponsorBannerModels;

		public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.UserContentDTO UserContent
		{
			get => _userContent;
			set => this.RaiseAndSetIfChanged(ref _userContent, value);
		}

		public List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>> ListItemsTop
		{
			get => _listItemsTop;
			set => this.RaiseAndSetIfChanged(ref _listItemsTop, value);
		}

		public List<List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>>> ListItemsBottom
		{
			get => _listItemsBottom;
			set => this.RaiseAndSetIfChanged(ref _listItemsBottom, value);
		}

		public List<List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>>> ListItemsAll
		{
			get
			{
				// Built fresh on every read: the top list becomes the first entry, each bottom
				// list follows in order, and null parts are skipped. A top list plus two bottom
				// lists gives three entries. Setting ListItemsTop or ListItemsBottom raises no
				// change for this property, so views must read it again themselves.
				var self = new List<List<AlreTor.BLL.DataSet.SectionedDataItem<AlreTor.BLL.DataSet.DataItem<TGroupable>>>>();
				if (_listItemsTop != null)
					self.Add(_listItemsTop);
				if (_listItemsBottom != null)
					self.AddRange(_listItemsBottom);
				return self;
			}
		}

		public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation SharedInformation
		{
			get => sharedInformation;
			set => this.RaiseAndSetIfChanged(ref sharedInformation, value);
		}

		public List<TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel> SponsorBannerModels
		{
			get => sponsorBannerModels;
			set => this.RaiseAndSetIfChanged(ref sponsorBannerModels, value);
		}

		public UserAccount LocalUser => UserAccount.GetFirst();
		public Model.UnifiedPerson LocalPerson => Model.UnifiedPerson.FromUserAccount();

		public bool IsDirty { get; set; }

		public ReactiveUI.ReactiveCommand<Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation> GetSharedInformation { get; private set; }
		public ReactiveUI.ReactiveCommand<TALTENEX.Fodbold.BLL.Sponsor.SponsorInfo, List<TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel>> GetSponsorBannerModels { get; private set; }

		public string ViewSummary
		{
			get => _viewSummary;
			set => this.RaiseAndSetIfChanged(ref _viewSummary, value);
		}

		public ViewModelBase() : base()
		{
			// The task methods also assign SharedInformation and SponsorBannerModels, so each
			// value arrives both as the command's output and as a property change.
			GetSharedInformation = ReactiveUI.ReactiveCommand.CreateFromTask((_) => GetSharedInformationImpl());
			GetSponsorBannerModels = ReactiveUI.ReactiveCommand.CreateFromTask((TALTENEX.Fodbold.BLL.Sponsor.SponsorInfo x) => GetSponsorBannerModelsImpl(x));
		}

		protected async Task<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation> GetSharedInformationImpl()
		{
			return SharedInformation = await TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation.Get();
		}

		protected async Task<List<TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel>> GetSponsorBannerModelsImpl(TALTENEX.Fodbold.BLL.Sponsor.SponsorInfo sponsorInfo)
		{
			return SponsorBannerModels = await TALTENEX.Fodbold.BLL.Sponsor.SponsorInfo.GetSponsorModels(sponsorInfo);
		}

		protected string GetNetworkMessage()
		{
			return GetNetworkMessage(TXT.Get("retry_later"));
		}

		protected string GetNetworkMessage(string solution)
		{
			return ConnectivityUtils.GetNetworkAwareFailureMessage(null, solution);
		}

		protected virtual void InitListTopItems() { }
	}
}
