/*
 * Lists a club's member resignation requests, filtered by sport and request status. When the view
 * starts, it builds the header tiles and starts loading the sport and status option lists.
 * LoadList fetches the requests for the current filters and turns them into list rows, or into a
 * no-data or failure message. The filter dropdowns open picker sheets that only store the choice
 * and update the button label; the apply button reloads the list. Tapping an unprocessed request
 * opens its detail page, while a processed one shows an alert instead.
 */
using AlreTor.BLL.Auth;
using AlreTor.BLL.Media;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using static AlreTor.BLL.Shape2D;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Auth;
using System;
using AlreTor.BLL.Timing;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class KlubOfficeResignMemberRequestListViewModel : KlubOfficeListViewModelBase
	{
		const string NoRequestsMessage = "Ingen anmodninger om udmeldelser at vise";

		/// <summary>
		/// Null until the first successful fetch; BuildList treats null and empty the same way.
		/// </summary>
		List<ResignMemberRequestModel> _resignMemberRequestList;

		public List<ResignMemberRequestModel> ResignMemberRequestList
		{
			get => _resignMemberRequestList;
			set => this.RaiseAndSetIfChanged(ref _resignMemberRequestList, value);
		}

		readonly ClubAccessModel _clubAccess;
		/// <summary>
		/// Null means the options are not loaded yet, so GetSportsTypes and GetRequestStatuses
		/// fetch each list only once and otherwise return the cached list.
		/// </summary>
		List<SportsType> _availableSportsTypes;
		SportsType _selectedSportsType;
		List<RequestStatusModel> _availableRequestStatuses;
		RequestStatusModel _selectedRequestStatus;

		public KlubOfficeResignMemberRequestListViewModel(ClubAccessModel clubAccess)
		{
			_clubAccess = clubAccess;
			AnalyticsTrackingSegment = TrackingAppSegment.KO;
		}

		public override void OnAssociatedViewStart()
		{
			base.OnAssociatedViewStart();
			InitPageHeaderItems();
			GetSportsTypes();
			GetRequestStatuses();
		}

		public override void OnAssociatedViewResume(bool firstResume)
		{
			base.OnAssociatedViewResume(firstResume);
			// Every resume except the first reloads the list, so data changed elsewhere shows up
			// when the view returns.
			if (!firstResume)
			{
				LoadList();
			}
		}

		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);
			// Rows whose payload is not a request get only the base handling.
			if (listItem.Payload is ResignMemberRequestModel selectedModel)
			{
				if (selectedModel.IsProcessed)
				{
					ShowAlertDialog(TXT.RequestIsProcessed, TXT.Info, TXT.Ok);
				}
				else
				{
					RequestPage(new KlubOfficeResignMemberRequestPageRequest(selectedModel, _clubAccess));
				}
			}
		}

		protected override void InitPageHeaderItems()
		{
			// The header is built once; later calls keep the existing tiles.
			if (PageHeaderItems != null)
			{
				return;
			}

			var items = new List<TileModel>();

			var extras = new PersonPageHeaderConfiguration
			{
				ImageUrl = _clubAccess.ClubLogoUrl,
				Title = _clubAccess.ClubName,
				Summary = ViewSubtitle
			};

			items.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = extras,
			});

			items.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});


			PageHeaderItems = items;
		}

		public async void LoadList()
		{
			// With no logged-in user (UserID of 0 or less) nothing is fetched, and BuildList
			// renders whatever list is already held.
			if (AuthorizationUtils.LocalUser.UserID > 0)
			{
				await GetListResignMemberRequestImpl();
			}
			BuildList();
		}

		void BuildList()
		{
			void ShowNoData()
			{
				FlatListItems = ListItemModelFactory.NoDataDescription.List(NoRequestsMessage);
			}

			// Rows take precedence; the failure message shows only when there are no rows and the
			// last fetch returned null.
			if (_resignMemberRequestList.NotNullAndAny())
			{
				var listItems = new List<ListItemModel>();
				_resignMemberRequestList.ForEach(item =>
				{
					var tileConfigurationProposal = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						ShowVisualClickEffect = true,
						TitleFontSize = (float)StyleManager.AppFont.Body.Size,
						LeftSideImageShape = Shape2D.Circle,
						LeftSideImageLeftMargin = 15,
						LabelLeftSideMargin = 0,
						LeftSideImage = new ImageReference(
							item.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
						LeftSideImageInspectionEnabled = true,
						LeftSideImageInspectionTitle = item.Person.FullName(),
						LeftSideImageSize = StyleManager.Dimension.Images.PersonList
					};

					// The subtitle is two lines: the sport name, then the request date.
					var subTitle =
						$"Sport: {item.SportName}"
						+ $"\nAnmodet: {item.Created.FormatDayMonthYearVerbose(false)}";

					var proposalItem = new ListItemModel
					{
						CellIdentifier = TileIdentifier.ListItem.ToString(),
						TileConfiguration = tileConfigurationProposal,
						Title = item.Person.FullName(),
						Subtitle = subTitle,
						ShowChevron = true,
						Payload = item,
					};
					listItems.Add(proposalItem);
				});
				FlatListItems = listItems;
			}
			else if (DidFailLoadingList)
			{
				FlatListItems = ListItemModelFactory.NoDataDescription.List(FailedLoadingListMessage);
			}
			else
			{
				ShowNoData();
			}
		}

		public FormListItemTileConfiguration GetListFilterControlConfiguration()
		{
			return CreateListFilterControlConfiguration(
				CreateDropdownButtonConfiguration(
					"sports_type",
					"Sportsgren",
					TXT.NotChosen,
					() => PickSportsType(_selectedSportsType)),

				CreateDropdownButtonConfiguration(
					"request_status",
					"Status",
					TXT.NotChosen,
					() => PickRequestStatus(_selectedRequestStatus)),

				CreateButtonGroup(
					() => ResetFilters(),
					() => LoadList(),
					"Nulstil",
					"Anvend"));
		}

		void PickSportsType(SportsType initialValue)
		{
			if (_availableSportsTypes.NotNullAndAny())
			{
				var items = new List<PickerSheetListItemModel>();
				var sortedItems = _availableSportsTypes.ToArray();
				sortedItems.ForEach(x =>
				{
					items.Add(new PickerSheetListItemModel
					{
						Title = x.Name,
						Payload = x,
						ItemSelected = (x) =>
						{
							var item = (PickerSheetListItemModel)x;
							HandleSportsTypePicked((SportsType)item.Payload);
						}
					});
				});

				// Preselects the current choice by ID; the index is -1 when nothing is chosen or
				// the ID is not in the list.
				RequestPickerSheet(TXT.Pick, items.ToArray(), null, initialValue == null ? -1 : Array.FindIndex(sortedItems, x => x.ID == initialValue.ID));
			}
		}

		void HandleSportsTypePicked(SportsType sportsType)
		{
			_selectedSportsType = sportsType;
			// A null choice resets the label to the dropdown's title text.
			UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "sports_type", sportsType?.Name ?? "Sportsgren");
		}

		void PickRequestStatus(RequestStatusModel initialValue)
		{
			if (_availableRequestStatuses.NotNullAndAny())
			{
				var items = new List<PickerSheetListItemModel>();
				var sortedItems = _availableRequestStatuses.ToArray();
				sortedItems.ForEach(x =>
				{
					items.Add(new PickerSheetListItemModel
					{
						Title = x.Name,
						Payload = x,
						ItemSelected = (x) =>
						{
							var item = (PickerSheetListItemModel)x;
							HandleRequestStatusPicked((RequestStatusModel)item.Payload);
						}
					});
				});

				RequestPickerSheet(TXT.Pick, items.ToArray(), null, initialValue == null ? -1 : Array.FindIndex(sortedItems, x => x.Id == initialValue.Id));
			}
		}

		void HandleRequestStatusPicked(RequestStatusModel requestStatus)
		{
			_selectedRequestStatus = requestStatus;
			UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "request_status", requestStatus?.Name ?? "Status");
		}

		void ResetFilters()
		{
			// Resets to the first entry of each list, which for sports is the "All" entry inserted
			// by GetSportsTypes. Nothing is reloaded until LoadList runs.
			if(_availableRequestStatuses.NotNullAndAny())
			{
				_selectedRequestStatus = _availableRequestStatuses[0];
				HandleRequestStatusPicked(_selectedRequestStatus);
			} 
			else
			{
				HandleRequestStatusPicked(null);
			}

			if (_availableSportsTypes.NotNullAndAny())
			{
				_selectedSportsType = _availableSportsTypes[0];
				HandleSportsTypePicked(_selectedSportsType);
			} 
			else
			{
				HandleSportsTypePicked(null);
			}
		}

		async Task<List<SportsType>> GetSportsTypes()
		{
			if (_availableSportsTypes == null)
			{
				// A null result leaves the field null, so the next call retries the fetch. An
				// empty list is cached as is, gets no "All" entry, leaves the selection null, and
				// makes GetListResignMemberRequestImpl stop early.
				_availableSportsTypes = await ServiceAPI.Club.GetListSportByKOClub(_clubAccess.ClubId);
				if (_availableSportsTypes.NotNullAndAny())
				{
					// The synthetic "All" entry has ID 0, is put first, and is selected by
					// default, so the first fetch sends sport ID 0.
					_selectedSportsType = new SportsType { ID = 0, Name = TXT.All };
					_availableSportsTypes.Insert(0, _selectedSportsType);
					HandleSportsTypePicked(_selectedSportsType);
				}
			}
			return _availableSportsTypes;

		}

		async Task<List<RequestStatusModel>> GetRequestStatuses()
		{
			if (_availableRequestStatuses == null)
			{
				_availableRequestStatuses = await ServiceAPI.KlubOffice.GetListClubAssignmentRequestStatus();
				if (_availableRequestStatuses.NotNullAndAny())
				{
					// The first status returned by the service becomes the default filter.
					_selectedRequestStatus = _availableRequestStatuses[0];
					HandleRequestStatusPicked(_selectedRequestStatus);
				}
			}
			return _availableRequestStatuses;
		}

		async Task<List<ResignMemberRequestModel>> GetListResignMemberRequestImpl()
		{
			// Increments DataVersion and keeps the new value. Only the call that brings it to 1
			// creates the Throttle, which is finalized on both exit paths before IsBusy is
			// cleared.
			var requestedDataVersion = DataVersion += 1;
			IsBusy = true;

			Throttle throttle = null;
			if (requestedDataVersion == 1)
			{
				throttle = Throttle.Initialize();
			}

			// Awaited again here so a load that starts before the option fetches finish still has
			// its selections; the cached lists make these calls cheap after the first.
			await GetSportsTypes();
			await GetRequestStatuses();
			// Without both selections no request is made: null is returned and the current list is
			// left unchanged.
			if (_selectedSportsType == null || _selectedRequestStatus == null)
			{
				if (throttle != null)
				{
					await throttle.Finalize();
				}
				IsBusy = false;
				return null;
			}

			var responseResignMemberRequests = await ServiceAPI.KlubOffice.GetListResignMemberRequest(_clubAccess.ClubId, _selectedSportsType.ID, _selectedRequestStatus.Id);

			if (throttle != null)
			{
				await throttle.Finalize();
			}
			IsBusy = false;

			// A null response counts as a failure: the list becomes empty and DidFailLoadingList
			// makes BuildList show the failure message.
			if (responseResignMemberRequests != null)
			{
				ResignMemberRequestList = responseResignMemberRequests;
			} else
			{
				ResignMemberRequestList = new List<ResignMemberRequestModel>();
				DidFailLoadingList = true;
			}			

			// Collapses the filter panel once results arrive, if the panel exists.
			ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);

			return responseResignMemberRequests;
		}
	}
}
