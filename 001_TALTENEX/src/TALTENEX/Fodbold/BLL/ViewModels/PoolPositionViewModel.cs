/*
 * Loads a pool's standings, either as one table or as one table per sub-pool, and turns them into
 * sectioned list items for display. GetData picks one of two ReactiveUI commands from the subPool
 * flag given to the constructor. Each command's task fetches from the service, stores the raw data
 * in a notifying property and builds list items. It puts a header of column labels on a section's
 * first item, inserts red divider rows after flagged positions and assigns SectionedListItems.
 * Selecting a position row requests the pool page for that row's team.
 */
using System;
using ReactiveUI;
using System.Windows;
using AlreTor.BLL;
using System.Reactive;
using System.Threading.Tasks;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.Drawing;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class PoolPositionViewModel : ViewModelBase
	{
		private List<PoolPositionDTO> positions;
		private List<SubPoolScoreDTO> subPoolScores;
		private bool _showPoolLink;
		/// <summary>
		/// Chooses in GetData between the sub-pool scores command and the single standings command.
		/// </summary>
		private bool _subPool;

		public List<PoolPositionDTO> Positions
		{
			get { return positions; }
			set { this.RaiseAndSetIfChanged(ref positions, value); }
		}

		public List<SubPoolScoreDTO> SubPoolScores
		{
			get { return subPoolScores; }
			set { this.RaiseAndSetIfChanged(ref subPoolScores, value); }
		}

		/// <summary>
		/// Its PoolId drives both service calls, and its row and pool ids are reused when
		/// navigating to a selected team.
		/// </summary>
		public RowPoolTeamModel RowPoolTeam { get; set; }
		public ReactiveCommand<Unit, List<PoolPositionDTO>> GetPosition { get; private set; }
		public ReactiveCommand<Unit, List<SubPoolScoreDTO>> GetSubPoolScores { get; private set; }

		#region Initialization

		public PoolPositionViewModel(RowPoolTeamModel rowPoolTeam, bool showPoolLink, bool subPool) 
		{
			RowPoolTeam = rowPoolTeam;
			_showPoolLink = showPoolLink;
			_subPool = subPool;

			ViewTitle = "Stilling";

			// Both commands only wrap the async loaders; nothing is fetched until GetData executes
			// one of them.
			GetPosition = ReactiveUI.ReactiveCommand.CreateFromTask(
			() =>
			this.GetPositionImpl()
			);

			GetSubPoolScores = ReactiveUI.ReactiveCommand.CreateFromTask(
			() =>
			this.GetSubPoolScoresImpl()
			);

			AnalyticsTrackingSegment = TrackingAppSegment.TU;

			// Tags analytics for this view with the pool and team being viewed.
			AddAnalyticsTrackingParameter("PoolId", rowPoolTeam.PoolId);
			AddAnalyticsTrackingParameter("TeamId", rowPoolTeam.TeamId);
		}

		#endregion

		#region Overridden methods

		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);

			// Only position rows carry a PoolPositionDTO payload; divider and ad cells have other
			// identifiers and cause no navigation.
			if (listItem.CellIdentifier == TileIdentifier.PoolPosition.ToString()) {
				var position = listItem.Payload as PoolPositionDTO;
				RequestPage(new PoolViewModel.PoolPageRequest(new RowPoolTeamModel(RowPoolTeam.RowId, RowPoolTeam.PoolId, position.TeamId), targetPage: PoolViewModel.PageNodeFlag.None));
			}
		}

		#endregion

		#region Public methods
		
		/// <summary>
		/// The observables are subscribed without handlers, so results reach the view only through
		/// the properties and SectionedListItems set inside the loaders.
		/// </summary>
		public void GetData()
		{
			if (_subPool) {
				GetSubPoolScores.Execute().Subscribe();
			} else {
				GetPosition.Execute().Subscribe();
			}
		}

		#endregion

		#region Async methods

		private async Task<List<PoolPositionDTO>> GetPositionImpl()
		{
			// IsBusy is cleared right after the fetch and again in the catch, so any exception
			// leaves the flag off and returns null.
			try
			{
				IsBusy = true;
				var loadedPositions = (await ServiceAPI.Pool.GetPosition(RowPoolTeam.PoolId)).ListOrDefault;
				IsBusy = false;

				// The flat standings are wrapped as a single section so they pass through the same
				// sectioned factory as sub-pool scores.
				List<List<PoolPositionDTO>> positionSections = null;
				if (loadedPositions != null) {
					positionSections = new List<List<PoolPositionDTO>>() { loadedPositions };
				}

				Positions = positionSections[positionSections.Count - 1];
				List<List<ListItemModel>> listItems = ListItemModelFactory.WrapSectioned(positionSections, new ListItemTileConfiguration(TileIdentifier.PoolPosition) { CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
				if (listItems.NotNullAndAny() && listItems[0].NotNullAndAny()) {
					var firstItem = listItems[0][0];

					// Only the first item of the first section gets the header, so the column
					// labels appear once above the table.
					firstItem.SectionHeaderConfiguration = new PoolPositionSectionHeaderConfiguration
					{
						HeaderItems = new string[] { "K", "M", "P" }
					};

					// Walks each section from the last item to the first, so inserting a divider
					// after index n never shifts items not yet visited. The i and n counters move
					// in step, so x[i] is the item at n. With three items and a line after the
					// first, the divider lands at index 1 after the other two were already
					// handled.
					listItems.ForEach(x => {
						var i = x.Count - 1;
						for (var n = i; n >= 0; n--) {
							var poolPosition = (PoolPositionDTO)x[i].Payload;

							AddPositionDividerIfNeeded(ref x, n, poolPosition);
							i--;
						}
					});

				}

				// When any ads exist, one ad item is appended as an extra section after the
				// standings.
				var ads = await ServiceAPI.Page.GetListPageAds("PoolPosition");
				if (ads.NotNullAndAny()) {
					var itemModel = new ListItemModel {
						CellIdentifier = TileIdentifier.GoogleAds.ToString(),
						TileConfiguration = new GoogleAdsListItemTileConfiguration(TileIdentifier.GoogleAds) {
							NoVerticalPadding = false,
							ShowVisualClickEffect = false
						},
						Payload = ads.FirstIfSingleElementOrDefault()
					};

					SectionedListItems = listItems.Plus(itemModel.ToNewList());
				} else {
					SectionedListItems = listItems;
				}

				return Positions;

			} catch {
				IsBusy = false;
				return null;
			}
		}

		/// <summary>
		/// Builds a standalone button item that opens the detailed standings in a browser when
		/// tapped; RuntimeID ties the tile back to this view model.
		/// </summary>
		public ListItemModel GetPositionButton()
		{
			var buttonConfiguration =  new ButtonConfiguration()
			.SetText("Detaljeret stilling")
			.SetSize(AlreTor.BLL.SizeCategory.Large)
			.SetAlignment(Alignment.Left)
			.SetTopMargin(20)
			.SetRightMargin(10)
			.SetBottomMargin(10)
			.SetLeftMargin(20)
			.SetAction(() =>
			{
				OpenPoolPositionInBrowser();
			});

			buttonConfiguration.SetStyle(ButtonConfiguration.ColorStyle.Primary);

			return new ListItemModel()
			{
				CellIdentifier = TileIdentifier.SimpleButton.ToString(),
				TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
				{
					ShowVisualClickEffect = false,
					TileBackgroundColor = ColorInfo.Transparent,
					ButtonConfiguration = buttonConfiguration,
					UnderlyingViewModelProviderId = RuntimeID
				},
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
				{
					IgnoreTitle = true
				}
			};
		}

		/// <summary>
		/// Looks up shared information for the pool and team and opens its PositionURL; nothing
		/// happens when the lookup returns null.
		/// </summary>
		public async void OpenPoolPositionInBrowser()
		{
			var info = await SharedInformation.Get(RowPoolTeam.PoolId.ToString(), RowPoolTeam.TeamId.ToString());
			if (info != null) {
				RequestBrowser(info.PositionURL);
			}
		}

		private async Task<List<SubPoolScoreDTO>> GetSubPoolScoresImpl()
		{
			try {
				IsBusy = true;
				var queryResult = await ServiceAPI.Pool.GetSubPoolScores(RowPoolTeam.PoolId);
				var scores = queryResult.ListOrDefault;
				IsBusy = false;

				// A null list from the service becomes an empty list, so SubPoolScores is set to
				// an empty list and no sections are built.
				var scoresToUse = scores ?? new List<SubPoolScoreDTO>();

				SubPoolScores = scoresToUse;

				var positions = new List<List<PoolPositionDTO>>();
				scoresToUse.ForEach(x => {
					// Each sub-pool becomes its own section, in the order of scoresToUse.
					positions.Add(new List<PoolPositionDTO>(x.PoolPositions));
				});


				var listItems = ListItemModelFactory.WrapSectioned(positions, new ListItemTileConfiguration(TileIdentifier.PoolPosition) { CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
				if (listItems.NotNullAndAny()) {
					// h counts sections, so each section header takes the name of the sub-pool at
					// the same index.
					var h = 0;
					listItems.ForEach(x => {
						var i = 0;
						x.ForEach(y => {
							// Only a section's first item gets the header, giving each sub-pool
							// table its title and column labels once.
							if (i == 0) {
								y.SectionHeaderConfiguration = new PoolPositionSectionHeaderConfiguration
								{
									HeaderItems = new string[] { "K", "M", "P" },
									Title = scoresToUse[h].SubPoolName,
									TextSize = StyleManager.AppFont.GroupTitle.Size
								};
							}

							i++;
						});

						h++;
					});

					listItems.ForEach(x => {
						var i = x.Count - 1;
						for (var n = i; n >= 0; n--) {
							var poolPosition = (PoolPositionDTO)x[i].Payload;

							AddPositionDividerIfNeeded(ref x, n, poolPosition);
							i--;
						}
					});
				}

				SectionedListItems = listItems;

				return SubPoolScores;

			} catch {
				IsBusy = false;
				return null;
			}
		}

		/// <summary>
		/// Line type 1 gives a solid line of thickness 3, type 2 a dashed line of thickness 4, and
		/// any other type, or a position without a line, adds nothing. The divider is inserted
		/// right after index, so callers pass indices in descending order to keep the remaining
		/// ones valid.
		/// </summary>
		private void AddPositionDividerIfNeeded(ref List<ListItemModel> listItems, int index, PoolPositionDTO poolPosition)
		{
			bool? dashed = null;
			var thickness = 0f;
			if (poolPosition.HasLineAfter && poolPosition.LineTypeId.HasValue) {
				switch (poolPosition.LineTypeId.Value) {
					case 1:
						dashed = false;
						thickness = 3f;
						break;
					case 2:
						dashed = true;
						thickness = 4f;
						break;
					default:
						break;
				}
			}

			if (dashed.HasValue) {
				var divider = new ListItemModel {
					CellIdentifier = TileIdentifier.ListDivider.ToString(),
					TileConfiguration = new ListDividerConfiguration(TileIdentifier.ListDivider) {
						IsDashed = dashed.Value,
						LineColor = StyleManager.AppColor.CtaRed.ColorInfo,
						CellBackgroundColor = ColorInfo.Transparent,
						LineThickness = thickness
					}
				};

				listItems.Insert(index + 1, divider);
			}
		}

		#endregion
	}
}
