/*
 * Stores app-wide settings as one SQLite row and reads or updates individual settings on it.
 * Almost every static accessor calls GetFirst, which reads the table through GetAll and takes the
 * first row. Setters change one field on that row and call Save. Nothing is cached, so every call
 * reads the row again over its own connection, and a setter's change shows up in the next getter
 * call. Getters never throw: a missing row or an exception becomes the type's default (0, false,
 * null, or "" for the tracking id). Setters do nothing when the row is missing.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AlreTor.LocalDB.SQLite;

    /// <summary>
    /// Each instance is one row of the CoreSettings table; persistence itself (Save, the Id
    /// constructor) comes from the Entity base class.
    /// </summary>
    public class CoreSettings : Entity
    {
        public int NotificationProviderId { get; set; }
        public string NotificationToken { get; set; }
        public int HasSeenMatchProgramRounds { get; set; }
        public long DeviceRegistered { get; set; }
        public int NotificationCounter { get; set; }
        public long SubscriptionDateTo { get; set; }
        public int NoExpire { get; set; }
        public int TrialReminderPopupCount { get; set; }
        public int SubscriptionReminderPopupCount { get; set; }
        public string LastSucceededVenueSearch { get; set; }
        public string LastSucceededClubSearch { get; set; }
        public string LastSucceededSoccerRulesSearch { get; set; }
        public string LastSucceededExerciseSearchName { get; set; }
        public int LastSucceededExerciseSearchDivisionID { get; set; }
        public int LastSucceededExerciseSearchThemeID { get; set; }
        public int LastSucceededExerciseSearchSubThemeID { get; set; }
        public string LastSucceededTrainingSearchName { get; set; }
        public int LastSucceededTrainingSearchDivisionID { get; set; }
        public int LastSucceededTrainingSearchThemeID { get; set; }
        public int LastSucceededTrainingSearchSubThemeID { get; set; }
        public string LastNotifiedVersion { get; set; }
        public string AppStoreUrl { get; set; }
        public string GooglePlayUrl { get; set; }
        public string MacReplacementID { get; set; }
        public string SoccerRulesUrl { get; set; }
        public string SoccerRulesBaseUrl { get; set; }
        public string TeamCardHelpPageUrl { get; set; }
        public string TeamCardHelpPageBaseUrl { get; set; }
        public int SponsorAddsDisabled { get; set; }
        public int SponsorVoucherDisabled { get; set; }
        public string GATrackingID { get; set; }
        public int LocalMyTeamsExportAttemps { get; set; }
        public int SuppressUserMenuEditorInfoBox { get; set; }
        public int ClubSearchThrottle { get; set; }
        public int SelectedACard { get; set; }
        public int SelectedCoachLicense { get; set; }
        /// <summary>
        /// Stored as an integer flag: the setter writes 1 or 0, and the getter treats only 1 as
        /// true.
        /// </summary>
        public int DidDisplayExternalStoragePermissionInfo { get; set; }
        public int HOPersonListSorting { get; set; }
        /// <summary>
        /// Same 1/0 integer encoding as DidDisplayExternalStoragePermissionInfo, read by
        /// GetDynamicTypeDisabled and written by SetDynamicTypeDisabled.
        /// </summary>
        public int DynamicTypeDisabled { get; set; }
        public int IsNotificationEnabled { get; set; }
        public string SSOFacebookID { get; set; }
        public string SSOAppleID { get; set; }
        public int SearchRowProvince { get; set; }
        public int SearchRowUnion { get; set; }
        public int SearchRowGender { get; set; }
        public int SearchRowDivision { get; set; }
        public int SearchRowSeason { get; set; }

        public string SelectedPersonActivityTypeFilters { get; set; }
        public string SelectedPersonActivityPersonFilters { get; set; }

        public string SelectedHOActivityFilters { get; set; }
        public string SelectedHOTeamActivityFilters { get; set; }
        /// <summary>
        /// Holds the JSON text of an int array, written by SetSelectedUserExercisesFilters through
        /// ToJson.
        /// </summary>
        public string SelectedUserExercisesFilters { get; set;}

        /// <summary>
        /// Written as the literal "live" or "test" by the SetDataEnvironment methods, and compared
        /// against those same literals by GetDataEnvironment.
        /// </summary>
        public string DataEnvironment { get; set; }

        public bool DroidDidSkipPassportConditionOnFirstNet8Launch { get; set; }
        public bool DidInteractWithUserMenuMainItemSelectionView { get; set; }

        public string TestProp { get; set; }

        #region Constructors

        public CoreSettings()
        {
        }

        public CoreSettings(int id) : base(id)
        {
        }

        #endregion

        #region Get

        /// <summary>
        /// Looks up the row whose Id is 1, while the helpers below take whatever row the unordered
        /// SELECT returns first. GetSingle's exceptions are not caught here.
        /// </summary>
        public static CoreSettings Get()
        {
            return GetSingle(1);
        }

        /// <summary>
        /// Shared by every static getter and setter below. It returns null both when the table has
        /// no rows and when GetAll fails: GetAll then returns null, FirstOrDefault on a null source
        /// throws, and this catch turns that into null.
        /// </summary>
        private static CoreSettings GetFirst()
        {
            try
            {
                return GetAll().FirstOrDefault();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Interpolates the integer id into the SQL, giving for id 1 "SELECT * FROM CoreSettings
        /// WHERE Id = 1". There is no catch, so database errors reach the caller. Returns null when
        /// no row matches.
        /// </summary>
        public static CoreSettings GetSingle(int id)
        {
			var sql = $"SELECT * FROM CoreSettings WHERE Id = {id}";
            var conn = DB.Instance.GetConnection();
            var runner = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<CoreSettings>().FirstOrDefault();
            // ExecuteQuery's result is already a list, which GetAll returns as IList, so the row
            // is fully read before the connection is closed.
            conn.Close();
            conn.Dispose();
            return runner;
        }
        
        /// <summary>
        /// Returns null on any exception instead of throwing. Callers must therefore handle null as
        /// well as an empty result; GetFirst does so through its own catch.
        /// </summary>
        public static IList<CoreSettings> GetAll()
        {
            try
            {
                string sql = "SELECT * FROM CoreSettings";
                var conn = DB.Instance.GetConnection();            
                var result = conn.CreateCommand(sql, DB.DefaultCommandParams);
                result.CommandText = sql;       
                var results = result.ExecuteQuery<CoreSettings>();
                conn.Close();
                conn.Dispose();
                return results;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// A missing row, a null or whitespace-only id, and a failed read all give the empty
        /// string, so callers never receive null from this method.
        /// </summary>
        public static string GetGATrackingID()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null && !string.IsNullOrWhiteSpace(settings.GATrackingID))
                {
                    return settings.GATrackingID;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns 0 when there is no row or the read fails, so a result of 0 cannot be told apart
        /// from a stored 0.
        /// </summary>
        public static int GetDeviceID()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.NotificationProviderId;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }


        public static int GetLocalMyTeamsExportAttemps()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.LocalMyTeamsExportAttemps;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Read-modify-write: loads the row, adds 1 and saves. With no row, nothing is stored and
        /// no row is created. Errors are only written to the console.
        /// </summary>
        public static void IncreaseLocalMyTeamsExportAttemps()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.LocalMyTeamsExportAttemps += 1;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Same default rule as the other int getters: 0 for a missing row or a failure.
        /// </summary>
        public static int GetClubSearchThrottle()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.ClubSearchThrottle;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
	    
        public static int GetSelectedACardID()
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    return settings.SelectedACard;
			    }
			    else
			    {
				    return 0;
			    }
		    }
		    catch (Exception e)
		    {
			    return 0;
		    }
	    }
	    
	    /// <summary>
	    /// Returns true only when a row existed and Save did not throw. False means nothing was
	    /// stored.
	    /// </summary>
	    public static bool SetSelectedACardID(int id)
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    settings.SelectedACard = id;
				    settings.Save();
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
	    
	    public static int GetSelectedCoachLicenseNumber()
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    return settings.SelectedCoachLicense;
			    }
			    else
			    {
				    return 0;
			    }
		    }
		    catch (Exception e)
		    {
			    return 0;
		    }
	    }

	    /// <summary>
	    /// Same contract as SetSelectedACardID: true only after a successful Save on an existing
	    /// row.
	    /// </summary>
	    public static bool SetSelectedCoachLicenseNumber(int num)
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    settings.SelectedCoachLicense = num;
				    settings.Save();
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
	    /// Example: a stored 1 reads as true, while 0, or any other number such as 2, reads as
	    /// false.
	    /// </summary>
	    public static bool GetDidDisplayExternalStoragePermissionInfo()
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    return settings.DidDisplayExternalStoragePermissionInfo == 1;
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
	    /// Maps true to 1 and false to 0, the encoding the getter checks. Any failure is silently
	    /// ignored.
	    /// </summary>
	    public static void SetDidDisplayExternalStoragePermissionInfo(bool didDisplayExternalStoragePermissionInfo)
	    {
		    try
		    {
			    var settings = GetFirst();
			    if (settings != null)
			    {
				    settings.DidDisplayExternalStoragePermissionInfo = (didDisplayExternalStoragePermissionInfo) ? 1 : 0;
				    settings.Save();
			    }
			    
		    }
		    catch (Exception e) {	    }
	    }

	    public static int GetHOPersonListSorting()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.HOPersonListSorting;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Stores the sorting value as given, without range checks. The bool result follows the
        /// same rule as the other int setters.
        /// </summary>
        public static bool SetHOPersonListSorting(int sorting)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.HOPersonListSorting = sorting;
                    settings.Save();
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

        public static bool GetDynamicTypeDisabled()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.DynamicTypeDisabled == 1;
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
        /// Writes 1 for true and 0 for false. Unlike most setters here, it logs the exception
        /// message through SSLogger instead of dropping it.
        /// </summary>
        public static void SetDynamicTypeDisabled(bool b)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.DynamicTypeDisabled = (b) ? 1 : 0;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
                SSLogger.Log(e.Message);
            }
        }

        /// <summary>
        /// Stores id exactly as given, null included. Exceptions are discarded.
        /// </summary>
        public static void SetSSOFacebookId(string id)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SSOFacebookID = id;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }
        
        /// <summary>
        /// Null has three possible causes here: a stored null, no row, or a failed read.
        /// </summary>
        public static string GetSSOFacebookId()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SSOFacebookID;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static void SetSSOAppleId(string id)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SSOAppleID = id;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }
        
        public static string GetSSOAppleId()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SSOAppleID;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The filter string is stored verbatim; its format is decided by the caller.
        /// </summary>
        public static void SetSelectedPersonActivityPersonFilters(string filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedPersonActivityPersonFilters = filters;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns the stored text unchanged, or null for a missing row or a failure.
        /// </summary>
        public static string GetSelectedPersonActivityPersonFilters()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SelectedPersonActivityPersonFilters;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Stored verbatim like the person filters; failures are discarded.
        /// </summary>
        public static void SetSelectedPersonActivityTypeFilters(string filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedPersonActivityTypeFilters = filters;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        public static string GetSelectedPersonActivityTypeFilters()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SelectedPersonActivityTypeFilters;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Stored verbatim in SelectedHOActivityFilters; failures are discarded.
        /// </summary>
        public static void SetSelectedHOActivityFilters(string filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedHOActivityFilters = filters;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        public static string GetSelectedHOActivityFilters()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SelectedHOActivityFilters;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static void SetSelectedHOTeamActivityFilters(string filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedHOTeamActivityFilters = filters;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        public static string GetSelectedHOTeamActivityFilters()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SelectedHOTeamActivityFilters;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static void SetSelectedFrontpagePersonActivityFilters(string filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedHOTeamActivityFilters = filters;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        public static string GetSelectedFrontpagePersonActivityFilters()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.SelectedHOTeamActivityFilters;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
        
        
        /// <summary>
        /// Serializes the array to JSON text with ToJson before storing it in the string column.
        /// </summary>
        public static void SetSelectedUserExercisesFilters(int[] filters)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.SelectedUserExercisesFilters = filters.ToJson();
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns null, not an empty array, when there is no row or when reading or parsing
        /// throws.
        /// </summary>
        public static int[] GetSelectedUserExercisesFilters()
        {
            try
            {
                int[] defval = new int[]{};
                
                var settings = GetFirst();
                if (settings != null)
                {
                    // The empty array is only the receiver through which FromJson parses the
                    // stored text.
                    return defval.FromJson(settings.SelectedUserExercisesFilters);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        
        /// <summary>
        /// The property is a bool, so it is stored directly, with no 1/0 mapping.
        /// </summary>
        public static void SetDidInteractWithUserMenuMainItemSelectionView(bool didIt)
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    settings.DidInteractWithUserMenuMainItemSelectionView = didIt;
                    settings.Save();
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns the stored bool, or false for a missing row or a failure.
        /// </summary>
        public static bool GetDidInteractWithUserMenuMainItemSelectionView()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return settings.DidInteractWithUserMenuMainItemSelectionView;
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

        public static int GetStoredBuildNumber()
        {
            return -1;
        }

        public static void SetStoredBuildNumber(int buildNumber)
        {
        }


        /// <summary>
        /// Writes the exact literal that GetDataEnvironment compares against for isLive.
        /// </summary>
        public static void SetDataEnvironmentLive()
        {
			try
			{
				var settings = GetFirst();
				if (settings != null)
				{
					settings.DataEnvironment = "live";
					settings.Save();
				}
			}
			catch (Exception e)
			{
			}
        }

        public static void SetDataEnvironmentTest()
        {
	        try
	        {
		        var settings = GetFirst();
		        if (settings != null)
		        {
			        settings.DataEnvironment = "test";
			        settings.Save();
		        }
	        }
	        catch (Exception e)
	        {
	        }
        }
        
        /// <summary>
        /// The first two flags are exact, case-sensitive comparisons, so "Live" matches neither.
        /// The third flag comes separately from HasVisibleCharacters on the stored text. A missing
        /// row or an exception gives (false, false, false).
        /// </summary>
        public static (bool isLive, bool isTest, bool isEnvironmentSet) GetDataEnvironment()
        {
            try
            {
                var settings = GetFirst();
                if (settings != null)
                {
                    return (settings.DataEnvironment == "live", settings.DataEnvironment == "test", settings.DataEnvironment.HasVisibleCharacters());
                }
                else
                {
                    return (false, false, false);
                }
            }
            catch (Exception e)
            {
                return (false, false, false);
            }
        }
        #endregion
    }
}
