/*
 * Lists the teams of one club, grouped into sections by division, and marks the logged-in user's
 * favourite teams with a filled red icon. GetClubTeamsImpl fetches the teams and the user's team
 * list and stores the latter in _userTeams. IsClubTeamUserTeam then reads _userTeams both while
 * building the tiles and when a favourite button is pressed. The view model registers itself under
 * RuntimeID, and each tile carries that id. A favourite button calls UpdateUserTeam, which inserts
 * or deletes the user team and then rebuilds the whole list, so the icons match the new state.
 */
using System;
using System.Collections.Generic;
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


using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using ReactiveUI;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class ClubTeamListViewModel : ViewModelBase
	{
		private int _clubId;
        private List<ClubTeamDTO> _clubTeams;
		private List<UserTeamDTO> _userTeams;

		public List<ClubTeamDTO> ClubTeams
		{
			get => _clubTeams;
			set => this.RaiseAndSetIfChanged(ref _clubTeams, value);
		}

		public ReactiveCommand<Unit, List<ClubTeamDTO>> GetClubTeams { get; private set; }

		public ClubTeamListViewModel(int clubId) : base()
		{
			_clubId = clubId;
            
            GetClubTeams = ReactiveCommand.CreateFromTask(cancel => GetClubTeamsImpl());
			        
            // Registered before any tiles exist, because every tile refers back to this instance
            // through UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);

			AnalyticsTrackingSegment = TrackingAppSegment.TU;
			AddAnalyticsTrackingParameter("ClubId", _clubId);
		}

		/// <summary>
		/// In the result tuple, Item1 is success, Item2 the teams and Item3 an optional error
		/// message. The user's teams are fetched only when the user is logged in; otherwise
		/// _userTeams is left as it was. Exceptions are swallowed, and the last ClubTeams value,
		/// which may be null, is returned either way.
		/// </summary>
		private async Task<List<ClubTeamDTO>> GetClubTeamsImpl()
        {
            try
            {
				IsBusy = true;

	            var result = await ServiceAPI.Club.GetClubTeam(_clubId);

				IsBusy = false;

				if (result.Item1)
				{
					if (AuthorizationUtils.IsUserLoggedIn())
					{
						_userTeams = await ServiceAPI.UserTeam.GetUserTeamList(AuthorizationUtils.SharedUserId);
					}

	                ClubTeams = result.Item2;

	                if(ClubTeams.Count > 0)
	                {
	                    // Sections are formed from the DivisionName property, which is passed by
	                    // name as a string.
	                    var sectionedModels = ListItemModelFactory.Wrap(ClubTeams, "DivisionName",
	                                                              TileIdentifier.ListItem,
	                                                              new ListItemTileConfiguration(TileIdentifier.ListItem)
	                                                              {
		                                                              ShowVisualClickEffect = false
	                                                              },
	                                                              new ListItemModelFactory.NoFormattingWrappingDataSource<string>());

	                    // Flatten visits the items of every section, and each item's Payload is
	                    // the ClubTeamDTO it wraps.
	                    sectionedModels.Flatten().ForEach(x => 
	                    {
	                        var underlyingObject = (ClubTeamDTO) x.Payload;

	                        x.Title = underlyingObject.RowName;
	                        x.Subtitle = underlyingObject.PoolName;
	                        x.ShowChevron = true;
	                        x.Extras = new ListItemTileConfiguration(TileIdentifier.ListItem) 
	                                   { 
		                                   CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
		                                   UnderlyingViewModelProviderId = RuntimeID
	                                   };

	                        //create favourite accessory
							var isUserTeam = IsClubTeamUserTeam(underlyingObject, out var userTeamId);

							// A favourite gets the filled icon in CtaRed; any other team gets the
							// outline icon in the fixed colour from ColorInfo.FromRGB(180).
							var imageReferenceString = isUserTeam ? "MO_Favorite_Filled_80" : "MO_Favorite_80"; 
							var favoriteColor = isUserTeam ? StyleManager.AppColor.CtaRed.ColorInfo : ColorInfo.FromRGB(180); 

	                        // The button hands back the item's index path, and UpdateUserTeam uses
	                        // it to read the team from SectionedListItems again.
	                        x.RightAccessories = new [] { ListItemAccessoryConfiguration.ImageButtonAccessory(
								new ImageReference(imageReferenceString, ImageReference.ReferenceType.EmbeddedResource, favoriteColor), 
								x.IndexPath,
								ip => UpdateUserTeam(ip))
							.SetPayload(x) };
	                     });

	                     SectionedListItems = sectionedModels;
	                 }
	                 else
	                 {
		                 // An empty team list is replaced by a single no-data section holding the
		                 // message.
		                 SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der er ingen hold tilknyttet denne klub", StyleManager.AppColor.BackgroundGray.ColorInfo);
	                 }
               }
               else
               {
	               // The service's message is used if present, otherwise the generic transfer
	               // error.
	               UserContentError = new ErrorInfo(result.Item3 ?? TXT.DataTransferErrorMessage);
               }

            } catch {
				IsBusy = false;
            }

            return ClubTeams;
        }

		/// <summary>
		/// A team counts as the user's only when TeamId, RowId and PoolId all match, and the first
		/// match wins. For example, club team Id 7, RowId 2, PoolId 3 matches a user team with
		/// TeamId 7, RowId 2, PoolId 3, and userTeamId takes that entry's Id. With no match, or
		/// with _userTeams null or empty, the result is false and userTeamId is -1.
		/// </summary>
		private bool IsClubTeamUserTeam(ClubTeamDTO clubTeam, out int userTeamId)
		{
			bool isUserTeam = false;
			userTeamId = -1;

			if (_userTeams.NotNullAndAny())
			{
				foreach (UserTeamDTO userTeam in _userTeams)
				{
					if (userTeam.TeamId == clubTeam.Id && userTeam.RowId == clubTeam.RowId && userTeam.PoolId == clubTeam.PoolId)
					{
						isUserTeam = true;
						userTeamId = userTeam.Id;

						break;
					}
				}	
			}

			return isUserTeam;
		}

		/// <summary>
		/// Runs from the favourite button as async void, so errors inside the try are only written
		/// to the console. A logged-out user gets a dialog, and choosing "Log ind" opens the login
		/// page with a callback that reruns GetClubTeams, so the icons then reflect the user's
		/// teams. The method returns without toggling whichever option is chosen.
		/// </summary>
		private async void UpdateUserTeam(IndexPath indexPath)
		{
			//login check
			if (!AuthorizationUtils.IsUserLoggedIn())
			{
				var loginOption = await AwaitConfirmationDialog("Du skal være logget ind for at redigere Mine Hold", 
				TXT.Get("login"), 
				RxInteraction.Command.CancelOption(), 
				RxInteraction.Command.Custom1Option("Log ind"));

				if(loginOption == RxInteraction.Command.RecoveryOption.Custom1)
					RequestLoginPage(() => { GetClubTeams.Execute().Subscribe(); });
					
				return;
			}


			try
			{
				var clubTeam = (ClubTeamDTO) SectionedListItems[indexPath.Section][indexPath.Row].Payload;

				DBReturnDTO result;

				// This toggles the favourite: an existing one is deleted by its user team Id, and
				// otherwise a new one is inserted for the user and this device.
				if(IsClubTeamUserTeam(clubTeam, out var userTeamId))
				{
					result = await ServiceAPI.UserTeam.DeleteUserTeam(userTeamId);	
				}
				else
				{
					result = await ServiceAPI.UserTeam.InsertUserTeam(AuthorizationUtils.SharedUserId, AppResources.GetDeviceID(),
						new [] { new UserTeamDTO{ TeamId = clubTeam.Id, PoolId = clubTeam.PoolId } });
				}

				// The message is shown whether the call succeeded or not, and only success
				// triggers the reload.
				DialogUtils.Toast.Show(result.Message);

				if (result.IsSuccess) 
				{
					await GetClubTeamsImpl();	
				}
			} 
			catch (Exception e)
			{
				e.WriteToConsole();
			}
		}
    }
}
