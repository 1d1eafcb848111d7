/*
 * Loads one club's info and builds a page header from it: a club header tile, a tab bar and a
 * content header carrying a sponsor banner. The tab bar follows the order of TabFlags, and
 * GetContentPageSponsorInfo indexes TabFlags by page index, so that list decides both which tab
 * sits at which position and which banner each page gets. The header can only be built once
 * ClubInfo has loaded, because it reads the club's name. When an initial tab other than the first
 * is given, the pager is moved to it after the header is set.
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
using ReactiveUI;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class ClubViewModel : ViewModelBase
	{
		private RowPoolTeamModel rowPoolTeam;

		public RowPoolTeamModel RowPoolTeam 
		{
			get => rowPoolTeam;
			set => this.RaiseAndSetIfChanged(ref rowPoolTeam, value);
		}

		public List<TabFlag> TabFlags
		{
			get => _tabFlags;
			set => this.RaiseAndSetIfChanged(ref _tabFlags, value);
		}

		//data properties
		private ClubInfoDTO _clubInfo;
		
		/// <summary>
		/// The constructor always overwrites this default with its clubId argument.
		/// </summary>
		public int ClubId { get; set; } = DebugUtils.HardcodedClubID.Default;

		/// <summary>
		/// List position is the tab index: TeamList 0, Info 1, Stadium 2, Contacts 3, Quarantines
		/// 4.
		/// </summary>
		private List<TabFlag> _tabFlags = new List<TabFlag>
		{
			TabFlag.TeamList,
			TabFlag.Info,
			TabFlag.Stadium,
			TabFlag.Contacts,
			TabFlag.Quarantines
		};

		public ClubInfoDTO ClubInfo
		{
			get => _clubInfo;
			set => this.RaiseAndSetIfChanged(ref _clubInfo, value);
		}

		//commands
		public ReactiveCommand<Unit, ClubInfoDTO> GetClubInfo { get; private set; }

		/// <summary>
		/// A position in TabFlags; 0 keeps the first tab and sends no pager request.
		/// </summary>
		private int _initialTabIndex;

		public ClubViewModel(int clubId, int initialTabIndex = 0) : base()
		{
			GetClubInfo = ReactiveCommand.CreateFromTask(cancel => GetClubInfoImpl());

			ClubId = clubId;
			_initialTabIndex = initialTabIndex;

			AnalyticsTrackingSegment = TrackingAppSegment.TU;
			AddAnalyticsTrackingParameter("ClubId", clubId);
		}

		/// <summary>
		/// This runs only once per instance: a later GetClubInfo run that sets new ClubInfo still
		/// leaves the existing header in place. It needs _clubInfo to be non-null, which
		/// GetClubInfoImpl ensures by calling it right after a successful load.
		/// </summary>
		protected override void InitPageHeaderItems()
		{
			if (PageHeaderItems != null)
				return;

			List<TileModel> headerItems = new List<TileModel>();


			//club header
			var clubHeaderConfiguration = new ClubPageHeaderConfiguration
			{
				ClubInfo = _clubInfo,
				Title = _clubInfo.Name
			};

			headerItems.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ClubPageHeader.ToString(),
				Extras = clubHeaderConfiguration
			});

			//tab bar

			var tabBarConfiguration = new TabBarConfiguration();
			var tabBarItemModels = new List<SSMenuControlItemModel>();

			// The lambda captures this counter and raises it after each flag, so every item's
			// index path equals its position in TabFlags.
			int tabIndex = 0;

			TabFlags.ForEach(flag => 
			{
				switch (flag)
				{
					case TabFlag.TeamList:
						// ItemClicked is read at click time rather than here, so a handler
						// assigned to tabBarConfiguration later still receives the click.
						tabBarItemModels.Add(new SSMenuControlItemModel()
						 .SetIndexPath(tabIndex)
					     .SetIcon(new ImageReference("MO_Team_80", ImageReference.ReferenceType.EmbeddedResource))
						 .SetTitle("Hold")
					     .SetTitleFont(AppResources.GetTabBarFont())
						 .SetVerticalSpacing(5)
						 .SetItemClicked(item => { tabBarConfiguration.ItemClicked?.Invoke(item); }));
						break;
					case TabFlag.Info:
						tabBarItemModels.Add(new SSMenuControlItemModel()
						 .SetIndexPath(tabIndex)
					     .SetIcon(new ImageReference("Club_80", ImageReference.ReferenceType.EmbeddedResource))
						 .SetTitle("Info")
					     .SetTitleFont(AppResources.GetTabBarFont())
						 .SetVerticalSpacing(5)
						 .SetItemClicked(item => { tabBarConfiguration.ItemClicked?.Invoke(item); }));
						break;
					case TabFlag.Stadium:
						tabBarItemModels.Add(new SSMenuControlItemModel()
						 .SetIndexPath(tabIndex)
					     .SetIcon(new ImageReference("MO_Stadium_80", ImageReference.ReferenceType.EmbeddedResource))
						 .SetTitle("Spillested")
					     .SetTitleFont(AppResources.GetTabBarFont())
						 .SetVerticalSpacing(5)
						 .SetItemClicked(item => { tabBarConfiguration.ItemClicked?.Invoke(item); }));
						break;
					case TabFlag.Contacts:
						tabBarItemModels.Add(new SSMenuControlItemModel()
						 .SetIndexPath(tabIndex)
					     .SetIcon(new ImageReference("MO_Person_80", ImageReference.ReferenceType.EmbeddedResource))
						 .SetTitle("Kontakt")
					     .SetTitleFont(AppResources.GetTabBarFont())
						 .SetVerticalSpacing(5)
						 .SetItemClicked(item => { tabBarConfiguration.ItemClicked?.Invoke(item); }));
						break;
					case TabFlag.Quarantines:
						tabBarItemModels.Add(new SSMenuControlItemModel()
						 .SetIndexPath(tabIndex)
					     .SetIcon(new ImageReference("MO_Whistle_80", ImageReference.ReferenceType.EmbeddedResource))
						 .SetTitle("Karantæner")
					     .SetTitleFont(AppResources.GetTabBarFont())
						 .SetVerticalSpacing(5)
						 .SetItemClicked(item => { tabBarConfiguration.ItemClicked?.Invoke(item); }));
						break;
				}

				tabIndex++;
			});

			tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

			headerItems.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.TabBar.ToString(),
				Extras = tabBarConfiguration
			});

			// The banner follows the opening tab: with _initialTabIndex 1, TabFlags[1] is Info,
			// which yields the ClubInfo banner type.
			headerItems.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				Sponsor = GetContentPageSponsorInfo(_initialTabIndex), 
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});

			PageHeaderItems = headerItems;

			//NB: must be done after content page is configured or pager will reset to first item
			CheckInitialTabIndex();
		}

		/// <summary>
		/// Async void with a 100 ms delay before the pager request. Index 0 is skipped because the
		/// pager already starts on the first page.
		/// </summary>
		private async void CheckInitialTabIndex()
		{
			if (_initialTabIndex > 0)
			{
				await Task.Delay(100);

				RequestPagerItem(_initialTabIndex);
			}
		}

		/// <summary>
		/// Item1 signals success, Item2 holds the data and Item3 an optional error. Exceptions are
		/// swallowed, and the last ClubInfo is returned, which may be null.
		/// </summary>
		private async Task<ClubInfoDTO> GetClubInfoImpl()
        {
            try
            {
				IsBusy = true;

				var result = await ServiceAPI.Club.GetClubInfo(ClubId);

				IsBusy = false; 

                if (result.Item1)
                {
                  	ClubInfo = result.Item2;
                  	InitPageHeaderItems();
                }
                else
                {
                	UserContentError = new ErrorInfo(result.Item3 ?? TXT.DataTransferErrorMessage);
                }
            }
            catch
            {
				IsBusy = false;
            }

            return ClubInfo;
        }

        /// <summary>
        /// The page index is mapped through TabFlags: TeamList gets the ClubTeamlist banner, the
        /// other four flags get ClubInfo, and both carry ClubId. An index outside TabFlags makes
        /// the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public override SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
	        SponsorInfo sponsorInfo = null;

	        switch (TabFlags[pageIndex])
	        {
		        case TabFlag.TeamList:
					sponsorInfo = new SponsorInfo(SponsorBannerType.ClubTeamlist)
					{
						ClubID = ClubId
					};

			        break;
				case TabFlag.Info:
				case TabFlag.Contacts:
				case TabFlag.Quarantines:
				case TabFlag.Stadium:
					sponsorInfo = new SponsorInfo(SponsorBannerType.ClubInfo)
					{
						ClubID = ClubId
					};

					break;
	        }

	        return sponsorInfo;
        }

		public enum TabFlag
		{
			TeamList,
			Info,
			Stadium,

			Contacts,
			Quarantines
		}

		private enum TopscorersMode
		{
			Top5,
			All
		}
	}
}
