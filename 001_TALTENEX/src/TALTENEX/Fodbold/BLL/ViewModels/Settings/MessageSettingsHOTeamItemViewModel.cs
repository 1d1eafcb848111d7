/*
 * Loads one team's message settings from the message API, turns them into sectioned checkbox
 * tiles, and sends each checkbox change back to the API. Each command wraps a private async
 * method. The fetch stores its result in MessageSettingHOTeamMessage and calls UpdateTiles, which
 * rebuilds SectionedListItems from that property. Checkbox handlers run the update commands,
 * change the stored model only on success, show an alert otherwise, and rebuild the tiles either
 * way. TeamId and ClubId are fixed in the constructor and passed to all three API calls, and
 * IsBusy is set around each call.
 */
using ReactiveUI;
using System.Reactive;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.DataSet;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;

namespace TALTENEX.Fodbold.BLL.ViewModels.Settings;

public class MessageSettingsHOTeamItemViewModel : ViewModelBase
{
	#region Properties, Indexers - Instance

	/// <summary>
	/// Backing field for the loaded settings; UpdateTiles reads it and the checkbox handlers change
	/// it after a successful update.
	/// </summary>
	private MessageSettingHOTeamMessage _messageSettingHOTeamMessage;

	public int TeamId { get; private set; }

	public Guid ClubId { get; private set; }

	public MessageSettingHOTeamMessage MessageSettingHOTeamMessage
	{
		get => _messageSettingHOTeamMessage;
		set => this.RaiseAndSetIfChanged(ref _messageSettingHOTeamMessage, value);
	}

	#endregion Properties, Indexers - Instance

	#region Constructors and finalizer

	/// <summary>
	/// Tags analytics with the club and team ids so tracking events can be tied to the team whose
	/// settings are shown.
	/// </summary>
	public MessageSettingsHOTeamItemViewModel(string title, int teamId, Guid clubId)
	{
		ViewTitle = title;
		TeamId = teamId;
		ClubId = clubId;
		AnalyticsTrackingSegment = TrackingAppSegment.IS;
		AddAnalyticsTrackingParameter("ClubId", clubId.ToString());
		AddAnalyticsTrackingParameter("TeamId", teamId);
	}

	#endregion Constructors, Finalizers

	#region Commands

	/// <summary>
	///  Get message settings HOTeam list
	/// </summary>
	/// <value>
	/// The get message setting HO team messages.
	/// </value>
	public ReactiveCommand<Unit, MessageSettingHOTeamMessage> GetMessageSettingHOTeamMessage
	{
		get
		{
			// Each read of this property builds a new command, so every Execute call runs on a
			// fresh command instance.
			return ReactiveCommand.CreateFromTask(async x => await GetMessageSettingHOTeamMessageImpl());
		}
	}

	/// <summary>
	///  Update team only active setting
	/// </summary>
	/// <value>
	/// The update HO team only message on sign up setting.
	/// </value>
	public ReactiveCommand<bool, DBReturnStatus> UpdateHOTeamOnlyMessageOnSignUp
	{
		get
		{
			// The bool input is the new checked state of the "only message on sign up" checkbox.
			return ReactiveCommand.CreateFromTask(async (bool x) => await UpdateHOTeamOnlyMessageOnSignUpImpl(x));
		}
	}

	/// <summary>
	/// Updates the message setting HOTeam type.
	/// </summary>
	/// <value>
	/// The update message setting HOTeam type.
	/// </value>
	public ReactiveCommand<(int messageTypeId, bool isChecked), DBReturnStatus> UpdateMessageSettingHOTeamType
	{
		get
		{
			// The tuple carries the message type id from the checkbox and its new checked state.
			return ReactiveCommand.CreateFromTask(async ((int messageTypeId, bool isChecked) x) => await UpdateMessageSettingHOTeamTypeImpl(x.messageTypeId, x.isChecked));
		}
	}

	/// <summary>
	/// Get message setting HOTeam implementation.
	/// </summary>
	/// <returns></returns>
	private async Task<MessageSettingHOTeamMessage> GetMessageSettingHOTeamMessageImpl()
	{
		try
		{
			IsBusy = true;

			// On a null response the previously stored model is kept, but the tiles are still
			// rebuilt and null is returned to the caller.
			var response = await MessageAPI.GetMessageSettingHOTeamList(TeamId, ClubId);

			IsBusy = false;

			if (response != null)
			{
				MessageSettingHOTeamMessage = response;
			}
			UpdateTiles();

			return response;
		}
		catch
		{
			// On an exception the tiles are rebuilt from whatever model was already stored, so the
			// screen still shows either the old settings or the no-data text.
			IsBusy = false;
			UpdateTiles();
		}
		return null;
	}

	/// <summary>
	/// Update HOTeam only on sign up implementation.
	/// </summary>
	/// <returns></returns>
	private async Task<DBReturnStatus> UpdateHOTeamOnlyMessageOnSignUpImpl(bool isChecked)
	{
		try
		{
			IsBusy = true;

			var response = await MessageAPI.UpdateHOTeamOnlyMessageOnSignUp(TeamId, ClubId, isChecked);

			IsBusy = false;

			// A null response is turned into a status object so the checkbox handler can read
			// IsSuccess and MessageText without checking for null.
			if (response != null)
			{
				return response;
			}

			return DBReturnStatus.FromNullResponse();
		}
		catch
		{
			IsBusy = false;
		}
		// Here an exception also makes the command return a status object, as a null response does.
		return DBReturnStatus.FromNullResponse();
	}

	/// <summary>
	///  Update message setting HOTeam type implementation.
	/// </summary>
	/// <returns></returns>
	private async Task<DBReturnStatus> UpdateMessageSettingHOTeamTypeImpl(int messageTypeId, bool isChecked)
	{
		try
		{
			IsBusy = true;

			// The API takes the message type id first, then the team and club ids kept by this
			// view model.
			var response = await MessageAPI.UpdateMessageSettingHOTeamType(messageTypeId, TeamId, ClubId, isChecked);

			IsBusy = false;

			if (response != null)
			{
				return response;
			}

			// As in the sign-up update, a null response becomes a status object rather than null.
			return DBReturnStatus.FromNullResponse();
		}
		catch
		{
			IsBusy = false;
		}

		return DBReturnStatus.FromNullResponse();
	}



	protected override void InitPageHeaderItems()
	{
		// The header is built only once; later calls leave the existing PageHeaderItems unchanged.
		if (PageHeaderItems == null)
		{
			var list = new List<TileModel>();

			list.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = new PageHeaderConfiguration
				{
					Title = ViewTitle,
					Summary = "Vælg hvilke beskeder der må sendes til beskedcenteret",
					SummaryTextAlignment = TextAlignment.Center,
					LineSpacing = 2
				}
			});

			list.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
			});

			PageHeaderItems = list;
		}
	}

	/// <summary>
	/// The first section always holds the single "only message on sign up" checkbox; one collapsed
	/// section per category follows it. When no model is stored, a no-data list is shown instead.
	/// </summary>
	public void UpdateTiles()
	{
		var sections = new List<List<ListItemModel>>();

		if (MessageSettingHOTeamMessage != null)
		{
			var checkboxListModel = new CheckboxListModel
			{
				Title = MessageSettingHOTeamMessage.OnlyMessageOnSignUpHeaderText,
				Details = null,
				CheckboxItems = new List<CheckboxItemModel>
				{
					new CheckboxItemModel
					{
						Text = MessageSettingHOTeamMessage.OnlyMessageOnSignUpInfoText,
						InitiallyChecked = MessageSettingHOTeamMessage.OnlyMessageOnSignUp,
						CheckedChanged = async (isChecked, id) =>
						{
							// The id passed to this handler is not used, because this checkbox
							// stands for one setting on the model itself.
							var response = await UpdateHOTeamOnlyMessageOnSignUp.Execute(isChecked);

							if (response.IsSuccess)
							{
								MessageSettingHOTeamMessage.OnlyMessageOnSignUp = isChecked;
							}
							else
								ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);

							// The tiles are rebuilt after every change, so a failed update redraws
							// the checkbox from the unchanged stored value.
							UpdateTiles();
						}
					}
				}
			};
			var listItems = new List<ListItemModel>
			{
				new ListItemModel
				{
					CellIdentifier = TileIdentifier.MultipleCheckboxesListItem.ToString(),
					Payload = checkboxListModel,
					TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MultipleCheckboxesListItem)
					{
						ShowVisualClickEffect = false,
						UnderlyingViewModelProviderId = RuntimeID
					},
					Section = new SectionInfo
					{
						Title = "Beskedindstillinger",
						IsFirstItem = true,
						IsLastItem = true,
						Collapsible = false
					},
					SectionHeaderConfiguration = new ListSectionHeaderConfiguration
					{
						IgnoreTitle = false,
						Height = StyleManager.Dimension.SectionHeaderHeight
					}
				}
			};
			sections.Add(listItems);

			if (MessageSettingHOTeamMessage.TypeList.NotNullAndAny())
			{
				var categories = new List<Category>();

				// Categories are gathered by name, so duplicates are skipped. Priority, info text
				// and sub text come from the first type seen with that name.
				MessageSettingHOTeamMessage.TypeList.ForEach(x =>
				{
					if (!categories.Select(c => c.Name).Contains(x.CategoryName))
					{
						categories.Add(new Category
						{
							Name = x.CategoryName,
							Priority = x.CategoryPriority,
							InfoText = x.CategoryInfoText,
							SubText = x.CategorySubText
						});
					}
				});

				// Example: types in categories A (priority 2), B (priority 1) and A again give the
				// order B, A. OrderBy is stable, so categories with equal priority keep the order
				// in which they were first seen.
				categories = categories.OrderBy(x => x.Priority).ToList();

				categories.ForEach(category =>
				{
					// Each category section holds only the types whose CategoryName matches that
					// category.
					var types = MessageSettingHOTeamMessage.TypeList.Where(item => item.CategoryName == category.Name).ToList();

					var checkboxListModel = new CheckboxListModel
					{
						Title = category.SubText,
						Details = null,
						CheckboxItems = GetCheckboxItems(types)
					};

					var listItems = new List<ListItemModel>();
					// When the category has info text, an info box comes first in the section. The
					// checkbox tile is then not marked as the first item, so the section's first
					// and last flags stay correct.
					var showInfoString = category.InfoText.HasVisibleCharacters();
					if (showInfoString)
					{
						listItems.Add(new ListItemModel
						{
							CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
							Payload = category.InfoText,
							TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
							Section = new SectionInfo
							{
								Title = category.Name,
								IsFirstItem = true,
								IsLastItem = false,
								CollapsibleState = ListSectionCollapsibleState.Collapsed,
							},
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration
							{
								Height = StyleManager.Dimension.SectionHeaderHeight,
								TopPadding = 15
							}
						});
					}

					listItems.Add(new ListItemModel
					{
						CellIdentifier = TileIdentifier.MultipleCheckboxesListItem.ToString(),
						Payload = checkboxListModel,
						TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MultipleCheckboxesListItem)
						{
							ShowVisualClickEffect = false,
							UnderlyingViewModelProviderId = RuntimeID
						},
						Section = new SectionInfo
						{
							Title = category.Name,
							IsFirstItem = !showInfoString,
							IsLastItem = true,
							CollapsibleState = ListSectionCollapsibleState.Collapsed,
						},
						SectionHeaderConfiguration = new ListSectionHeaderConfiguration
						{
							Height = StyleManager.Dimension.SectionHeaderHeight,
							TopPadding = 15
						}
					});

					sections.Add(listItems);

				});
			}

			SectionedListItems = sections;
		}
		else
		{
			// Without loaded settings the list shows a single no-data message instead of empty
			// sections.
			SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen indstillinger blev fundet");
		}
	}

	/// <summary>
	/// Gets the checkbox items.
	/// </summary>
	/// <param name="items">The message setting types.</param>
	/// <returns>List of CheckboxItemModel.</returns>
	private List<CheckboxItemModel> GetCheckboxItems(List<MessageSettingHOTeamMessageType> items)
	{
		var list = new List<CheckboxItemModel>();

		// Each checkbox gets the type's Id, and its handler receives that id back to send with the
		// new checked state.
		items.ForEach(x => list.Add(new CheckboxItemModel
		{
			Id = x.Id,
			Text = x.Name,
			InitiallyChecked = x.IsChecked,
			CheckedChanged = async (isChecked, id) =>
			{
				var response = await UpdateMessageSettingHOTeamType.Execute((id, isChecked));

				if (response.IsSuccess)
				{
					// The stored type is found by the handler's id and updated, so the rebuilt
					// tiles show the confirmed state.
					MessageSettingHOTeamMessage.TypeList.FirstOrDefault(x => x.Id == id).IsChecked = isChecked;
				}
				else
					ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);

				UpdateTiles();
			}
		}));

		return list;
	}


	#endregion Commands
}

/// <summary>
/// Holds a category's display data; UpdateTiles uses it to group and order the message types.
/// </summary>
internal class Category
{
	public string Name { get; set; }
	public int Priority { get; set; }
	public string InfoText { get; set; }
	public string SubText { get; set; }
}
