/*
 * Loads one team's card for a match and pool from the match service and turns it into sectioned
 * list rows for display. The GetTeamCard command runs GetTeamCardImpl, which stores the returned
 * players and officials and then calls InitForm to rebuild SectionedListItems. A
 * "RefereeBookingListDirty" message on the bus only marks the view model dirty. The next time the
 * view resumes, the command reruns and the flag is cleared. Analytics are tagged with the match
 * and pool ids at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.TeamCard;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels.Match
{
	public class MatchTeamCardViewModel : ViewModelBase
	{
		/// <summary>
		/// When false, InitForm builds only the players section.
		/// </summary>
		public bool ShowOfficials { get; private set; }
		List<MatchTeamCardPlayerDTO> playerList;
		/// <summary>
		/// The setter raises change notification through RaiseAndSetIfChanged only when a different
		/// list is assigned.
		/// </summary>
		private List<MatchTeamCardPlayerDTO> PlayerList
		{
			get { return playerList; }
			set { this.RaiseAndSetIfChanged(ref playerList, value); }
		}
		List<MatchTeamCardPersonDTO> officialList;
		public List<MatchTeamCardPersonDTO> OfficialList
		{
			get { return officialList; }
			set { this.RaiseAndSetIfChanged(ref officialList, value); }
		}

		public int MatchId { get; private set; }				//The Id of the Match
		public int PoolId { get; private set; }				//The Id of the Pool
		public int TeamId { get; private set; }				//The Id of the Team

		public bool RefIsBookingOpen { get; set; }
		public string RefIsBookingText { get; set; }
		public string RefIsTALTENEXBookingText { get; set; }

		public ReactiveCommand<Unit, List<TeamCardItemModel>> GetTeamCard { get; private set; }
		public MatchTeamCardViewModel(int matchId, int poolId, int teamId, int matchTeamCardType, long personId, bool showOfficials) : base()
		{
			MatchId = matchId;
			PoolId = poolId;
			TeamId = teamId;
			ShowOfficials = showOfficials;

			// The lambda reads the MatchId, PoolId and TeamId properties each time it runs, while
			// matchTeamCardType and personId are captured from the constructor arguments; the
			// command parameter is not used.
			GetTeamCard = ReactiveCommand.CreateFromTask(t => GetTeamCardImpl(MatchId, PoolId, TeamId, matchTeamCardType, personId));

			// The subscription only sets the flag, and the reload itself happens in
			// OnAssociatedViewResume.
			RxMessageBus
				.Listen<bool>("RefereeBookingListDirty")
				.Subscribe(x =>
				{
					IsDirty = true;
				});


			AnalyticsTrackingSegment = TrackingAppSegment.HK;

			AddAnalyticsTrackingParameter("MatchId", matchId);
			AddAnalyticsTrackingParameter("PoolId", poolId);



		}
		/// <summary>
		/// The command's result is null, so the rows reach the view only through
		/// SectionedListItems, which InitForm sets.
		/// </summary>
		private async Task<List<TeamCardItemModel>> GetTeamCardImpl(int matchId, int poolId, int teamId, int matchTeamCardType, long personId)
		{
			IsBusy = true;
			var svcResult = await ServiceAPI.Match.GetMatchTeamCardPlayerPerson(matchId, poolId, teamId, matchTeamCardType, personId);
			IsBusy = false;

			// On a null service result the previous lists and rows stay as they were, and InitForm
			// is not called.
			if (svcResult != null)
			{
				// Single carries a pair: Item1 holds the players and Item2 holds the officials.
				var result = svcResult.Single;

				PlayerList = result.Item1;
				OfficialList = result.Item2;
				InitForm();
			}
			return null;
		}

		public override void OnAssociatedViewResume(bool firstResume)
		{
			base.OnAssociatedViewResume(firstResume);

			if (IsDirty)
			{
				// Execute returns an observable, and Subscribe is what starts the load.
				GetTeamCard.Execute().Subscribe();
				// The flag is cleared as soon as the load starts, not when it finishes.
				IsDirty = false;
			}
		}
		/// <summary>
		/// Builds one row list per section, with players first and officials second, the second
		/// only when ShowOfficials is set.
		/// </summary>
		public void InitForm()
		{
			List<List<ListItemModel>> list = new();

			//section SPILLERE
			List<ListItemModel> mylist = new();
			// A null or empty list still yields one non-clickable placeholder row, so the section
			// header still appears.
			if (PlayerList.NullOrEmpty()) //No players. INSERT an EMPTY ROW 
			{
				TileIdentifier tid = TileIdentifier.TeamCardDisplayListItem;
				var cfg = new ListItemTileConfiguration(tid);
				cfg.ShowVisualClickEffect = false;
				ListItemModel model = new()
				{
					CellIdentifier = tid.ToString(),
					TileConfiguration = cfg,
					SectionHeaderConfiguration = new ListSectionHeaderConfiguration { Title = "Spillere" },
					Payload = new TeamCardItemModel { ID = TeamCardItemModel.NoneSetInfoItemID } //-100 SIGNALS EMPTY ROW
				};
				mylist.Add(model);
			}
			else
			{ 
				// IsFirstItem and IsLastItem come from comparing each item with == against the
				// first and last entries. For players A, B and C, A is first, C is last and B is
				// neither. A single player is both.
				MatchTeamCardPlayerDTO first = PlayerList.First();
				MatchTeamCardPlayerDTO last = PlayerList.Last();
				foreach (var item in PlayerList)
				{
					ListItemTileConfiguration cfg = new(TileIdentifier.MatchTeamCardPerson);
					cfg.ShowVisualClickEffect = true;
					ListItemModel model = new ListItemModel()
					{
						CellIdentifier = TileIdentifier.MatchTeamCardPerson.ToString(),
						TileConfiguration = cfg,
						Section = new SectionInfo() { Title = "Spillere", IsFirstItem = first == item, IsLastItem = last == item },
						SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = false, Title = "Spillere" },
						Payload = item
					};
					mylist.Add(model);
				}
			}

			list.Add(mylist);

			if (ShowOfficials)
			{
				//section OFFICIALS
				List<ListItemModel> mylist2 = new();
				// Follows the same placeholder rule as the players section.
				if (OfficialList.NullOrEmpty()) //No officials. INSERT an EMPTY ROW 
				{
					TileIdentifier tid = TileIdentifier.TeamCardDisplayListItem;
					var cfg = new ListItemTileConfiguration(tid);
					cfg.ShowVisualClickEffect = false;
					ListItemModel model = new()
					{
						CellIdentifier = tid.ToString(),
						TileConfiguration = cfg,
						SectionHeaderConfiguration = new ListSectionHeaderConfiguration { Title = "Officials" },
						Payload = new TeamCardItemModel { ID = TeamCardItemModel.NoneSetInfoItemID } //-100 SIGNALS EMPTY ROW
					};
					mylist2.Add(model);
				}
				else
				{
					MatchTeamCardPersonDTO first = OfficialList.First();
					MatchTeamCardPersonDTO last = OfficialList.Last();
					foreach (var item in OfficialList)
					{
						ListItemTileConfiguration cfg = new(TileIdentifier.MatchTeamCardPerson);
						cfg.ShowVisualClickEffect = true;
						ListItemModel model = new ListItemModel()
						{
							CellIdentifier = TileIdentifier.MatchTeamCardPerson.ToString(),
							TileConfiguration = cfg,
							Section = new SectionInfo() { Title = "Officials", IsFirstItem = first == item, IsLastItem = last == item }, 
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = false, Title = "Officials" },
							Payload = item
						};
						mylist2.Add(model);
					}
				}
				list.Add(mylist2);
			}

			// The whole sectioned list is replaced in one assignment rather than updated row by
			// row.
			SectionedListItems = list;
		}
	}
}
