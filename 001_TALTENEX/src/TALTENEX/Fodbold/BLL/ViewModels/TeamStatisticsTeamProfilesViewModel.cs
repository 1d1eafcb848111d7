/*
 * Loads one team's per-player statistics for a pool from the service and shows them as a
 * single-section list ranked by a chosen statistic. The fetch command stores the results and then
 * selects the first picker entry. That setter writes the chosen value into each player's
 * StatsCount and rebuilds the list rows. Choosing another entry in the picker sheet goes through
 * the same setter, so counts and rows stay in step with the selection. The page header is built
 * once, from the signed-in person and the club, person and logo given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class TeamStatisticsTeamProfilesViewModel : ViewModelBase
	{
		/// <summary>
		/// Holds the last fetched result. The sorting properties and UpdateStatsCount all read it,
		/// so a fetch must have finished before they run.
		/// </summary>
		private List<PlayerStatisticsDTO> playerStatistics;
		/// <summary>
		/// Until the first fetch this holds the default tuple, whose PlayerStat is Matches (value
		/// 0) and whose description is null.
		/// </summary>
		private (PlayerStat PlayerStat, string PlayerStatDescription) selectedPlayerStatComboItem;

		/// <summary>
		/// The switches below name every member except Goals, so Goals, and any value not listed,
		/// is handled by their default branch.
		/// </summary>
		public enum PlayerStat
		{
			Matches,
			Goals,
			Assists,
			YellowCards,
			RedCards,
			MOM
		};


		public int PoolId { get; private set; }
		public int TeamId { get; private set; }
		public string Club { get; private set; }
		public string Person { get; private set; }
		public string TeamLogo { get; private set; }

		public List<PlayerStatisticsDTO> PlayerStatistics
		{
			get => this.playerStatistics;
			set => this.RaiseAndSetIfChanged(ref this.playerStatistics, value);
		}

		public (PlayerStat PlayerStat, string PlayerStatDescription) SelectedPlayerStatComboItem
		{
			get => this.selectedPlayerStatComboItem;
			set
			{
				this.RaiseAndSetIfChanged(ref this.selectedPlayerStatComboItem, value);
				// This runs on every assignment, even when RaiseAndSetIfChanged finds the value
				// unchanged, so choosing the same entry again still rewrites the counts and
				// rebuilds the rows.
				this.UpdateStatsCount(value);
			}
		}

		/// <summary>
		/// The picker uses this order, not the enum order. It sets the picker index and the first
		/// entry chosen after a fetch, which is Matches.
		/// </summary>
		public (PlayerStat PlayerStat, string PlayerStatDescription)[] PlayerStatComboItems =
		{
			(PlayerStat.Matches, "Kampe"),
			(PlayerStat.Goals, "Topscorer"),
			(PlayerStat.Assists, "Assists"),
			(PlayerStat.MOM, "Kampens spiller"),
			(PlayerStat.YellowCards, "Advarsler"),
			(PlayerStat.RedCards, "Udvisninger")
		};

		private bool? noStats;

		public bool? NoStats
		{
			get => this.noStats;
			set => this.RaiseAndSetIfChanged(ref this.noStats, value);
		}

		public string NoStatsDescription => "Der er ingen statistik at vise.";

		public List<PlayerStatisticsDTO> SelectedPlayerStatsSorted
		{
			get
			{
				// OrderByDescending is a stable sort, so players with equal values keep the order
				// the service returned them in.
				var selectedPlayerSorted = new List<PlayerStatisticsDTO>(this.PlayerStatistics);

				switch (this.SelectedPlayerStatComboItem.PlayerStat)
				{
					case PlayerStat.Assists:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.Assists).ToList();
						break;

					case PlayerStat.Matches:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.Matches).ToList();
						break;

					case PlayerStat.RedCards:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.RedCards).ToList();
						break;

					case PlayerStat.YellowCards:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.YellowCards).ToList();
						break;

					case PlayerStat.MOM:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.MOMs).ToList();
						break;

					default:
						selectedPlayerSorted = selectedPlayerSorted.OrderByDescending(x => x.Goals).ToList();
						break;
				}

				return selectedPlayerSorted;
			}
		}

		public List<PlayerStatisticsDTO> SelectedPlayerStatsSortedCondensed
		{
			get
			{
				// Ranks the same way as SelectedPlayerStatsSorted but drops players whose chosen
				// value is zero. For example, goals of 3, 0 and 5 give the rows 5 then 3.
				// ShowSearchResult builds its rows from this list.
				var selectedPlayerSorted = new List<PlayerStatisticsDTO>(this.PlayerStatistics);

				switch (this.SelectedPlayerStatComboItem.PlayerStat)
				{
					case PlayerStat.Assists:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.Assists > 0).OrderByDescending(x => x.Assists).ToList();
						break;

					case PlayerStat.Matches:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.Matches > 0).OrderByDescending(x => x.Matches).ToList();
						break;

					case PlayerStat.RedCards:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.RedCards > 0).OrderByDescending(x => x.RedCards).ToList();
						break;

					case PlayerStat.YellowCards:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.YellowCards > 0).OrderByDescending(x => x.YellowCards).ToList();
						break;

					case PlayerStat.MOM:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.MOMs > 0).OrderByDescending(x => x.MOMs).ToList();
						break;

					default:
						selectedPlayerSorted = selectedPlayerSorted.Where(x => x.Goals > 0).OrderByDescending(x => x.Goals).ToList();
						break;
				}

				return selectedPlayerSorted;
			}
		}


		public TeamStatisticsTeamProfilesViewModel(int teamId, int poolId, string club, string person, string teamLogo)
		{
			this.PoolId = poolId;
			this.TeamId = teamId;
			this.Club = club;
			this.Person = person;
			this.TeamLogo = teamLogo;

			// The list stays empty until this command has been executed and has completed, because
			// nothing else fills PlayerStatistics.
			this.GetPlayerStatistics = ReactiveCommand.CreateFromTask(_ => this.GetPlayerStatisticsImpl());
			this.ViewTitle = "Spillerstats";

			this.AnalyticsTrackingSegment = TrackingAppSegment.MS;
		}

		public ReactiveCommand<Unit, List<PlayerStatisticsDTO>> GetPlayerStatistics { get; private set; }

		private async Task<List<PlayerStatisticsDTO>> GetPlayerStatisticsImpl()
		{
			try
			{
				this.IsBusy = true;
				this.PlayerStatistics = await ServiceAPI.Team.GetPlayerStatistics(this.TeamId, this.PoolId);
				// IsBusy is cleared before the selection and row building, so the busy flag covers
				// only the service call.
				this.IsBusy = false;

				// Through the setter, this triggers UpdateStatsCount and a first ShowSearchResult.
				// The call below then rebuilds the same rows once more.
				this.SelectedPlayerStatComboItem = this.PlayerStatComboItems[0];

				this.ShowSearchResult();

				return this.PlayerStatistics;
			}
			catch
			{
				// Any failure, whether from the service or from building the rows, clears the busy
				// flag and returns null instead of faulting the command. PlayerStatistics keeps
				// whatever was assigned before the error.
				this.IsBusy = false;
				return null;
			}
		}

		/// <summary>
		/// Writes the chosen statistic into StatsCount on each DTO, changing the shared objects in
		/// PlayerStatistics in place, and then rebuilds the rows. For example, choosing Assists for
		/// a player with 2 assists sets that player's StatsCount to 2.
		/// </summary>
		private void UpdateStatsCount((PlayerStat, string) statComboItem)
		{
			this.PlayerStatistics.ForEach(x =>
			{
				switch (statComboItem.Item1)
				{
					case PlayerStat.Assists:
						x.StatsCount = x.Assists;
						break;

					case PlayerStat.Matches:
						x.StatsCount = x.Matches;
						break;

					case PlayerStat.RedCards:
						x.StatsCount = x.RedCards;
						break;

					case PlayerStat.YellowCards:
						x.StatsCount = x.YellowCards;
						break;

					case PlayerStat.MOM:
						x.StatsCount = x.MOMs;
						break;

					default:
						x.StatsCount = x.Goals;
						break;
				}
			});
			this.ShowSearchResult();
		}

		protected override void InitPageHeaderItems()
		{
			// The header tiles are built only once; later calls keep the existing list.
			if (this.PageHeaderItems != null)
			{
				return;
			}

			var tiles = new List<TileModel>();

			// Combines the signed-in person with the club, person string and logo that were passed
			// to the constructor.
			var teamStatisticsConfiguration = new TeamStatisticsHeaderConfiguration()
			{
				Person = AuthorizationUtils.LocalPerson,
				Title = AuthorizationUtils.LocalPerson.FullName,
				PreSelectedStatistik = this.Person,
				PreSelectedTeamType = this.Club,
				TeamLogo = this.TeamLogo
			};

			tiles.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.TeamStatisticsHeader.ToString(),
				Extras = teamStatisticsConfiguration
			});

			// The second tile carries the sponsor banner for this page type.
			tiles.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				Sponsor = new SponsorInfo(SponsorBannerType.TeamStatisticsPlayerStats)
			});

			this.PageHeaderItems = tiles;
		}

		public void PickSearchFilter()
		{
			var items = new List<PickerSheetListItemModel>();

			// Each picker row carries its tuple as payload. Choosing a row casts the payload back
			// and assigns it through the property, which updates the counts and rebuilds the list.
			this.PlayerStatComboItems.ForEach(x =>
			{
				items.Add(new PickerSheetListItemModel
				{
					Title = x.PlayerStatDescription,
					Payload = x,
					ItemSelected = a =>
					{
						var model = (PickerSheetListItemModel)a;
						this.SelectedPlayerStatComboItem = ((PlayerStat, string)) model.Payload;
					}
				});
			});

			// Marks the current choice in the sheet by matching on PlayerStat. Before any fetch,
			// the default tuple's Matches value matches index 0.
			var index = Array.FindIndex(this.PlayerStatComboItems, x => x.PlayerStat == this.SelectedPlayerStatComboItem.PlayerStat);

			this.RequestPickerSheet("Vælg statistik", items.ToArray(), index);
		}


		private void ShowSearchResult()
		{
			// Builds one section: a sorting header row naming the current statistic, then one row
			// per player with a nonzero value, or a single no-data row when no player qualifies.
			var sectionedListItems = new List<List<ListItemModel>>();
			var items = new List<ListItemModel>();
			var persons = new List<ListItemModel>();

			// Reads the backing field directly, which holds the same value as the property.
			var newTileConfiguration = new ListItemSortingTileConfiguration()
			{
				InitialText = selectedPlayerStatComboItem.PlayerStatDescription,
				ShowVisualClickEffect = false
			};

			var listItem = new ListItemModel()
			{
				CellIdentifier = TileIdentifier.SortingListItem.ToString(),
				TileConfiguration = newTileConfiguration,
				Title = selectedPlayerStatComboItem.PlayerStatDescription,
				ShowChevron = true
			};

			items.Add(listItem);

			// Player rows come from the condensed list, so players with a zero value for the
			// chosen statistic are left out.
			this.SelectedPlayerStatsSortedCondensed.ForEach(x =>
			{
				var person = new ListItemModel
				{
					Payload = x,
					CellIdentifier = TileIdentifier.ListItem.ToString()
				};

				persons.Add(person);
			});

			// Each row gets a round remote profile image with a placeholder and tap-to-inspect,
			// the player's full name as title, and the chosen statistic's value in a right-aligned
			// label.
			persons.ForEach(x =>
			{
				var playerStat = (PlayerStatisticsDTO)x.Payload;

				var extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
					TitleFontSize = StyleManager.AppFont.Body.Size,
					TitleFontWeight = MontserratFontWeight.Regular,
					DetailFontSize = StyleManager.AppFont.BodyLarge.Size,
					DetailFontWeight = MontserratFontWeight.Regular,
					ShowVisualClickEffect = false,
					RightAccessoryWidth = 20
				};

				extras.SetLeftSideImage(new ImageReference(playerStat.Person.User.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl),
					StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.VCenter);
				extras.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
				extras.LeftSideImageInspectionEnabled = true;
				extras.LeftSideImageInspectionTitle = playerStat.Person.FullName;

				var rightAccessory = new ListItemAccessoryConfiguration();

				// The label shows the raw statistic rather than StatsCount. The two hold the same
				// value here, because UpdateStatsCount runs before ShowSearchResult on the setter
				// path.
				switch (this.SelectedPlayerStatComboItem.PlayerStat)
				{
					case PlayerStat.Assists:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.Assists.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;

					case PlayerStat.Matches:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.Matches.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;

					case PlayerStat.RedCards:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.RedCards.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;

					case PlayerStat.YellowCards:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.YellowCards.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;

					case PlayerStat.MOM:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.MOMs.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;

					default:
						rightAccessory = ListItemAccessoryConfiguration.LabelAccessory(playerStat.Goals.ToString(), 16, SystemFontWeight.Regular, TextAlignment.Right);
						break;
				}

				x.RightAccessories = new[] { rightAccessory };

				x.Extras = extras;
				x.Title = playerStat.Person.FullName;
			});

			if (persons.Count > 0)
			{
				items.AddRange(persons);
			}
			else
			{
				items.Add(ListItemModelFactory.NoDataDescription.Item("Ingen statistik at vise", StyleManager.AppColor.BackgroundGray.ColorInfo));
			}

			sectionedListItems.Add(items);
			// Assigning a new outer list replaces the whole set of sections in one step.
			this.SectionedListItems = sectionedListItems;
		}
	}
}
