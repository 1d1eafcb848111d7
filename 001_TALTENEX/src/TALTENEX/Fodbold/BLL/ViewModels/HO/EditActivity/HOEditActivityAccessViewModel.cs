/*
 * Drives an access-settings screen for one activity that belongs to a parent edit view model,
 * which is looked up by provider id. UpdateListItems turns the current state into FlatListItems.
 * That list always holds a limited-access toggle and, when limited access is on, also a
 * visible-to-all toggle, a persons/groups segmented control and rows for the chosen segment. Each
 * toggle writes its new value onto ActivityVM.Activity first and then runs a command that sends
 * the value to ServiceAPI.HOTeamActivity. The command flips the value back on any failure and, on
 * success, copies it to SavedActivity and posts "HOActivityInfoIsDirty" on the message bus.
 * Tapping a person or group row inserts or deletes its access based on its current IsSelected
 * flag. On success the flag is updated locally and the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Messaging;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity
{
	public class HOEditActivityAccessViewModel : HOViewModelBase
	{
		/// <summary>
		/// Shared state for every method here: the activity id, its access flags, the team and the
		/// saved copy are all read through this parent view model.
		/// </summary>
		public HOEditActivityViewModel ActivityVM { get; private set; }
		/// <summary>
		/// Built once by GetSegmentedControlConfiguration and handed back on every rebuild, so the
		/// segment handlers are created only once.
		/// </summary>
		public SegmentedControlConfiguration SegmentedControlConfiguration { get; private set; }

		/// <summary>
		/// Chooses which rows UpdateListItems shows under the segmented control; it starts false,
		/// so persons come first, and only the segment click handlers change it.
		/// </summary>
		private bool _isGroupsSelected;

		/// <summary>
		/// Cached person rows. It is filled by GetTeamActivityPersonAccessListImpl, and the insert
		/// and delete handlers change IsSelected on its entries in place.
		/// </summary>
		private List<TeamMemberModel> _accessMembers;
		public List<TeamMemberModel> AccessMembers
		{
			get => _accessMembers;
			set => this.RaiseAndSetIfChanged(ref _accessMembers, value);
		}

		/// <summary>
		/// Cached group rows, filled and changed the same way as AccessMembers but by the group
		/// fetch and the group insert and delete handlers.
		/// </summary>
		private List<TeamMemberGroupModel> _accessGroups;
		public List<TeamMemberGroupModel> AccessGroups
		{
			get => _accessGroups;
			set => this.RaiseAndSetIfChanged(ref _accessGroups, value);
		}

		private bool? _showAccessList;
		public bool? ShowAccessList
		{
			get => _showAccessList;
			set => this.RaiseAndSetIfChanged(ref _showAccessList, value);
		}

		/// <summary>
		/// The person commands take a long person id and the group commands take an int group id;
		/// each command wraps one of the Impl methods below.
		/// </summary>
		public ReactiveCommand<Unit, DBReturnStatus> UpdateTeamActivityLimitedAccess =>
			ReactiveCommand.CreateFromTask(UpdateTeamActivityLimitedAccessImpl);

		public ReactiveCommand<Unit, DBReturnStatus> UpdateTeamActivityVisibleToAll =>
			ReactiveCommand.CreateFromTask(UpdateTeamActivityVisibleToAllImpl);

		public ReactiveCommand<Unit, List<TeamMemberModel>> GetTeamActivityPersonAccessList =>
			ReactiveCommand.CreateFromTask(GetTeamActivityPersonAccessListImpl);

		public ReactiveCommand<long, DBReturnStatus> InsertTeamActivityPersonAccess =>
			ReactiveCommand.CreateFromTask((long x) => InsertTeamActivityPersonAccessImpl(x));

		public ReactiveCommand<long, DBReturnStatus> DeleteTeamActivityPersonAccess =>
			ReactiveCommand.CreateFromTask((long x) => DeleteTeamActivityPersonAccessImpl(x));

		public ReactiveCommand<Unit, List<TeamMemberGroupModel>> GetTeamActivityTeamMemberGroupAccessList =>
			ReactiveCommand.CreateFromTask(GetTeamActivityTeamMemberGroupAccessListImpl);

		public ReactiveCommand<int, DBReturnStatus> InsertTeamActivityTeamMemberGroupAccess =>
			ReactiveCommand.CreateFromTask((int x) => InsertTeamActivityTeamMemberGroupAccessImpl(x));

		public ReactiveCommand<int, DBReturnStatus> DeleteTeamActivityTeamMemberGroupAccess =>
			ReactiveCommand.CreateFromTask((int x) => DeleteTeamActivityTeamMemberGroupAccessImpl(x));

		public HOEditActivityAccessViewModel(string underlyingViewModelProviderId)
		{
			// The as-cast gives null if the provider returns anything other than an
			// HOEditActivityViewModel.
			ActivityVM = ViewModelProvider.Instance.Get(underlyingViewModelProviderId) as HOEditActivityViewModel;
			AnalyticsTrackingSegment = TrackingAppSegment.KK;
		}

		/// <summary>
		/// Sends the HasLimitedAccess value that the caller has already written onto Activity. A
		/// null response, an unsuccessful status or an exception each flip the flag back, and this
		/// restores the old value only because SetHOActivityLimitedAccess changes it exactly once
		/// just before. Example: the switch goes from false to true and the server fails, so the
		/// flag returns to false.
		/// </summary>
		private async Task<DBReturnStatus> UpdateTeamActivityLimitedAccessImpl()
		{
			try
			{
				var returnStatus = await ServiceAPI.HOTeamActivity.UpdateTeamActivityLimitedAccess(ActivityVM.Activity.Id, ActivityVM.Activity.HasLimitedAccess);
				if(returnStatus == null)
				{
					ActivityVM.Activity.HasLimitedAccess = !ActivityVM.Activity.HasLimitedAccess;
					ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
					return DBReturnStatus.FromNullResponse();
				}
				else if(returnStatus.IsSuccess == false)
				{
					ActivityVM.Activity.HasLimitedAccess = !ActivityVM.Activity.HasLimitedAccess;
					ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
					return returnStatus;
				}
				else
				{
					// Turning limited access off also clears VisibleToAll; this happens only on
					// Activity, not on SavedActivity and not through the service call.
					if(ActivityVM.Activity.HasLimitedAccess == false)
						ActivityVM.Activity.VisibleToAll = false;
					
					// SavedActivity is updated only after the server has confirmed the change, so
					// it follows what was stored rather than what was tapped.
					ActivityVM.SavedActivity.HasLimitedAccess = ActivityVM.Activity.HasLimitedAccess;
					RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
					return returnStatus;
				}
			}
			catch(Exception e)
			{
				ActivityVM.Activity.HasLimitedAccess = !ActivityVM.Activity.HasLimitedAccess;
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromException(e);
			}
		}

		/// <summary>
		/// Same send, revert and sync pattern as the limited-access update, applied to
		/// VisibleToAll; the caller must set the new value on Activity before running it.
		/// </summary>
		private async Task<DBReturnStatus> UpdateTeamActivityVisibleToAllImpl()
		{
			try
			{
				var returnStatus = await ServiceAPI.HOTeamActivity.UpdateTeamActivityVisibleToAll(ActivityVM.Activity.Id, ActivityVM.Activity.VisibleToAll);
				if(returnStatus == null)
				{
					ActivityVM.Activity.VisibleToAll = !ActivityVM.Activity.VisibleToAll;
					ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
					return DBReturnStatus.FromNullResponse();
				}
				else if(returnStatus.IsSuccess == false)
				{
					ActivityVM.Activity.VisibleToAll = !ActivityVM.Activity.VisibleToAll;
					ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
					return returnStatus;
				}
				else
				{
					ActivityVM.SavedActivity.VisibleToAll = ActivityVM.Activity.VisibleToAll;
					RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
					return returnStatus;
				}
			}
			catch(Exception e)
			{
				ActivityVM.Activity.VisibleToAll = !ActivityVM.Activity.VisibleToAll;
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromException(e);
			}
		}

		/// <summary>
		/// The list is stored only when it is non-null, so a failed fetch keeps the previous
		/// AccessMembers, while the possibly null result is still returned to the command. IsBusy
		/// is cleared before the 200 ms delay, so the spinner hides before the command completes.
		/// </summary>
		private async Task<List<TeamMemberModel>> GetTeamActivityPersonAccessListImpl()
		{
			IsBusy = true;

			var persons = await ServiceAPI.HOTeamActivity.GetTeamActivityPersonAccessList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID, ActivityVM.Activity.Id);
			if(persons != null)
				AccessMembers = persons;

			IsBusy = false;
			await Task.Delay(200);
			return persons;
		}

		/// <summary>
		/// Grants one person access. A null response gives an alert and a null-response status, and
		/// an unsuccessful status shows the server's message and is returned as is. Only on success
		/// is the matching cached member marked selected; an id not found in AccessMembers changes
		/// nothing, and this path expects AccessMembers to have been loaded.
		/// </summary>
		private async Task<DBReturnStatus> InsertTeamActivityPersonAccessImpl(long teamMemberPersonId)
		{
			var returnStatus = await ServiceAPI.HOTeamActivity.InsertTeamActivityPersonAccess(ActivityVM.Activity.Id, teamMemberPersonId);

			if(returnStatus == null)
			{
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromNullResponse();
			}
			else if(returnStatus.IsSuccess == false)
			{
				ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
			}
			else
			{
				var teamMemberModel = AccessMembers.FirstOrDefault(x => x.Person.Id == teamMemberPersonId);
				if(teamMemberModel != null)
				{
					teamMemberModel.IsSelected = true;
				}
			}

			return returnStatus;
		}

		/// <summary>
		/// Mirror of the insert handler: on success it clears IsSelected on the matching cached
		/// member, so the next rebuild shows an unchecked box.
		/// </summary>
		private async Task<DBReturnStatus> DeleteTeamActivityPersonAccessImpl(long teamMemberPersonId)
		{
			var returnStatus = await ServiceAPI.HOTeamActivity.DeleteTeamActivityPersonAccess(ActivityVM.Activity.Id, teamMemberPersonId);

			if(returnStatus == null)
			{
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromNullResponse();
			}
			else if(returnStatus.IsSuccess == false)
			{
				ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
			}
			else
			{
				var teamMemberModel = AccessMembers.FirstOrDefault(x => x.Person.Id == teamMemberPersonId);
				if(teamMemberModel != null)
				{
					teamMemberModel.IsSelected = false;
				}
			}

			return returnStatus;
		}

		/// <summary>
		/// Same store-only-when-non-null rule as the person fetch, but with no delay after IsBusy
		/// is cleared.
		/// </summary>
		private async Task<List<TeamMemberGroupModel>> GetTeamActivityTeamMemberGroupAccessListImpl()
		{
			IsBusy = true;
			var teamMemberGroups = await ServiceAPI.HOTeamActivity.GetTeamActivityTeamMemberGroupAccessList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID, ActivityVM.Activity.Id);
			if(teamMemberGroups != null)
				AccessGroups = teamMemberGroups;

			IsBusy = false;
			return teamMemberGroups;
		}

		/// <summary>
		/// Grants one group access. It handles null and failed responses like the person insert
		/// and, on success, marks the matching AccessGroups entry selected by group Id.
		/// </summary>
		private async Task<DBReturnStatus> InsertTeamActivityTeamMemberGroupAccessImpl(int teamMemberGroupId)
		{
			var returnStatus = await ServiceAPI.HOTeamActivity.InsertTeamActivityTeamMemberGroupAccess(ActivityVM.Activity.Id, teamMemberGroupId);

			if(returnStatus == null)
			{
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromNullResponse();
			}
			else if(returnStatus.IsSuccess == false)
			{
				ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
			}
			else
			{
				var teamMemberGroupModel = AccessGroups.FirstOrDefault(x => x.Id == teamMemberGroupId);
				if(teamMemberGroupModel != null)
				{
					teamMemberGroupModel.IsSelected = true;
				}
			}

			return returnStatus;
		}

		/// <summary>
		/// Removes one group's access and, on success, clears IsSelected on the matching
		/// AccessGroups entry.
		/// </summary>
		private async Task<DBReturnStatus> DeleteTeamActivityTeamMemberGroupAccessImpl(int teamMemberGroupId)
		{
			var returnStatus = await ServiceAPI.HOTeamActivity.DeleteTeamActivityTeamMemberGroupAccess(ActivityVM.Activity.Id, teamMemberGroupId);

			if(returnStatus == null)
			{
				ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
				return DBReturnStatus.FromNullResponse();
			}
			else if(returnStatus.IsSuccess == false)
			{
				ShowAlertDialog(returnStatus.MessageText, TXT.Error, TXT.Close);
			}
			else
			{
				var teamMemberGroupModel = AccessGroups.FirstOrDefault(x => x.Id == teamMemberGroupId);
				if(teamMemberGroupModel != null)
				{
					teamMemberGroupModel.IsSelected = false;
				}
			}

			return returnStatus;
		}

		/// <summary>
		/// Only ListItem and InfoBoxTileView cells are handled. For a row, the current IsSelected
		/// decides the call: selected (true) deletes access, and false or null inserts it.
		/// </summary>
		public override async void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);

			if(listItem.CellIdentifier == TileIdentifier.ListItem.ToString())
			{
				var personModel = listItem.Payload as TeamMemberModel;
				if(personModel != null)
				{
					if(personModel.IsSelected.GetValueOrDefault())
						await DeleteTeamActivityPersonAccess.Execute(personModel.Person.Id);
					else
						await InsertTeamActivityPersonAccess.Execute(personModel.Person.Id);
				}
				
				// The payload is tested against both row types; person rows and group rows carry
				// different payload types, so at most one of the two blocks runs.
				var teamMemberGroupModel = listItem.Payload as TeamMemberGroupModel;
				if(teamMemberGroupModel != null)
				{
					if(teamMemberGroupModel.IsSelected.GetValueOrDefault())
						await DeleteTeamActivityTeamMemberGroupAccess.Execute(teamMemberGroupModel.Id);
					else
						await InsertTeamActivityTeamMemberGroupAccess.Execute(teamMemberGroupModel.Id);
				}
				
				// Runs after the awaited command, so the checkbox image is rebuilt from the
				// IsSelected value the handler has just set; on failure that value is unchanged
				// and the box stays as it was.
				UpdateListItems();
			}
			else if(listItem.CellIdentifier == TileIdentifier.InfoBoxTileView.ToString())
			{
				// Info boxes run their ClickAction if one is set; only the empty-groups box built
				// below sets one.
				if (listItem.ClickAction != null)
				{
					listItem.ClickAction();
				}
			}
		}

		/// <summary>
		/// Items are built in a fixed order. With limited access off the list has one item, the
		/// limited-access toggle; with it on the list has the two toggles, the segmented control
		/// and then the rows of the chosen segment.
		/// </summary>
		public async void UpdateListItems()
		{
			var items = new List<ListItemModel>();

			items.Add(new ListItemModel()
			{
				CellIdentifier = TileIdentifier.CheckboxListItem.ToString(),
				TileConfiguration = GetCheckboxConfiguration()
			});
			
			if (ActivityVM.Activity.HasLimitedAccess)
			{
				items.Add(new ListItemModel()
				{
					CellIdentifier = TileIdentifier.CheckboxListItem.ToString(),
					TileConfiguration = GetVisibleToAllConfiguration()
				});

				items.Add(new ListItemModel()
				{
					CellIdentifier = TileIdentifier.SegmentedControl.ToString(),
					Extras = GetSegmentedControlConfiguration()
				});
				
				var listItems = new List<ListItemModel>();

				if (_isGroupsSelected)
				{
					// A fetch runs only when the cached list is null or empty, so a segment whose
					// server result is empty is fetched again on every rebuild.
					if (AccessGroups.NullOrEmpty())
						await GetTeamActivityTeamMemberGroupAccessList.Execute();
					
					listItems = GetAccessGroupsListItems();
				}
				else
				{
					if (AccessMembers.NullOrEmpty())
						await GetTeamActivityPersonAccessList.Execute();
					
					listItems = GetAccessMembersListItems();
				}
				
				items.AddRange(listItems);
			}

			// FlatListItems is replaced only after any awaited fetch, so the screen changes once
			// per rebuild.
			FlatListItems = items;
		}

		/// <summary>
		/// The checkbox id passed to CheckedChanged is ignored; only the new checked state is used.
		/// </summary>
		public ListItemCheckboxTileConfiguration GetCheckboxConfiguration()
		{
			return new ListItemCheckboxTileConfiguration(TileIdentifier.CheckboxListItem)
			{
				InitiallyChecked = ActivityVM.Activity.HasLimitedAccess,
				Text = "Begræns til-/framelding",
				IsToggleSwitch = true,
				CheckedChanged = ((isChecked, id) => SetHOActivityLimitedAccess(isChecked)),
				ShowVisualClickEffect = false
			};
		}

		/// <summary>
		/// The flag is set before the command runs because the Impl reads it and, on failure,
		/// inverts it. The rebuild afterwards adds or removes the visible-to-all toggle, the
		/// segment control and the rows, and it shows a reverted switch if the call failed.
		/// </summary>
		private async void SetHOActivityLimitedAccess(bool isChecked)
		{
			ActivityVM.Activity.HasLimitedAccess = isChecked;
			await UpdateTeamActivityLimitedAccess.Execute();
			UpdateListItems();
		}

		/// <summary>
		/// Shown only while limited access is on; its initial state comes from
		/// Activity.VisibleToAll.
		/// </summary>
		public ListItemCheckboxTileConfiguration GetVisibleToAllConfiguration()
		{
			return new ListItemCheckboxTileConfiguration(TileIdentifier.CheckboxListItem)
			{
				InitiallyChecked = ActivityVM.Activity.VisibleToAll,
				Text = "Fuld synlighed for alle",
				IsToggleSwitch = true,
				CheckedChanged = ((isChecked, id) => SetVisibleToAll(isChecked)),
				ShowVisualClickEffect = false
			};
		}

		/// <summary>
		/// Unlike the limited-access switch, this does not rebuild the list afterwards, so a
		/// reverted value shows only at the next rebuild.
		/// </summary>
		private async void SetVisibleToAll(bool visibleToAll)
		{
			ActivityVM.Activity.VisibleToAll = visibleToAll;
			await UpdateTeamActivityVisibleToAll.Execute();
		}

		public SegmentedControlConfiguration GetSegmentedControlConfiguration()
		{
			if (SegmentedControlConfiguration == null)
			{
				var items = new SSMenuControlItemModel[]
				{
					new SSMenuControlItemModel()
						.SetTitle(TXT.Get("persons"))
						.SetTitleFont(AppResources.GetSegmentedControlFont())
						.SetTitleColor(ColorInfo.Black)
						.SetItemClicked(item =>
						{
							// Switches to person rows; UpdateListItems fetches members if none are
							// cached yet.
							_isGroupsSelected = false;
							UpdateListItems();
						}),
					new SSMenuControlItemModel()
						.SetTitle(TXT.Get("groups"))
						.SetTitleFont(AppResources.GetSegmentedControlFont())
						.SetTitleColor(ColorInfo.Black)
						.SetItemClicked(item =>
						{
							// Switches to group rows and fetches groups on first use in the same
							// way.
							_isGroupsSelected = true;
							UpdateListItems();
						})
				};
				
				SegmentedControlConfiguration = new SegmentedControlConfiguration(SegmentedControlStyle.Red, items);
			}
			
			return SegmentedControlConfiguration;
		}

		/// <summary>
		/// Builds one row per cached member, each with a round remote profile image that falls back
		/// to a dummy image, and with the TeamMemberModel as its payload for the tap handler. When
		/// no members exist, it shows a single info box with a localized text instead.
		/// </summary>
		private List<ListItemModel> GetAccessMembersListItems()
		{
			var listItems = new List<ListItemModel>();
			if (AccessMembers.NotNullAndAny())
			{
				AccessMembers.ForEach(x =>
				{
					// Every row gets the same IndexPath, built from 0 and 2.
					var sectionIndex = 0;
					var listItem = new ListItemModel()
					{
						CellIdentifier = TileIdentifier.ListItem.ToString(),
						Title = x.Person.FullName(),
						IndexPath = IndexPath.FromRowSection(sectionIndex, 2),
						ShowChevron = false,
						Payload = x,
						TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
						{
							ShowVisualClickEffect = false,
							TitleFontSize = StyleManager.AppFont.Body.Size,
							LeftSideImageShape = Shape2D.Circle,
							LeftSideImageLeftMargin = 15,
							LabelLeftSideMargin = 0,
							LeftSideImage = new ImageReference(
								x.Person.ImageUrl,
								ImageReference.ReferenceType.RemoteUrl,
								StyleManager.ImageResource.ProfileDummy),
							LeftSideImageInspectionEnabled = true,
							LeftSideImageInspectionTitle = x.Person.FullName(),
							LeftSideSquareColor = new ColorInfo(255, 255, 255),
							RightAccessoryWidth = 36,
							RightAccessoryRightMargin = 0
						}
					};

					// IsSelected is nullable, and null is treated as unchecked, the same way the
					// tap handler treats it.
					var checkboxSource = (x.IsSelected.GetValueOrDefault()
						? StyleManager.ImageResource.CheckboxChecked
						: StyleManager.ImageResource.CheckboxUnchecked);

					// The accessory carries the list item itself as its payload.
					listItem.RightAccessories = new ListItemAccessoryConfiguration[]
					{
						ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(checkboxSource,
								ImageReference.ReferenceType.EmbeddedResource))
							.SetPayload(listItem),
					};

					listItems.Add(listItem);
				});
			}
			else
			{
				listItems.Add(new ListItemModel()
				{
					CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
					Payload = TXT.Get("ho_edit_activity_no_persons_available"),
					TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
				});
			}

			return listItems;
		}

		/// <summary>
		/// Builds group rows with no left image (size 0). The left square uses the group's hex
		/// colour, or white when that value is null, empty or whitespace.
		/// </summary>
		private List<ListItemModel> GetAccessGroupsListItems()
		{
			var listItems = new List<ListItemModel>();
			if (AccessGroups.NotNullAndAny())
			{
				AccessGroups.ForEach(x =>
				{
					var index = 0;
						var listItem = new ListItemModel()
						{
							CellIdentifier = TileIdentifier.ListItem.ToString(),
							Title = x.Name,
							IndexPath = IndexPath.FromRowSection(index, 2),
							ShowChevron = false,
							Payload = x,
							TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
							{
								ShowVisualClickEffect = false,
								TitleFontSize = StyleManager.AppFont.Body.Size,
								LeftSideImageSize = 0,
								LeftSideSquareColor = !x.Color.HexValue.IsNullEmptyOrWhiteSpace()
									? new ColorInfo(x.Color.HexValue)
									: new ColorInfo(255, 255, 255),
									RightAccessoryWidth = 36,
								RightAccessoryRightMargin = 0
							}
						};

						var checkboxSource = (x.IsSelected.GetValueOrDefault()
							? StyleManager.ImageResource.CheckboxChecked
							: StyleManager.ImageResource.CheckboxUnchecked);

						listItem.RightAccessories = new ListItemAccessoryConfiguration[]
						{
							ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(checkboxSource,
								ImageReference.ReferenceType.EmbeddedResource))
							.SetPayload(listItem),
						};
						
						listItems.Add(listItem);
				});
			}
			else
			{
				// The empty-groups info box gets a click effect, a chevron and a ClickAction that
				// opens a help page in the browser; OnAssociatedListItemSelected runs that action
				// through its InfoBoxTileView branch.
				listItems.Add(new ListItemModel()
				{
					CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
					Payload = TXT.Get("ho_edit_activity_no_groups_available"),
					TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
					{
						ShowVisualClickEffect = true,
						UnderlyingViewModelProviderId = RuntimeID
					},
					ShowChevron = true,
					ClickAction = () =>
					{
						RequestBrowser("https://clubsupport.example/guide/coaches/players/player-groups/");
					}
				});
			}

			return listItems;
		}
	}
}
