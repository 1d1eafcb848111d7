/*
 * Keeps the signed-in user's account as a row in the local SQLite UserAccount table and offers
 * static helpers to read and change it. The helpers load the account through GetFirst, which reads
 * every row and takes the first, so the first row is treated as the current user. Setters change
 * one column on that row and then call Save. Most helpers catch every exception and fall back to
 * 0, null, an empty string, false or Undefined instead of throwing. The private
 * IsLoggedIn(UserAccount) decides login state per LoginType, and the nested StateInfo combines it
 * with subscription, trial and core settings data into one snapshot.
 */
#nullable enable
using SQLite;
using AlreTor.LocalDB.SQLite;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
	public class UserAccount : Entity
	{
		/// <summary>
		/// The attribute leaves this field out of the table, so its value exists only on the
		/// in-memory object.
		/// </summary>
		[AlreTor.LocalDB.SQLite.Column(OmitFromDB = true)]
		public int NotDBColumn = 0;

		#region Columns

		public int AppUserId { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		/// <summary>
		/// Birthday and SubscriptionDateTo hold DateTime ticks, as MergeWithTaltenexUser fills them
		/// from .Ticks.
		/// </summary>
		public long Birthday { get; set; }
		public string Gender { get; set; }
		public long SubscriptionDateTo { get; set; }
		/// <summary>
		/// Remember and LoggedIn are int flags; the readers below treat only the value 1 as true.
		/// </summary>
		public int Remember { get; set; }
		public int LoggedIn { get; set; }
		/// <summary>
		/// Chooses which credential IsLoggedIn(UserAccount) checks: 1 needs Username and Password,
		/// 2 needs FacebookId, 3 needs AppleId, and any other value counts as logged out.
		/// </summary>
		public int LoginType { get; set; } // 1 = "Normal", 2 = "Facebook"
		public string City { get; set; }
		/// <summary>
		/// UserID, GetUserId, GetCentralDbPersonId and the user out-value of ReadUserAndPerson all
		/// return this column.
		/// </summary>
		public int CentralDbPersonId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string FacebookId { get; set; }
		public string AppleId { get; set; }
		public int CountryId { get; set; }
		public string CountryName { get; set; }
		public long PersonId { get; set; }
		public string Address { get; set; }
		public string Zip { get; set; }
		public string ProfileName { get; set; }
		public string ProfileImage { get; set; }
		public string Mobile { get; set; }
		public int CommentAcknowledge { get; set; }
		public int ProfileImageConsent { get; set; }
		public string SecondaryEmail { get; set; }
		public bool NotifyRefAddressChanges { get; set; }
		#endregion

		#region Computed values
		public int UserID
		{
			get { return CentralDbPersonId; }
		}

		/// <summary>
		/// The Password column holds the value produced by ToSecure; this property is the
		/// clear-text view, converting with FromSecure on each read and ToSecure on each write and
		/// logging a marker for each.
		/// </summary>
		public string PasswordRW
		{
			get
			{
				string pw = Password.FromSecure(true);
				System.SSLogger.Log("PWRW ## R");
				return pw;
			}

			set
			{
				System.SSLogger.Log("PWRW ## W");
				Password = value.ToSecure(true);
			}
		}

		/// <summary>
		/// Gender is stored as a string and parsed with ToInt: "0", "1" and "2" select the male,
		/// female and other text keys, and anything else gives TXT.NotChosen.
		/// </summary>
		public string GenderDescription
		{
			get
			{
				switch(Gender.ToInt())
				{
					case 0: return TXT.Get("user_gender_male");
					case 1: return TXT.Get("user_gender_female");
					case 2: return TXT.Get("user_gender_other");
					default: return TXT.NotChosen;
				}
			}
		}

		#endregion

		public UserAccount()
		{
		}

		public UserAccount(int id) : base(id)
		{
		}

		/// <summary>
		/// Returns the first row of GetAll, or null when GetAll returns null, returns an empty
		/// list, or anything throws.
		/// </summary>
		public static UserAccount GetFirst()
		{
			try
			{
				var accounts = GetAll();
				return accounts.NotNullAndAny() ? accounts[0] : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Opens a connection per call and closes and disposes it before returning the rows; any
		/// exception yields null rather than an empty list.
		/// </summary>
		public static List<UserAccount> GetAll()
		{
			try
			{
				var sql = "SELECT * FROM UserAccount";
				var conn = DB.Instance.GetConnection();
				var results = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<UserAccount>();
				conn.Close();
				conn.Dispose();
				return results;
			}
			catch
			{
				return null;
			}
		}

		public static bool IsLoggedIn()
		{
			try
			{
				return IsLoggedIn(GetFirst());
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// remembered is set to false first so it has a value on every path; with no account,
		/// reading account.Remember throws and the catch returns false with remembered still false.
		/// </summary>
		public static bool IsLoggedIn(out bool remembered)
		{
			remembered = false;
			try
			{
				var account = GetFirst();
				remembered = account.Remember == 1;
				return IsLoggedIn(account);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A snapshot computed once in the constructor; the setters are private, so a new instance
		/// is needed to see changed data.
		/// </summary>
		public class StateInfo
		{
			public bool IsLoggedIn { get; private set; } = false;
			public bool IsRemembered { get; private set; } = false;
			public bool IsFreebee { get; private set; } = false;
			public string ExpirationInfo { get; private set; } = null;
			public bool IsTrial { get; private set; } = false;
			public bool TrialEnded { get; private set; } = false;
			public bool SubscriptionEnded { get; private set; } = false;
			public int FreeDaysLeft { get; private set; }

			public bool SponsorAddsDisabled { get; private set; } = false;
			public bool SponsorVoucherDisabled { get; private set; } = false;

			public bool Failed { get; private set; } = false;

			public StateInfo()
			{
				try
				{
					this.IsLoggedIn = UserAccount.IsLoggedIn(out var remembered);
					this.IsRemembered = remembered;
					this.IsFreebee = AuthorizationUtils.CheckUserType(UserType.TypeName.Committee_FreeFootballApp);

					// Users with the Committee_FreeFootballApp type skip the subscription and
					// trial checks entirely.
					if (IsFreebee)
						ExpirationInfo = "Du er fritaget for betaling af abonnement!";
					else
					{
						// The expiry is compared as ticks with DateTime.Now.Ticks. An expiry one
						// day in the past sets SubscriptionEnded; a future expiry leaves
						// ExpirationInfo null; an expiry of 0 or less, or one exactly equal to
						// now, falls through to the trial branch.
						var subscriptionExpires = DateHelper.GetSubscriptionExpires();
						if (subscriptionExpires > 0 && DateTime.Now.Ticks > subscriptionExpires)
						{
							this.SubscriptionEnded = true;
							ExpirationInfo = "Dit abonnement er udløbet.";
						}
						else if (subscriptionExpires > 0 && DateTime.Now.Ticks < subscriptionExpires)
						{
							this.SubscriptionEnded = false;
						}
						else // Skulle være free, men ingen expires værdi fundet (f.eks. hvis abonnement har været over et år udløbet og fjernet!) --> Man antages nu at være på den gratis prøveperiode
						{
							// The configured trial length is the fallback: if
							// GetFreeTrialNumberOfDaysLeft throws, that default stays in
							// FreeDaysLeft.
							this.IsTrial = true;
							this.FreeDaysLeft = GlobalApp.Instance.FreeTrialNumberOfDays;
							try
							{
								this.FreeDaysLeft = DateHelper.GetFreeTrialNumberOfDaysLeft();
							}
							catch (Exception)
							{
								Console.WriteLine("No device registration found in DB. Trial period set to default ({0})", FreeDaysLeft.ToString());
							}

							// Zero or negative days end the trial; for example 3 days left puts
							// "3" into the message, while 0 sets TrialEnded.
							if (this.FreeDaysLeft <= 0)
							{
								this.TrialEnded = true;
								ExpirationInfo = "Din gratisperiode er nu udløbet.";
							}
							else
							{
								ExpirationInfo = String.Format("Du har nu {0} dage tilbage af din gratisperiode.",
									this.FreeDaysLeft.ToString());
							}
						}
					}

					// Both sponsor flags stay false when CoreSettings.Get returns null.
					var sets = CoreSettings.Get();
					if (sets != null)
					{
						this.SponsorAddsDisabled = sets.SponsorAddsDisabled.ToBoolean();
						this.SponsorVoucherDisabled = sets.SponsorVoucherDisabled.ToBoolean();
					}

				}
				catch (Exception e)
				{
					// Any exception sets Failed; properties assigned before the exception keep
					// their values.
					this.Failed = true;
				}

			}
		}

		/// <summary>
		/// Returns false for a null account or an unknown LoginType; every known type also requires
		/// LoggedIn == 1, so stored credentials alone do not count as logged in.
		/// </summary>
		private static bool IsLoggedIn(UserAccount account)
		{
			try
			{
				if(account == null)
					return false;
				
				switch(account.LoginType)
				{
					case 1:
						return account != null && account.Username.HasVisibleCharacters() && account.Password.HasVisibleCharacters() && account.LoggedIn == 1;
					case 2:
						return account.FacebookId.HasVisibleCharacters() && account.LoggedIn == 1;
					case 3:
						return account.AppleId.HasVisibleCharacters() && account.LoggedIn == 1;
					default:
						return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// With no account, acc is null, the exception is swallowed and nothing is written.
		/// </summary>
		public static void SetLoggedIn(bool loggedIn)
		{	
			try
			{
				var acc = GetFirst();
				acc.LoggedIn = loggedIn ? 1 : 0;
				acc.Save();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same pattern as SetLoggedIn: without an account nothing is written and no error reaches
		/// the caller.
		/// </summary>
		public static void SetLoginType(int type)
		{
			try
			{
				var acc = GetFirst();
				acc.LoginType = type;
				acc.Save();
			}
			catch (Exception)
			{
			}
		}

		public static long GetPersonId()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.PersonId;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// With requiresLoggedIn, the person id is returned only when IsLoggedIn(acc) passes for
		/// its LoginType; otherwise the result is 0.
		/// </summary>
		public static long GetPersonId(bool requiresLoggedIn)
		{
			if (!requiresLoggedIn) return GetPersonId();

			try
			{
				var acc = GetFirst();
				return acc != null && IsLoggedIn(acc) ? acc.PersonId : 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static long GetBirthday()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.Birthday;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static int GetAppUserId()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.AppUserId;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Brug i stedet GetCentralDbPersonId()
		/// </summary>
		public static int GetUserId()
		{
			return GetCentralDbPersonId();
		}

		public static int GetCentralDbPersonId()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.CentralDbPersonId;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static int GetLoginType()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.LoginType;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// All outputs are preset so callers get null or 0 when no account exists or reading fails;
		/// the password comes back in clear text through PasswordRW.
		/// </summary>
		public static void ReadCredentials(out string username, out string password, out string ssoIdFacebook,
			out string ssoIdApple, out int loginType)
		{
			username = null;
			password = null;
			ssoIdFacebook = null;
			ssoIdApple = null;
			loginType = 0;
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					username = acc.Username;
					password = acc.PasswordRW;
					ssoIdFacebook = acc.FacebookId;
					ssoIdApple = acc.AppleId;
					loginType = acc.LoginType;
				}
			}
			catch (Exception)
			{
			}
		}

		public static string GetUsername()
		{
			try
			{
				var acc = GetFirst();
				if (acc != null)
					return acc.Username;
				else
					return null;
			}
			catch (Exception)
			{
				return null;
			}
		}


		[Obsolete("Use methods in AuthorizationUtils")]
		public static void ReadUserAndPerson(out int user, out long person)
		{
			user = 0;
			person = 0;
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// These overloads each add further outputs; loggedIn here reflects only LoggedIn == 1 and
		/// does not apply the per-LoginType credential checks of IsLoggedIn(UserAccount).
		/// </summary>
		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn, out bool remembered)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			remembered = false;
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
					remembered = acc.Remember == 1;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn, out string firstName,
			out string lastName)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			firstName = "";
			lastName = "";
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
					firstName = acc.FirstName;
					lastName = acc.LastName;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn, out string firstName,
			out string lastName, out string profileImage)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			firstName = "";
			lastName = "";
			profileImage = "";
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
					firstName = acc.FirstName;
					lastName = acc.LastName;
					profileImage = acc.ProfileImage;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// Gender maps only the string "0" to (Gender)1 and every other stored value to (Gender)2,
		/// so "1" and "2" both give 2; Undefined remains only when there is no account or reading
		/// throws.
		/// </summary>
		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn, out string firstName,
			out string lastName, out string profileImage, out Gender gender)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			firstName = "";
			lastName = "";
			profileImage = "";
			gender = AlreTor.BLL.Gender.Undefined;
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
					firstName = acc.FirstName;
					lastName = acc.LastName;
					profileImage = acc.ProfileImage;
					gender = (Gender)(acc.Gender == "0" ? 1 : 2);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		
		public static void ReadUserAndPerson(out int user, out long person, out bool loggedIn, out string firstName, out string lastName, out string profileImage, out Gender gender, out string secondaryEmail, out string mobile)
		{
			user = 0;
			person = 0;
			loggedIn = false;
			firstName = "";
			lastName = "";
			profileImage = "";
			gender = AlreTor.BLL.Gender.Undefined;
			secondaryEmail = "";
			mobile = "";
			try
			{
				var acc = GetFirst();
				if (acc != null)
				{
					user = acc.CentralDbPersonId;
					person = acc.PersonId;
					loggedIn = acc.LoggedIn == 1;
					firstName = acc.FirstName;
					lastName = acc.LastName;
					profileImage = acc.ProfileImage;
					gender = (Gender)(acc.Gender == "0" ? 1 : 2);
					secondaryEmail = acc.SecondaryEmail;
					mobile = acc.Mobile;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// These name and email getters return String.Empty, not null, when there is no account,
		/// whereas GetUsername returns null.
		/// </summary>
		public static string GetFirstName()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return acc.FirstName;
				else
					return String.Empty;
			}
			catch (Exception e)
			{
				return String.Empty;
			}
		}

		public static string GetEmail()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return acc.Email;
				else
					return String.Empty;
			}
			catch (Exception e)
			{
				return String.Empty;
			}
		}

		public static string GetSecondaryEmail()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return acc.SecondaryEmail;
				else
					return String.Empty;
			}
			catch (Exception e)
			{
				return String.Empty;
			}
		}

		public static void SetSecondaryEmail(string email)
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				acc.SecondaryEmail = email;
				acc.Save();
			}
			catch (Exception e)
			{
			}
		}

		public static string GetLastName()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return acc.LastName;
				else
					return String.Empty;
			}
			catch (Exception e)
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Joins first and last name with a single space through String.Format.
		/// </summary>
		public static string GetFullName()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return String.Format("{0} {1}", acc.FirstName, acc.LastName);
				else
					return String.Empty;
			}
			catch (Exception e)
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Sets the property only; unlike SetProfileImage it neither saves nor notifies listeners.
		/// </summary>
		public void SetProfileImageColumn(string profileImage)
		{
			this.ProfileImage = profileImage;
		}

		/// <summary>
		/// The cache handling value is updated first, then the image is saved, then listeners on
		/// "DidUpdateUserAccountProfileImage" receive true; false is returned with no account or on
		/// any exception.
		/// </summary>
		public static bool SetProfileImage(string imageUrl)
		{
			try
			{
				var acc = UserAccount.GetFirst();
				if (acc != null)
				{
					// We need to update cache handling value here, since the profile image might already have been updated,$ but we didin't get notified.. yet! :)

					AuthorizationUtils.UpdateProfileImageCacheHandlingValue();
					acc.ProfileImage = imageUrl;
					acc.Save();

					// NOTIFY LISTENERS!
					MessageBus.Current.SendMessage<bool>(true, "DidUpdateUserAccountProfileImage");
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Being async void, this cannot be awaited, so its outcome arrives only through done,
		/// which runs after the save completes and before the message bus notification; an
		/// exception from the save also leads to done(false).
		/// </summary>
		public static async void SetProfileImage(string imageUrl, Action<bool> done)
		{
			try
			{
				var acc = UserAccount.GetFirst();
				if (acc != null)
				{
					// We need to update cache handling value here, since the profile image might already have been updated,$ but we didin't get notified.. yet! :)

					AuthorizationUtils.UpdateProfileImageCacheHandlingValue();
					acc.ProfileImage = imageUrl;
					await acc.Save();
					done?.Invoke(true);

					MessageBus.Current.SendMessage<bool>(true, "DidUpdateUserAccountProfileImage");
				}
				else
				{
					done?.Invoke(false);
				}
			}
			catch (Exception e)
			{
				done?.Invoke(false);
			}
		}

		public static bool SetMobile(string mobile)
		{
			try
			{
				var acc = UserAccount.GetFirst();
				if (acc != null)
				{
					acc.Mobile = mobile;
					acc.Save();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// The stored int is converted to the enum with ToEnum; Undefined is returned when there is
		/// no account or the conversion throws.
		/// </summary>
		public static MatchCommentUserAcknowledgement GetCommentAcknowledge()
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
					return acc.CommentAcknowledge.ToEnum<MatchCommentUserAcknowledgement>();
				else
					return MatchCommentUserAcknowledgement.Undefined;
			}
			catch (Exception e)
			{
				return MatchCommentUserAcknowledgement.Undefined;
			}
		}

		public static void SetCommentAcknowledge(MatchCommentUserAcknowledgement acknowledgement)
		{
			try
			{
				var acc = UserAccount.GetFirst();
				if (acc != null)
				{
					acc.CommentAcknowledge = (int)acknowledgement;
					acc.Save();
				}
			}
			catch (Exception e)
			{
			}
		}

		/// <summary>
		/// Returns true even without an account, leaving un and pw at defaultValue; false comes
		/// only from an exception, which can occur after un has already been set from Username.
		/// </summary>
		public static bool GetCredentials(out string un, out string pw, string defaultValue = null)
		{
			un = defaultValue;
			pw = defaultValue;

			try
			{
				var acc = UserAccount.GetFirst();
				if (acc != null)
				{
					un = acc.Username;
					pw = acc.PasswordRW;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Assigning through PasswordRW stores the ToSecure form in the Password column.
		/// </summary>
		public static void SetPassword(string clearText)
		{
			try
			{
				UserAccount acc = UserAccount.GetFirst();
				if (acc != null)
				{
					acc.PasswordRW = clearText;
					acc.Save();
				}
			}
			catch (Exception e)
			{
			}
		}

		/// <summary>
		/// The int flag is read with ToBoolean; false when there is no account or reading throws.
		/// </summary>
		public static bool GetProfileImageConsent()
		{
			try
			{
				var acc = UserAccount.GetFirst();
				return acc != null && acc.ProfileImageConsent.ToBoolean();
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Depends only on the global ad-free subscription flag, not on this table.
		/// </summary>
		public static bool ShouldShowSponsor()
		{
			return !GlobalApp.HasAddFreeSubscription;
		}

		public static bool ShouldShowVoucher()
		{
			return
				true;
		}
		
		/// <summary>
		/// Builds a full StateInfo, with its database and settings reads, on each call. Freebee
		/// users always pass; others need to be logged in and have at least one of TrialEnded and
		/// SubscriptionEnded false.
		/// </summary>
		public static bool CanEditSponsorSettings()
		{
			var si = new UserAccount.StateInfo();
			return (si.IsLoggedIn && (!si.TrialEnded || !si.SubscriptionEnded)) || si.IsFreebee;
		}

		/// <summary>
		/// Copies profile data from the server user onto this instance without saving it; the row
		/// changes only when Save is called. The password passes through PasswordRW and Name is
		/// built as first and last name.
		/// </summary>
		public void MergeWithTaltenexUser(TaltenexUser taltenexUser)
		{
			this.FirstName = taltenexUser.FirstName;
			this.LastName = taltenexUser.LastName;
			this.Gender = taltenexUser.Gender;
			this.ProfileName = taltenexUser.ProfileName;
			this.Address = taltenexUser.Address;
			this.Zip = taltenexUser.Zip;
			this.CountryId = taltenexUser.CountryId;
			this.CountryName = taltenexUser.CountryName;
			this.Email = taltenexUser.Email;
			this.Username = taltenexUser.Username;
			this.PasswordRW = taltenexUser.Password;
			this.Birthday = taltenexUser.Birthday.Ticks;
			this.CentralDbPersonId = taltenexUser.CentralDbPersonId;
			this.City = taltenexUser.City;
			this.CountryId = taltenexUser.CountryId;
			this.FacebookId = taltenexUser.FacebookId;
			this.AppleId = taltenexUser.AppleId;
			this.Name = String.Format("{0} {1}", taltenexUser.FirstName, taltenexUser.LastName);
			this.PersonId = taltenexUser.PersonId;
			this.ProfileImage = taltenexUser.ProfileImage;
			this.ProfileName = taltenexUser.ProfileName;
			this.ProfileImageConsent = taltenexUser.ProfileImageConsent.ToInt();
			this.SecondaryEmail = taltenexUser.SecondaryEmail;
			this.NotifyRefAddressChanges = taltenexUser.NotifyRefAddressChanges;

			// Without AppUser, AppUserId and SubscriptionDateTo keep their previous values.
			if (taltenexUser.AppUser != null)
			{
				this.AppUserId = taltenexUser.AppUser.Id;
				this.SubscriptionDateTo = taltenexUser.AppUser.SubscriptionDateTo.Ticks;
			}
		}

	}
}
