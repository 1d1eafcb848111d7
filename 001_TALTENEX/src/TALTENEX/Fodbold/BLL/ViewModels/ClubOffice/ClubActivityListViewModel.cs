/*
 * Loads the club activities open to the current person from the club office service and shows them
 * as styled list tiles, sectioned by month and year. The constructor stores the team and, only
 * when the team's role is contact person, that person's ID. The GetActivities command runs
 * GetActivitiesImpl, which picks its request from that ID, sets each activity's group name, wraps
 * the list by start date, styles every tile and passes the sections to ShowTiles. Selecting a list
 * item that holds an activity updates SelectedClubActivity, while the page header and the help
 * menu are built through overrides.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels.ClubOffice
{
	public class ClubActivityListViewModel : ViewModelBase
	{
        /// <summary>
		/// Static variable holding the no activities message
		/// </summary>
		public const string NoActivitiesMessageText = "Der er i øjeblikket ingen klubaktiviteter, du kan tilmelde dig.\n\nDu kan læse mere om Klubaktiviteter via spørgsmålstegnet i toppen.";
        /// <summary>
        /// Same text as NoActivitiesMessageText except for the closing sentence, which points to
        /// Help in the top menu instead of the question mark.
        /// </summary>
        public const string NoActivitiesMessageTextContextMenu = "Der er i øjeblikket ingen klubaktiviteter, du kan tilmelde dig.\n\nDu kan læse mere om Klubaktiviteter via Hjælp som findes i menuen i toppen.";

		/// <summary>
		/// The selected club activity
		/// </summary>
		private ClubActivityDTO selectedClubActivity;
		public ClubActivityDTO SelectedClubActivity
		{
			get 
			{
				return this.selectedClubActivity;
			}

			set
			{
				// RaiseAndSetIfChanged notifies bindings only when the new reference differs from
				// the stored one.
				this.RaiseAndSetIfChanged(ref this.selectedClubActivity, value);
			}
		}

		/// <summary>
		/// List of club activities
		/// </summary>
		private List<ClubActivityDTO> clubActivities;
		public List<ClubActivityDTO> ClubActivities 
		{
			get
			{
				return this.clubActivities;
			}

			set
			{
				// Only assigning a new list raises a change notification; adding to or removing
				// from the current list raises none.
				this.RaiseAndSetIfChanged(ref this.clubActivities, value);
			}
		}

		/// <summary>
		/// Club office team
		/// </summary>
		public HOTeamDTO HOTeam { get; set; }

		/// <summary>
		/// ID of the contact person for the email signup selection
		/// </summary>
		public long? HOContactPersonID { get; set; }

		/// <summary>
		/// Get club activities
		/// </summary>
		public ReactiveCommand<Unit, List<ClubActivityDTO>> GetActivities { get; private set; }

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="hoTeam"></param>
		public ClubActivityListViewModel(HOTeamDTO hoTeam = null)
		{
			this.ViewTitle = "Klubaktiviteter";

			this.HOTeam = hoTeam;

			// A null team skips this through the null-conditional, and any role other than
			// ContactPerson leaves HOContactPersonID null.
			if (this.HOTeam?.Role == HOTeamDTO.TeamRole.ContactPerson)
			{
				this.HOContactPersonID = this.HOTeam.ContactPerson.ID;
			}

			// Create the get activities command
			this.GetActivities = ReactiveCommand.CreateFromTask(_ => this.GetActivitiesImpl());

			AnalyticsTrackingSegment = TrackingAppSegment.KA;
		}

		/// <summary>
		/// Get activity implementation
		/// </summary>
		/// <returns></returns>
		private async Task<List<ClubActivityDTO>> GetActivitiesImpl()
		{
			try
			{
				// IsBusy is cleared on both the success path and the catch path, so a failed call
				// cannot leave the view busy.
				this.IsBusy = true;

				// Call the web service method
				List<ClubActivityDTO> activities;

				// HasPositiveValue is false for null, zero or negative IDs, so this branch sends 0
				// as the contact person ID, and Guid.Empty as the club when there is no team.
				if (!this.HOContactPersonID.HasPositiveValue())
				{
					activities = await ServiceAPI.ClubOffice.GetClubActivityPersonList(
						Lib.AppResources.GetCurrentPersonID(),
						this.HOTeam,
						this.HOTeam == null ? Guid.Empty : this.HOTeam.ClubGUID,
						0
					);
				}
				else
				{
					// This branch sends the positive contact person ID together with the team's
					// club GUID.
					activities = await ServiceAPI.ClubOffice.GetClubActivityPersonList(
						Lib.AppResources.GetCurrentPersonID(),
						this.HOTeam,
						this.HOTeam.ClubGUID,
						this.HOContactPersonID.Value
					);
				}

				// Busy is cleared before the tiles are built, so tile construction is not covered
				// by the busy flag.
				this.IsBusy = false;

				if (activities != null)
				{
					activities.ForEach(x =>
					{
						// The group name is the Danish month name of StartDate, a space, then its
						// year.
						x.GroupName = $"{DateUtils.GetDanishMonthName(x.StartDate)} {x.StartDate.Year}";
					});

					// The property is set before wrapping because Wrap reads ClubActivities, not
					// the local variable.
					this.ClubActivities = activities;

					// Convert activities to tile items
					var sectionedActivities = ListItemModelFactory.Wrap(
						(IList<ClubActivityDTO>)this.ClubActivities,
						nameof(ClubActivityDTO.StartDate),
						TileIdentifier.ClubActivityListItem,
						new ListItemModelFactory.WrappingDataSource<DateTime>(
							ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear
						)
					);

					// Flatten the list of all the lists 
					sectionedActivities.Flatten().ForEach(x =>
					{
						// The cast holds because every wrapped item comes from ClubActivities.
						// ShowPerson below is true only when no contact person ID is set.
						var activity = (ClubActivityDTO)x.Payload;

						// Add tile data configuration
						x.Extras = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityListItem)
						{
							TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,

							TitleFontSize = StyleManager.AppFont.Body.Size,
							TitleFontWeight = MontserratFontWeight.Bold,

							SubtitleFontSize = StyleManager.AppFont.BodySmall.Size,
							SubtitleFontWeight = MontserratFontWeight.Regular,

							DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
							ShowVisualClickEffect = false,

							LeftSideDate = activity.StartDate,
							RenderLeftSideDateView = true,

							// Configure text rows
							LeftTextRows = new TextRow[]
							{
							new TextRow (activity.LocationDisplayList)
							{
								// The location row uses small, regular, dark gray text.
								TextFontWeight = SystemFontWeight.Regular,
								TextSize = StyleManager.AppFont.BodySmall.Size,
								TextColor = StyleManager.AppColor.DarkGray.ColorInfo
							}
							},
							RightTextRows = new TextRow[]
							{
							new TextRow ("Kl. " + activity.TimeDisplayList)
							{
								// The time row is prefixed with "Kl." and uses bold text.
								TextFontWeight = SystemFontWeight.Bold,
								TextSize = StyleManager.AppFont.BodySmall.Size,
								TextColor = StyleManager.AppColor.DarkGray.ColorInfo
							}
							},

							ShowPerson = !this.HOContactPersonID.HasPositiveValue()
						};

						// Assign the activity information
						x.Title = activity.Name;
						// The subtitle shows the display text for the end time of multi-day
						// activities.
						x.Subtitle = activity.MultiDayEndTimeDisplayList;

						// Set the item as the section header for the first item in a section
						if (x.Section.IsFirstItem)
						{
							// Only the first item of each section gets a header, so each month and
							// year group shows one bar with its section title.
							x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
							{
								BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
								TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
								Title = x.Section.Title
							};
						}
					});

					// Show tiles
					this.ShowTiles(sectionedActivities);
				}
				else
				{
					// On a null result only ClubActivities is reset; ShowTiles is not called, so
					// SectionedListItems keeps its earlier content.
					this.ClubActivities = new List<ClubActivityDTO>();
				}

				// The command's result is the raw list, or null when the service returned nothing.
				return activities;

			}
			catch
			{
				this.IsBusy = false;

				// Any exception is swallowed and returns null, leaving ClubActivities and the
				// tiles as they were.
				return null;
			}
		}

		/// <summary>
		/// Initiate the page header
		/// </summary>
		protected override void InitPageHeaderItems()
		{
			// Set page header if not yet set
			if (this.PageHeaderItems == null)
			{
				// The null check builds the header items once and keeps them on later calls.
				var items = new List<TileModel>();

				// Page header
				items.Add(
					new TileModel
					{
						CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
						Extras = new PageHeaderConfiguration
						{
							Title = "Klubaktiviteter",
							SummaryTextAlignment = TextAlignment.Center
						}
					}
				);

				// The second header tile is a gray content header that carries the sponsor banner
				// for the club activity list.
				items.Add(
					new TileModel
					{
						CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
						CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,

						Sponsor = new SponsorInfo(SponsorBannerType.ClubActivityList)
					}
				);

				this.PageHeaderItems = items;
			}
		}

		/// <summary>
        /// Show tiles.
        /// </summary>
        /// <param name="resultItems"></param>
		private void ShowTiles(List<List<ListItemModel>> resultItems)
		{
			var items = new List<List<ListItemModel>>();

			// Add items
			if (resultItems.NotNullAndAny())
			{
				items.AddRange(resultItems);
			}
			else
			{
				// A null or empty result becomes one no-data section with its message on a gray
				// background.
				items.AddRange(
					ListItemModelFactory.NoDataDescription.SectionedList(
                        "Der er i øjeblikket ingen klubaktiviteter, du kan tilmelde dig. \n\n Du kan læse mere om klubaktiviteter via menupunktet i toppen.",
						StyleManager.AppColor.BackgroundGray.ColorInfo
					)
				);
			}

			// The outer list is a new instance, so the assignment always hands a fresh reference
			// to SectionedListItems.
			SectionedListItems = items;
		}

		/// <summary>
		/// On associated list item selected
		/// </summary>
		/// <param name="listItem"></param>
		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);

			// The type check keeps items that hold no activity, such as the no-data entry, from
			// changing the selection.
			if (listItem.Data is ClubActivityDTO)
			{
				this.SelectedClubActivity = (ClubActivityDTO)listItem.Data;
			}
		}
		/// <summary>
		/// Setup context menu
		/// </summary>
		public override void InitContextMenu()
		{
			base.InitContextMenu();

			var items = new List<ContextMenuViewModel.ItemViewModel>();

			items.Add(new ContextMenuViewModel.ItemViewModel()
			{
				Title = "Hjælp",
				Icon = IconType.Help_Outline,
				SelectAction = () =>
				{
					// Asks for the help content under the "AppClubActivityGuide" key.
					this.RequestHelpContent("AppClubActivityGuide");
				}
			});

			// Assigns a new list holding only the help item.
			this.ContextMenuItems = items;
		}
	}
}
