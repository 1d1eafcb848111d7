/*
 * Drives one page of a match-event editor, filling SectionedListItems with one of five lists: a
 * match-minute input tile, booking misconduct reasons, selectable players and officials, milestone
 * event types or team event types. The parent MatchEventReportViewModel is looked up through
 * ViewModelProviderId and supplies the candidates. Each tapped row's payload is copied into the
 * shared EditViewInteraction, and NextPage is pulsed so the view can move on. Editor and
 * ViewInteraction must be set before the view starts, because InitEditor reads both. The minute
 * page's Submit hands the accumulated interaction to Save.
 */
using System.Linq;
using System.Collections.Generic;

using AlreTor.BLL;
using AlreTor.BLL.RxUI;

using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using LiveScoreEvent = TALTENEX.Fodbold.BLL.LiveMatch.LiveScoreEvent;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using MatchTeamCardDTOPlayer = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamCard;
using AlreTor.BLL.Media;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.Utils;
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using DTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.LiveMatch.LiveMatchInfo;
using static System.DarkLaunch;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class MatchEventEditViewModel : ViewModelBase
	{
		/// <summary>
		/// Builds a new list on every read, so each RemoveAll predicate call below creates its own
		/// copy of these four shootout event types.
		/// </summary>
		private List<MatchEventType> _penaltyShootoutEvents => new List<MatchEventType>
		{
			MatchEventType.LiveScore_PenaltyShootoutStart,
			MatchEventType.LiveScore_PenaltyShootoutGoal,
			MatchEventType.LiveScore_PenaltyShootoutMiss,
			MatchEventType.LiveScore_PenaltyShootoutFinish
		};

		/// <summary>
		/// Selects the list that InitEditor builds. It also decides whether a chosen player or team
		/// card fills the first or the second person of ViewInteraction.
		/// </summary>
		public Editors Editor { get; set; }

		public EditViewInteraction ViewInteraction { get; set; }

		#region Events

		/// <summary>
		/// One instance is carried across all editor pages. The constructor fixes report type,
		/// side, record and parent id, while the settable members are filled in as the user picks
		/// rows.
		/// </summary>
		public class EditViewInteraction : RxViewInteractionConfiguration
		{
			public TeamSide Side { get; private set; }

			public MatchEventReportType ReportType { get; private set; }

			public LiveScoreLocalStore LiveScoreRecord { get; private set; }

			public LiveScoreEvent LiveScoreEvent { get; private set; }

			public Event Event { get; set; }

			public MatchTeamCardDTOPlayer Player1 { get; set; }

			public MatchTeamCardDTOPlayer Player2 { get; set; }

			public int MatchMinute { get; set; }

			public string ViewModelProviderId { get; private set; }

			public Editors InitialEditor { get; set; }

			public DTO.RefMatchDTO RefereeMatch { get; set; }

			public PlayerBookingMisconduct RefereePlayerBookingMisconduct { get; set; }

			public Action<EditViewInteraction> Save { get; set; }

			public bool IsPenaltyShootout { get; private set; }

			public MatchTeamCardPersonDTO Official { get; set; }

			/// <summary>
			/// ShowPlayerBookingMisconducts passes the negation of this flag, so choosing an
			/// official switches the misconduct list from player reasons to official reasons.
			/// </summary>
			public bool IsPersonOfficial => Official is null ? false : true;

			/// <summary>
			/// Set only when the second-person row has ID 0; Player2 stays null in that case.
			/// </summary>
			public bool UnknownPerson2 { get; set; }

			/// <summary>
			/// Used for a stored LiveScoreLocalStore record; LiveScoreEvent stays null here, and a
			/// null record selects the create title instead of the edit title.
			/// </summary>
			public EditViewInteraction(
				MatchEventReportType type,
				LiveScoreLocalStore record,
				TeamSide teamSide,
				string parentViewModelId,
				Action<EditViewInteraction> action)
			{
				ReportType = type;
				LiveScoreRecord = record;
				Side = teamSide;
				ViewModelProviderId = parentViewModelId;
				Save = action;
				ViewTitle = record is null ? "Opret hændelse" : "Rediger hændelse";
			}

			/// <summary>
			/// Counterpart taking a LiveScoreEvent; LiveScoreRecord stays null, so at most one of
			/// the two records is set on any instance.
			/// </summary>
			public EditViewInteraction(
				MatchEventReportType type,
				LiveScoreEvent record,
				TeamSide teamSide,
				string parentViewModelId,
				Action<EditViewInteraction> action)
			{
				ReportType = type;
				LiveScoreEvent = record;
				Side = teamSide;
				ViewModelProviderId = parentViewModelId;
				Save = action;
				ViewTitle = record is null ? "Opret hændelse" : "Rediger hændelse";
			}
		}

		/// <summary>
		/// InitEditor branches directly only on MatchMinute and BookingMisconduct. Every other
		/// value falls through to a choice based on the selected event type and report side.
		/// </summary>
		public enum Editors : int
		{
			Undefined,
			Pager,
			MilestoneEvent,
			TeamEvent,
			Person1,
			Person2,
			MatchMinute,
			BookingMisconduct
		}

		#endregion Events

		#region RxProperties

		/// <summary>
		/// Tri-state: SignalNext sets it to true and then back to null after each selection.
		/// </summary>
		bool? _nextPage = null;
		public bool? NextPage
		{
			set { this.RaiseAndSetIfChanged(ref _nextPage, value); }
			get { return _nextPage; }
		}

		#endregion RxProperties

		#region Life Cycle

		/// <summary>
		/// Rebuilds the list every time the view starts, so a page shown again reflects the current
		/// ViewInteraction.
		/// </summary>
		public override void OnAssociatedViewStart()
		{
			base.OnAssociatedViewStart();
			InitEditor();
		}

		/// <summary>
		/// Finds the tapped row's payload type and copies it into ViewInteraction. A null payload
		/// returns before SignalNext, so an empty row never advances the page; any other payload
		/// advances, even if it matches none of the types.
		/// </summary>
		public override void OnAssociatedListIndexPathSelected(AlreTor.BLL.DataSet.IndexPath indexPath)
		{
			var listItemModel = SectionedListItems.FromIndexPath(indexPath);
			if (listItemModel.Payload is null) return;

			// Update the event interaction with the new data
			var _event = listItemModel.Payload as Event;
			if (_event != null)
			{
				ViewInteraction.Event = _event;
			}
			else
			{
				var player = listItemModel.Payload as MatchTeamCardDTOPlayer;
				if (player != null)
				{
					if (Editor == Editors.Person1)
					{
						ViewInteraction.Player1 = player;
					}
					else if (Editor == Editors.Person2)
					{
						ViewInteraction.Player2 = player;
					}
				}
				else
				{
					var teamCardItemModel = listItemModel.Payload as TeamCardItemModel;
					if (teamCardItemModel != null)
					{
						if (Editor == Editors.Person1)
						{
							// Both are cleared first so a pick from an earlier visit cannot
							// linger. A card carrying both an official and a player sets both.
							ViewInteraction.Official = null;
							ViewInteraction.Player1 = null;

							if (teamCardItemModel.MatchTeamCardOfficial != null)
							{
								ViewInteraction.Official = teamCardItemModel.MatchTeamCardOfficial;
							}
							if (teamCardItemModel.MatchTeamCardPlayer != null)
							{
								ViewInteraction.Player1 = teamCardItemModel.MatchTeamCardPlayer.ToLegacyMatchTeamCardPlayer();
							}
						}
						else if (Editor == Editors.Person2)
						{
							// For example, a card with ID 0 sets UnknownPerson2, and ID 7 sets
							// Player2. The -1 skip-assist row leaves Player2 null and
							// UnknownPerson2 false, which records no assist.
							ViewInteraction.Player2 = null;
							ViewInteraction.UnknownPerson2 = false;

							// ID = 0 means the player is unknown.
							if (teamCardItemModel.MatchTeamCardPlayer != null && teamCardItemModel.MatchTeamCardPlayer.ID == 0)
							{
								ViewInteraction.UnknownPerson2 = true;
							}
							// ID > 0 means the player is known.
							else if (teamCardItemModel.MatchTeamCardPlayer != null && teamCardItemModel.MatchTeamCardPlayer.ID > 0)
							{
								ViewInteraction.Player2 = teamCardItemModel.MatchTeamCardPlayer.ToLegacyMatchTeamCardPlayer();
							}
						}
					}
					else
					{
						var playerBookingMisconduct = listItemModel.Payload as PlayerBookingMisconduct;
						if (playerBookingMisconduct != null)
						{
							ViewInteraction.RefereePlayerBookingMisconduct = playerBookingMisconduct;
						}
					}
				}
			}

			// Runs after every non-null payload, whether or not it matched a known type.
			SignalNext();
		}

		#endregion Life Cycle

		#region Methods
		private void InitEditor()
		{
			// An explicitly chosen editor takes priority over the event type. A null Event is cast
			// from ID 0 rather than being dereferenced.
			if (Editor == Editors.MatchMinute)
			{
				ShowMatchMinute();
			}
			// Show booking misconducts.
			else if (Editor == Editors.BookingMisconduct)
			{
				ShowPlayerBookingMisconducts();
			}
			// Show the players for selection.
			else if
			(
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_Goal ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_SecondYellowCardAndRedCard ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_RedCard ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_YellowCard ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_OwnGoal ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_PenaltyGoal ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_FreeKickGoal ||
				(MatchEventType)(ViewInteraction.Event is null ? 0 : ViewInteraction.Event.ID) == MatchEventType.LiveScore_PenaltyMiss
			)
			{
				ShowPlayers();
			}
			else
			{
				// Check if event is a milestone event.
				if (ViewInteraction.ReportType != MatchEventReportType.Livescore && ViewInteraction.Side == TeamSide.None)
				{
					ShowMilestoneEventTypes();
				}
				else
				{
					ShowTeamEventTypes();
				}
			}
		}

		/// <summary>
		/// Runs as async void from InitEditor, so the list is assigned after the API call completes
		/// rather than when InitEditor returns. A response that is not parsed becomes null and
		/// shows the no-misconducts row.
		/// </summary>
		async private void ShowPlayerBookingMisconducts()
		{
			var viewModel = (MatchEventReportViewModel)ViewModelProvider.Instance.Get(ViewInteraction.ViewModelProviderId);

			var response = await BookingAPI.GetListPlayerBookingMisconduct(isPlayer: !ViewInteraction.IsPersonOfficial);
			var playerBookingMisconducts = response.Parsed ? response.Single : null;

			if (playerBookingMisconducts.NotNullAndAny())
			{
				// Groups the misconducts into sections by CategoryLetter.
				var data = ListItemModelFactory.Wrap(playerBookingMisconducts, sectionTitlePropertyName: "CategoryLetter",
					cellIdentifier: TileIdentifier.ListItem, new ListItemTileConfiguration(TileIdentifier.ListItem));

				data.Flatten().ForEach(x =>
				{
					var booking = (PlayerBookingMisconduct)x.Payload;
					x.Title = booking.Name;
					// Only the first item of each section gets a header, titled with that
					// section's CategoryLetter.
					if (x.Section.IsFirstItem)
					{
						x.SectionHeaderConfiguration = GetSectionHeaderConfiguration();
						x.SectionHeaderConfiguration.Title = booking.CategoryLetter;
					}
				});

				SectionedListItems = data;
			}
			else
			{
				SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen forseelser at vise", StyleManager.AppColor.BackgroundRed.ColorInfo);
			}
		}

		/// <summary>
		/// Setting true and then null makes every selection raise a change. RaiseAndSetIfChanged
		/// would suppress a second consecutive true, so without the reset a repeat selection would
		/// not advance the page.
		/// </summary>
		private void SignalNext()
		{
			NextPage = true;
			NextPage = null;
		}

		/// <summary>
		/// Shows the parent's milestone events as one section, each row with a whistle icon.
		/// </summary>
		private void ShowMilestoneEventTypes()
		{
			var viewModel = (MatchEventReportViewModel)ViewModelProvider.Instance.Get(ViewInteraction.ViewModelProviderId);
			// ToList copies the parent's events, so the RemoveAll below never alters the parent's
			// collection.
			var events = viewModel.SelectableMilestoneEvents.ToList();

			if (events.NotNullAndAny())
			{
				// The four shootout types stay listed only while the parent report is in a penalty
				// shootout.
				if (!viewModel.IsPenaltyShootout)
				{
					events.RemoveAll(matchEvent => _penaltyShootoutEvents.Contains((MatchEventType)matchEvent.ID));
				}

				var data = ListItemModelFactory.Wrap(events, cellIdentifier: TileIdentifier.ListItem);

				data.ForEach(x =>
				{
					var _event = (Event)x.Payload;

					var _icon = new ImageReference("MatchEvent_Whistle", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo);

					x.Title = _event.Name;
					x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						LeftSideImage = _icon,
						LeftSideImageSize = StyleManager.Dimension.Images.MenuIcon
					};
				});

				SectionedListItems = new List<List<ListItemModel>> { data };
			}
			else
			{
				SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("no_livescore_eventypes_available"), StyleManager.AppColor.BackgroundRed.ColorInfo);
			}
		}

		/// <summary>
		/// Same filtering and single-section layout as ShowMilestoneEventTypes, but the icon comes
		/// from the event type.
		/// </summary>
		private void ShowTeamEventTypes()
		{
			var viewModel = (MatchEventReportViewModel)ViewModelProvider.Instance.Get(ViewInteraction.ViewModelProviderId);
			var events = viewModel.SelectableTeamEvents.ToList();

			if (events.NotNullAndAny())
			{
				if (!viewModel.IsPenaltyShootout)
				{
					events.RemoveAll(matchEvent => _penaltyShootoutEvents.Contains((MatchEventType)matchEvent.ID));
				}

				var data = ListItemModelFactory.Wrap(events, cellIdentifier: TileIdentifier.ListItem);

				data.ForEach(x =>
				{
					var _event = (Event)x.Payload;
					var _eventType = (MatchEventType)_event.ID;

					// GetIcon also reports whether the type is a goal. Goal icons are tinted
					// FootballBlack, and all other icons keep their embedded colours.
					var iconText = _eventType.GetIcon(out bool isGoal);

					x.Title = _event.Name;
					x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						LeftSideImage = (isGoal) ? 
							new ImageReference(iconText, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo) : 
							new ImageReference(iconText, ImageReference.ReferenceType.EmbeddedResource),
						LeftSideImageSize = StyleManager.Dimension.Images.MenuIcon
					};
				});

				SectionedListItems = new List<List<ListItemModel>> { data };
			}
			else
			{
				SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("no_livescore_eventypes_available"), StyleManager.AppColor.BackgroundRed.ColorInfo);
			}
		}

		/// <summary>
		/// Initialize list of possible identifiable typed players who performed the event.
		/// </summary>
		private void ShowPlayers()
		{
			try
			{
				// Any exception in this block, such as a null Event on the line after, falls to
				// the catch and shows the error row.
				MatchEventReportViewModel viewModel = (MatchEventReportViewModel)ViewModelProvider.Instance.Get(ViewInteraction.ViewModelProviderId);
				MatchEventType matchEventType = (MatchEventType)ViewInteraction.Event.ID;
				List<List<MatchTeamCardDTOPlayer>> selectablePlayers = viewModel.SelectablePlayers(matchEventType);
				// Officials are offered only for booking event types.
				List<MatchTeamCardPersonDTO> selectableOfficials = matchEventType.IsBooking() ? viewModel.SelectableOfficialsForRefereeMatchEventReport : null;

				List<List<TeamCardItemModel>> eventMatchTeamCardPlayers = new List<List<TeamCardItemModel>>();
				if (selectablePlayers.Flatten().NotNullAndAny())
				{
					// Keeps the parent's section structure: each inner player list becomes a new
					// section, appended at the last index.
					selectablePlayers.ForEach(x => 
					{
						eventMatchTeamCardPlayers.Add(new());

						x.ForEach(y => 
						{
							eventMatchTeamCardPlayers[eventMatchTeamCardPlayers.Count - 1].Add(TeamCardItemModel.From(y));
						});
					});

					// Player1 is already set when this page picks the second person of a goal. The
					// skip-assist row goes at the end of the first section.
					if (matchEventType == MatchEventType.LiveScore_Goal && ViewInteraction.Player1 != null)
					{
						if (eventMatchTeamCardPlayers.NullOrEmpty())
						{
							eventMatchTeamCardPlayers.Add(new());
						}

						// Since assit is meant to be optional, an item with an ID of -1 is added to be able to resolve if the user wants to skip assist for their event.
						eventMatchTeamCardPlayers[0].Add(new()
						{
							ID = -1,
							Person = new DTO.PersonDTO { FirstName = "Spring over", LastName = "(Ingen assist)" }
						});
					}
				}

				// Officials form one extra trailing section, only when the RefereeMatchEvents
				// feature is on.
				if (FeatureCheck.RefereeMatchEvents && selectableOfficials.NotNullAndAny())
				{
					eventMatchTeamCardPlayers.Add(new());
					selectableOfficials.ForEach(x =>
					{
						eventMatchTeamCardPlayers[eventMatchTeamCardPlayers.Count - 1].Add(TeamCardItemModel.From(x));
					});
				}

				if (eventMatchTeamCardPlayers.Flatten().NullOrEmpty())
				{
					SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.NoPlayersAvailable, StyleManager.AppColor.BackgroundRed.ColorInfo);
				}
				else
				{					
					// With titles from MatchEventReportUtils, Wrap labels each section by
					// position; otherwise WrapSectioned builds the sections from the same tile
					// configuration.
					string[] sectionTitles = MatchEventReportUtils.GetSelectablePlayerListHeaderTitles(viewModel.ReportType, matchEventType);
					List<List<ListItemModel>> data = null;
					ListItemTileConfiguration tileConfig = new ListItemTileConfiguration(TileIdentifier.TeamCardDisplayListItem);

					if (sectionTitles.NotNullAndAny())
					{
						data = ListItemModelFactory.Wrap(eventMatchTeamCardPlayers, sectionTitles: sectionTitles,
												cellIdentifier: TileIdentifier.TeamCardDisplayListItem);
					}
					else
					{
						data = ListItemModelFactory.WrapSectioned(eventMatchTeamCardPlayers, configuration: tileConfig);
					}

					// The player card parameters are assigned and therefore the visuals are mainly affected here.
					if (data != null)
					{
						// This check is here to overcome the issue where the list is null and causes a crash.
						data.Flatten().ForEach(x =>
						{
							var person = (TeamCardItemModel)x.Payload;
							x.Title = person.Person.FullName;
							x.TileConfiguration = tileConfig;
							x.SectionHeaderConfiguration = GetSectionHeaderConfiguration();
							// The header takes the title of the section the row belongs to, or
							// null if the row has no section.
							x.SectionHeaderConfiguration.Title = x.Section?.Title;
						});
					}

					SectionedListItems = data;
				}
			}
			catch
			{
				SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("error_message"), Styling.StyleManager.AppColor.BackgroundRed.ColorInfo);
			}
		}

		/// <summary>
		/// Builds a single tile that writes each text change straight into MatchMinute. Its Submit
		/// passes the whole interaction to Save, if Save is set.
		/// </summary>
		private void ShowMatchMinute()
		{
			var listItem = new ListItemModel()
			{
				CellIdentifier = TileIdentifier.MatchEventMinuteListItem.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
				TileConfiguration = new MatchEventMinuteTileConfiguration(TileIdentifier.MatchEventMinuteListItem)
				{
					TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
					TextChanged = text => ViewInteraction.MatchMinute = text.ToZeroIfEmpty().ToInt(),
					InitialMinute = ViewInteraction.MatchMinute,
					Submit = () => ViewInteraction.Save?.Invoke(ViewInteraction)
				}
			};

			SectionedListItems = listItem.ToNewSectionedList();
		}

		/// <summary>
		/// Returns a new instance on each call because callers set Title per row; sharing one
		/// instance would give every section the last title written.
		/// </summary>
		private ListSectionHeaderConfiguration GetSectionHeaderConfiguration()
		{
			return new ListSectionHeaderConfiguration
			{
				BarColorInfo = Styling.StyleManager.AppColor.BackgroundRed.ColorInfo,
				TextColorInfo = Styling.StyleManager.AppColor.White.ColorInfo
			};
		}
		#endregion
	}
}
