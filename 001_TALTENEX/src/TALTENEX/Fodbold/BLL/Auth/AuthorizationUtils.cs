/*
 * Keeps track of the signed-in user for the app. It caches the single stored UserAccount row and
 * its UnifiedPerson in static fields, and publishes the current user id in SharedUserId. Login,
 * startup checks and account refreshes look up the user on the server by login type (1
 * credentials, 2 Facebook, 3 Apple) and then write the local UserAccount and UserType tables.
 * Every path that changes stored data nulls both caches so the next read reloads from storage.
 * Login and logout are announced to other code through ReactiveUI MessageBus contracts such as
 * "LocalUser_LoggedIn" and "LocalUser_LoggedOut".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.User;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using static TALTENEX.Fodbold.BLL.Lib;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Auth;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.Auth
{
	public class AuthorizationUtils
	{
		/// <summary>
		/// Holds -1 until Initialize, CheckUser, a successful user lookup or FinalizeLogin assigns
		/// a real id.
		/// </summary>
		public static int SharedUserId { get; set; } = -1;

		private static UserAccount localUser;
		private static UnifiedPerson localPerson;

		/// <summary>
		/// Appended to profile image URLs as a cache_buster query value; changing it makes the next
		/// URL differ, so a fresh image is loaded.
		/// </summary>
		public static long ProfileImageCacheHandlingValue { get; private set; } = DateTime.Now.Ticks;
		public const bool ProfileImageCacheHandlingEnabled = true;

		public static void Initialize()
		{
			// Only a stored account still flagged as logged in sets the id; otherwise SharedUserId
			// keeps its current value.
			UserAccount user = UserAccount.GetFirst();
			if (user is not null && user.LoggedIn.ToBoolean())
			{
				SharedUserId = user.UserID;
			}
		}

		public static UserAccount LocalUser
		{
			get
			{
				// Caches the first stored row lazily; the cache stays until one of the reset
				// points nulls it.
				if (localUser is null)
					localUser = UserAccount.GetFirst();

				// Callers never get null: a missing or logged-out account yields a fresh empty
				// UserAccount, which is not cached.
				if (localUser is null || !localUser.LoggedIn.ToBoolean())
					return new UserAccount();

				return localUser;
			}
		}

		public static UnifiedPerson LocalPerson
		{
			get
			{
				// Built once from the stored account; falls back to an uncached empty person if
				// that returns null.
				localPerson ??= UnifiedPerson.FromUserAccount();

				return localPerson ?? new UnifiedPerson();
			}
		}

		/// <summary>
		/// Reloads both caches at once instead of waiting for the next lazy read.
		/// </summary>
		public static void UpdateLocals()
		{
			localUser = UserAccount.GetFirst();
			localPerson = UnifiedPerson.FromUserAccount();
		}

		public static bool IsUserLoggedIn()
		{
			var user = UserAccount.GetFirst();

			return IsUserLoggedIn(user);
		}

		public static bool IsUserLoggedIn(UserAccount user)
		{
			return user is not null && user.LoggedIn.ToBoolean();
		}

		/// <summary>
		/// Checks the stored session against the server at startup. Nothing happens, and no
		/// callback runs, when there is no logged-in account, the login type is not 1–3, or the
		/// lookup gives no result.
		/// </summary>
		public static async void CheckUser(Action onComplete, Action onRequestLogin, Action onRequestNavigateToRoot)
		{
			SSLogger.Log("CheckUser ## Initiating");
			UserAccount localUser = null;
			DBReturnStatus<UserProfileModel> apiResult = null;

			localUser = UserAccount.GetFirst();

			if (localUser is not null && localUser.LoggedIn.ToBoolean())
			{
				switch (localUser.LoginType)
				{
					case 1:
						apiResult = await ServiceAPI.User.GetUserByCredentials(localUser.Username, localUser.PasswordRW);
						break;
					case 2:
						var facebookUserResult = await ServiceAPI.User.GetUserBySSO(localUser.FacebookId, SingleSignOnProvider.Facebook);
						// The SSO result is wrapped so every branch yields the same status shape;
						// a wrapped result has ReturnValue 1 or 0, never -1.
						apiResult = GetDBReturnStatusFromUserProfileModel(facebookUserResult);
						break;
					case 3:
						var appleUserResult = await ServiceAPI.User.GetUserBySSO(localUser.AppleId, SingleSignOnProvider.Apple);
						apiResult = GetDBReturnStatusFromUserProfileModel(appleUserResult);
						break;
				}

				if (apiResult is not null)
				{
					SSLogger.Log($"CheckUser ## Success: {apiResult.IsSuccess}");
					if (apiResult.IsSuccess)
					{
						UserProfileModel user = apiResult.ExtraReturnObj;
						// Only a positive server id counts as a valid session; otherwise control
						// falls through to the -1 check below.
						if (user is not null && user?.UserId > 0)
						{
							SharedUserId = user.UserId;
							// Passing null means nothing is notified when the image refresh
							// finishes.
							UpdateLocalUserProfileImage(user.ImageUrl, null);

							MessageBus.Current.SendMessage(true, "CheckUserComplete");
							onComplete?.Invoke();

							if (apiResult.IsSuccess is true)
							{
								var apiUser = apiResult.ExtraReturnObj;
								if (apiUser is not null && apiUser?.UserId > 0)
								{
									if (apiUser.ShowValidationPrompt)
									{
										BLL.ViewModels.PersonValidationPromptDialogViewModel.QueueDialog();
									}
								}
							}
							return;
						}
					}

					// A -1 return, which only the credentials path can produce, forces a system
					// logout: stored tables and both caches are cleared before the logout messages
					// go out.
					if (apiResult.ReturnValue == -1)
					{
						SSLogger.Log("CheckUser ## ExecuteSystemLogout");
						localUser.ClearTable();
						new UserType().ClearTable();
						localUser = null;
						// The local variable shadows the static field, so the field has to be
						// named through the class to clear the cache.
						AuthorizationUtils.localUser = null;
						localPerson = null;

						MessageBus.Current.SendMessage<bool>(true, "LocalUser_LoggedOut");

						// Subscribers to this subject get onComplete as the accept action and
						// onRequestLogin as the login action.
						MessageBus.Current.SendMessage<SystemUserLogout>(new SystemUserLogout()
						{
							UserAcceptAction = onComplete,
							UserLoginAction = onRequestLogin
						}, SystemUserLogout.RxMessageSubject);
					}
				}
			}
		}

		public static async Task<TaltenexUser> GetLoggedInTaltenexUser()
		{
			// Repeats the server lookup for the cached user and stores the password from the local
			// row in the returned user.
			if (LocalUser is not null && LocalUser.LoggedIn.ToBoolean())
			{
				DBReturnStatus<UserProfileModel> apiResult = null;
				switch (LocalUser.LoginType)
				{
					case 1:
						apiResult = await ServiceAPI.User.GetUserByCredentials(LocalUser.Username, LocalUser.PasswordRW);
						break;
					case 2:
						{
							var userBssResult = await ServiceAPI.User.GetUserBySSO(LocalUser.FacebookId, SingleSignOnProvider.Facebook);
							apiResult = GetDBReturnStatusFromUserProfileModel(userBssResult);
						}
						break;
					case 3:
						{
							var userBssResult = await ServiceAPI.User.GetUserBySSO(LocalUser.AppleId, SingleSignOnProvider.Apple);
							apiResult = GetDBReturnStatusFromUserProfileModel(userBssResult);
						}
						break;
				}

				return ProcessGetUserApiResult(apiResult, LocalUser.PasswordRW);
			}

			return null;
		}

		/// <summary>
		/// For SSO types key is the provider id, so it is passed on as the password only when
		/// loginType is 1.
		/// </summary>
		public static async Task<TaltenexUser> GetUser(string username, string key, int loginType)
		{
			DBReturnStatus<UserProfileModel> apiResult = null;

			UserAccount localUser = null;
			if (loginType > 1)
			{
				localUser = UserAccount.GetFirst();
			}

			switch (loginType)
			{
				case 1:
					apiResult = await ServiceAPI.User.GetUserByCredentials(username, key);
					break;
				case 2:
					{
						var userBssResult = await ServiceAPI.User.GetUserBySSO(key, SingleSignOnProvider.Facebook);
						apiResult = GetDBReturnStatusFromUserProfileModel(userBssResult);
					}
					break;
				case 3:
					{
						var userBssResult = await ServiceAPI.User.GetUserBySSO(key, SingleSignOnProvider.Apple);

						apiResult = GetDBReturnStatusFromUserProfileModel(userBssResult);
					}
					break;
			}

			return ProcessGetUserApiResult(apiResult, loginType == 1 ? key : null);
		}

		public static async Task<TaltenexUser> GetUserBySSO(SsoInfo sso, SingleSignOnProvider provider)
		{
			return ProcessGetUserApiResult(GetDBReturnStatusFromUserProfileModel(await ServiceAPI.User.GetUserBySSO(sso.ID, provider)));
		}

		/// <summary>
		/// Returns null unless the status is successful and holds a user with a positive id. It
		/// also sets SharedUserId and may queue the validation prompt as side effects.
		/// </summary>
		private static TaltenexUser ProcessGetUserApiResult(DBReturnStatus<UserProfileModel> apiResult, string password = null)
		{
			if (apiResult is not null && apiResult.IsSuccess)
			{
				UserProfileModel user = apiResult.ExtraReturnObj;
				if (user is not null && user?.UserId > 0)
				{
					SharedUserId = user.UserId;
					if (user.ShowValidationPrompt)
					{
						PersonValidationPromptDialogViewModel.QueueDialog();
					}

					TaltenexUser taltenexUser = TaltenexUser.From(user);
					// An empty or null password leaves the TaltenexUser password at whatever
					// TaltenexUser.From set.
					if (password.NotNullAndAny())
						taltenexUser.Password = password;

					return taltenexUser;
				}
			}
			return null;
		}

		/// <summary>
		/// Wraps a plain SSO lookup in a status. A null user gives IsSuccess false, ReturnValue 0
		/// and "User not found ..."; a user gives true, 1 and "OK".
		/// </summary>
		private static DBReturnStatus<UserProfileModel> GetDBReturnStatusFromUserProfileModel(UserProfileModel userBySSO)
		{
			DBReturnStatus<UserProfileModel> result = new()
			{
				ExtraReturnObj = userBySSO,
				IsSuccess = userBySSO is not null,
				ReturnValue = userBySSO is not null ? 1 : 0,
				MessageText = userBySSO is not null ? "OK" : "User not found ..."
			};

			return result;
		}

		public static async Task<bool> LogOutUser()
		{
			// Local data is only touched after the server confirms the logout.
			var response = await ServiceAPI.User.UserLogout();

			if (response.IsSuccess)
			{
				var user = UserAccount.GetFirst();
				if (user is not null)
				{
					user.LoggedIn = 0;
					// A remembered account keeps its row so its saved credentials survive, but it
					// is marked logged out with login type 0. Otherwise the whole table is
					// cleared.
					if (user.Remember is 1)
					{
						user.Remember = 0;
						user.LoginType = 0;
						await user.Save();
					}
					else
					{
						user.ClearTable();
					}
				}

				new UserType().ClearTable();

				PersonActivityFiltersUtil.ClearFilters();
				UXCamUtils.Stop();
				ViewModels.ViewModelBase.UserMenuMainItem = ViewModels.ViewModelBase.UserMenuMainFallbackItem;
			}

			// Caches are dropped and the message is sent even when the server call fails; the
			// message carries the success flag.
			localUser = null;
			localPerson = null;

			MessageBus.Current.SendMessage(response.IsSuccess, "LocalUser_LoggedOut");

			return response.IsSuccess;
		}

		/// <summary>
		/// Shows the confirmation and delete request first, then logs out with a spinner. On
		/// success it shows a success message and waits about 1.2 s before going to the root page.
		/// The result reports the logout, not the deletion.
		/// </summary>
		public static async Task<bool> BeginDeleteUser()
		{
			var result = await DeleteUser();

			if (result)
			{
				RxInteraction.Command.ShowHudSpinner();
				await Task.Delay(250);
				var loggedOut = await LogOutUser();
				RxInteraction.Command.DismissHud();

				if (loggedOut)
				{
					await Task.Delay(100);
					RxInteraction.Command.ShowHudSuccess("Du er nu logget ud");
					await Task.Delay(1200);
					AppResources.NavigateToRoot();
				}
				else
				{
					RxInteraction.Command.ShowAlertDialog("Der skete en fejl under processen");
				}

				return loggedOut;
			}

			return false;
		}

		private static async Task<bool> DeleteUser()
		{
			var confirmation = await RxInteraction.Command.AwaitConfirmationDialog(
				TXT.Get("delete_user_message"),
				TXT.Get("delete_user_caption"),
				RxInteraction.Command.ConfirmOption(TXT.Get("delete_user_confirm")),
				RxInteraction.Command.CancelOption());

			if (confirmation.IsPositive())
			{
				RxInteraction.Command.ShowHudSpinner("Sender anmodning...");
				// The throttle is started before the request and awaited after it, so its timing
				// covers the request while the spinner shows.
				Throttle throttle = Throttle.Initialize(1000);
				// Uses LocalUser, so a logged-out state sends the id of an empty UserAccount.
				var deleteResult = await ServiceAPI.User.DeleteUser(LocalUser.UserID);
				await throttle.Finalize();
				RxInteraction.Command.DismissHud();

				if (deleteResult.IsSuccess)
				{
					RxInteraction.Command.ShowAlertDialog(deleteResult.MessageText, TXT.Info, TXT.Ok);
				}
				else
				{
					RxInteraction.Command.ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
				}
				return deleteResult.IsSuccess;
			}

			return false;
		}

		/// <summary>
		/// Only one UserAccount row is kept: the first stored row is overwritten, or a new one is
		/// created if the table is empty.
		/// </summary>
		public static async Task<bool> FinalizeLogin(TaltenexUser remoteTaltenexUser, int type, bool remember)
		{
			if (remoteTaltenexUser.Validate())
			{
				var localUsers = UserAccount.GetAll();
				UserAccount user;

				if (localUsers.NotNullAndAny())
					user = localUsers.First();
				else
					user = new UserAccount();

				if (remoteTaltenexUser.AppUser is not null)
				{
					user.AppUserId = remoteTaltenexUser.AppUser.Id;
					// Dates are stored as DateTime ticks.
					user.SubscriptionDateTo = remoteTaltenexUser.AppUser.SubscriptionDateTo.Ticks;
				}

				user.Email = remoteTaltenexUser.Email;
				user.Username = remoteTaltenexUser.Username;
				user.PasswordRW = remoteTaltenexUser.Password;
				user.Birthday = remoteTaltenexUser.Birthday.Ticks;
				user.Gender = remoteTaltenexUser.Gender;
				user.LoggedIn = 1;
				user.LoginType = type;
				user.City = remoteTaltenexUser.City;

				user.CentralDbPersonId = remoteTaltenexUser.CentralDbPersonId;
				user.FirstName = remoteTaltenexUser.FirstName;
				user.LastName = remoteTaltenexUser.LastName;
				user.FacebookId = remoteTaltenexUser.FacebookId;
				user.AppleId = remoteTaltenexUser.AppleId;
				user.CountryId = remoteTaltenexUser.CountryId;
				user.CountryName = remoteTaltenexUser.CountryName;
				user.PersonId = remoteTaltenexUser.PersonId;
				user.Address = remoteTaltenexUser.Address;
				user.Zip = remoteTaltenexUser.Zip;
				user.ProfileName = remoteTaltenexUser.ProfileName;
				user.SetProfileImageColumn(remoteTaltenexUser.ProfileImage);
				user.Remember = remember ? 1 : 0;

				user.CommentAcknowledge = (int)remoteTaltenexUser.CommentAcknowledge;
				user.Mobile = remoteTaltenexUser.Mobile;
				user.ProfileImageConsent = remoteTaltenexUser.ProfileImageConsent ? 1 : 0;
				user.SecondaryEmail = remoteTaltenexUser.SecondaryEmail;

				// The row must be saved before the caches are cleared, so that LocalUser reloads
				// the new data when UXCamUtils starts.
				await user.Save();
				Console.WriteLine("Login finalized");

				// Runs as async void and is not awaited, so user types may still be loading when
				// this method returns.
				UpdateUserTypes(remoteTaltenexUser.CentralDbPersonId);

				// SharedUserId takes the central person id here, while the lookup paths use the
				// server UserId.
				SharedUserId = remoteTaltenexUser.CentralDbPersonId;

				localUser = null;
				localPerson = null;

				ViewModels.ViewModelBase.UserMenuMainItem = await MenuAPI.GetUserMenuMainItem(SharedUserId);

				MessageBus.Current.SendMessage(true, "LocalUser_LoggedIn");

				FetchMessageCenterUnReadMessageCount(remoteTaltenexUser.PersonId);

				UXCamUtils.Start(LocalUser.UserID);

				return true;
			}
			else
			{
				Console.WriteLine("Login finalization aborted, TaltenexUser was not validated");
				// A user that fails validation wipes any stored account and user types, and
				// listeners get false on the login contract.
				new UserAccount().ClearTable();
				new UserType().ClearTable();
				MessageBus.Current.SendMessage(false, "LocalUser_LoggedIn");
			}

			return false;
		}

		/// <summary>
		/// Works only when the cached field already holds a logged-in user; it does not load the
		/// cache itself. Profile fields are refreshed from a credentials lookup.
		/// </summary>
		public static async Task<bool> UpdateLocalUser()
		{
			if (localUser is null || !localUser.LoggedIn.ToBoolean())
			{
				return false;
			}

			var serviceResponse = await ServiceAPI.User.GetUserByCredentials(localUser.Username, localUser.PasswordRW);
			if (serviceResponse is not null && serviceResponse.IsSuccess)
			{
				UserProfileModel user = serviceResponse.ExtraReturnObj;
				if (user is not null)
				{
					var localUsers = UserAccount.GetAll();
					UserAccount storedUser;

					if (localUsers.NotNullAndAny())
						storedUser = localUsers.First();
					else
						return false;

					// A missing birth date is stored as 0 ticks.
					storedUser.Birthday = user.DOB.HasValue ? user.DOB.Value.Ticks : 0;
					storedUser.Gender = user.Gender.ToString();
					storedUser.FirstName = user.FirstName;
					storedUser.LastName = user.LastName;
					storedUser.CountryId = user.CountryId;
					storedUser.Address = user.Address;
					storedUser.City = user.City;
					storedUser.Zip = user.Zip;
					storedUser.Email = user.Email;
					storedUser.Mobile = user.Mobile;

					storedUser.SetProfileImageColumn(user.ImageUrl);

					await storedUser.Save();
					SSLogger.Log("LocalUser updated");

					localUser = null;
					localPerson = null;

					return true;
				}
			}

			return false;
		}

		private static async void FetchMessageCenterUnReadMessageCount(decimal personId)
		{
		}

		/// <summary>
		/// The caller does not await this. Failures while fetching are only logged, and a null list
		/// still saves an empty list, which clears the stored types.
		/// </summary>
		public static async void UpdateUserTypes(int userId)
		{
			try
			{
				var usertypeList = await ServiceAPI.UserType.GetUserTypeList(userId);
				List<Tuple<int, string>> storeData = new();

				usertypeList?.ForEach(x =>
				{
					storeData.Add(new Tuple<int, string>(x.ID, x.Name));
				});

				SaveUserTypes(storeData);
			}
			catch (Exception ex)
			{
				SSLogger.Log("Exception getting UserTypes: " + ex.Message);
			}
		}

		/// <summary>
		/// The table is cleared before inserting, so a failure partway through leaves only the
		/// types saved so far; exceptions are swallowed.
		/// </summary>
		private static async void SaveUserTypes(List<Tuple<int, string>> usertypes)
		{
			try
			{
				new UserType().ClearTable();
				foreach (var item in usertypes)
				{
					var dbType = new UserType
					{
						TypeID = item.Item1,
						Name = item.Item2
					};
					await dbType.Save();
				}
			}
			catch (Exception)
			{
			}
		}

		public static bool CheckUserType(UserType.TypeName type)
		{
			return UserType.HasTypeID((int)type);
		}

		public static void UpdateLocalUserProfileImage(string imageUrl, Action<bool> done = null)
		{
			// On success the cache-buster value changes and both caches are cleared, so the image
			// is read back from the stored row.
			UserAccount.SetProfileImage(imageUrl, (success) =>
			{
				if (success)
				{
					UpdateProfileImageCacheHandlingValue();
					localUser = null;
					localPerson = null;
					done?.Invoke(true);
				}
				else
				{
					done?.Invoke(false);
				}
			});
		}

		public static void UpdateProfileImageCacheHandlingValue()
		{
			ProfileImageCacheHandlingValue = DateTime.Now.Ticks;
		}

		public static string GetUserAccountProfileImageUrl()
		{
			string url = UserAccount.GetFirst().ProfileImage;

			// Guards against a zero value so the query never ends in cache_buster=0.
			if (ProfileImageCacheHandlingValue == 0)
			{
				UpdateProfileImageCacheHandlingValue();
			}

			// For example a stored URL ".../p.jpg" becomes ".../p.jpg?cache_buster=<current ticks
			// value>".
			url += $"?cache_buster={ProfileImageCacheHandlingValue}";

			return url;
		}

		/// <summary>
		/// Returns true for the listed pages only. requirementRationale is always null.
		/// </summary>
		public static bool NavigationRequiresLogin(NavigationIdentifier identifier, out string requirementRationale)
		{
			bool isProtected = false;
			requirementRationale = null;

			switch (identifier)
			{
				case NavigationIdentifier.MessageCenter:
				case NavigationIdentifier.MessageCenterSettings:
				case NavigationIdentifier.RefereeAccessibility:
				case NavigationIdentifier.RefereeMatchProgram:
				case NavigationIdentifier.PassportPage:
				case NavigationIdentifier.Wallet:
				case NavigationIdentifier.FavoritsPage:
				case NavigationIdentifier.MatchSelect_MatchResult:
				case NavigationIdentifier.MatchSelect_MatchTeamCard:
				case NavigationIdentifier.MatchSelect_Livescore:
				case NavigationIdentifier.MatchTeamCard:
				case NavigationIdentifier.MyFootball:
				case NavigationIdentifier.MyStatistik:
				case NavigationIdentifier.Notifications:
				case NavigationIdentifier.HO:
				case NavigationIdentifier.ProfilePage:
				case NavigationIdentifier.PracticeMatch:
				case NavigationIdentifier.TeamStatistics:
				case NavigationIdentifier.UserAccount:
				case NavigationIdentifier.KlubOfficeMenu:
					isProtected = true;
					break;
			}

			return isProtected;
		}

	}

	/// <summary>
	/// Payload sent on RxMessageSubject when CheckUser forces a logout; DialogMessage reads the
	/// localized text on each access.
	/// </summary>
	public class SystemUserLogout
	{
		public const string RxMessageSubject = "RxMessage_NotifySystemLogout";
		public string DialogMessage => TXT.Get("logged_out_from_app_message");
		public Action UserAcceptAction { get; set; }
		public Action UserNavigateToRootAction { get; set; }
		public Action UserLoginAction { get; set; }
	}

}
