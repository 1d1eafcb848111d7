/*
 * Publishes one section with three sample tiles, in this order: a "developing" no-data
 * description, a referee match select tile and a weather tile. Selecting any item only logs the
 * method name.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels.TileDev
{
    public class TkmTileDevViewModel: TileDevViewModelBase
    {
		/// <summary>
		/// ViewTitle stays "Tiledev", as set by the base constructor.
		/// </summary>
		public TkmTileDevViewModel()
		{
		}

		public override void InitTiles()
		{
			var listItems = new List<List<ListItemModel>>
			{
				new List<ListItemModel>
				{
					ListItemModelFactory.NoDataDescription.Developing(),
					TKMRefereeMatchSelectListItem(),
					TKMWeatherListItem(),
				},
			};

			PublishTiles(listItems);
		}

		public override void OnAssociatedListItemSelected(TALTENEX.Fodbold.BLL.Model.ListItemModel listItem)
		{
			System.SSLogger.Log("OnAssociatedListItemSelected");
		}

		/// <summary>
		/// The payload is fixed sample data with literal ids, teams and distance. MatchDate takes
		/// the current clock time each time the tile is built.
		/// </summary>
		private ListItemModel TKMRefereeMatchSelectListItem()
		{
			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.MatchProgramRefereeSelect.ToString(),
				Payload = new RefereeMatchSelect
				{
					MatchId = 651714,
					PoolId = 383914,
					MatchDate = DateTime.Now,
					MatchTime = "21:00",
					HomeTeamName = "Lundtofte Boldklub",
					HomeTeamLogoUrl = "",
					AwayTeamName = "Snekkersten IF",
					AwayTeamLogoUrl = "",
					RowName = "Sjællandsserien Pulje 1",
					HasAbsence = true,
					IsAccessible = false,
					IsSelected = false,
					DistanceToStadium = 17.9,
				},
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MatchProgramRefereeSelect),
			};
		}

		/// <summary>
		/// Only MatchId and PoolId are set on the match payload; all other members keep their
		/// defaults.
		/// </summary>
		private ListItemModel TKMWeatherListItem()
		{
			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.WeatherListItem.ToString(),
				Payload = new UnifiedMatch
				{ 
					MatchId = 151842,
					PoolId = 361873,
				},
				TileConfiguration = new WeatherTileConfiguration(TileIdentifier.WeatherListItem)
			};
		}
    }
}
