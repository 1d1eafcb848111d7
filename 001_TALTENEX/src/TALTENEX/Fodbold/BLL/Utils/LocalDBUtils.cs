/*
 * Prepares the local SQLite database at startup: it names the file, initialises tables for the
 * listed entity types and seeds one CoreSettings row when none exists. The bool returned by
 * DB.Init is stored as GlobalApp.Instance.IsFirstRun, which UpdateDeviceToken sends to the server
 * and a successful device update clears.
 */
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.LocalDB.SQLite;
using System;
using System.Linq;
using SessionLog = TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.SessionLog;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class LocalDBUtils
	{

        public static void InitDB()
        {
			DB.SetDbFileName("TALTENEXFodbold.sqlite");
            GlobalApp.Instance.IsFirstRun = DB.Init(typeof(CoreSettings),
                                                                        typeof(NewsFeedSubscription),
                                                                        typeof(SessionLog),
                                                                        typeof(UserAccount),
                                                                        typeof(UserType),
                                                                        typeof(FacebookUser),
                                                                        typeof(LiveScoreLocalStore),
                                                                        typeof(Tutorial),
                                                                        typeof(SystemMessage),
                                                                        typeof(HOActivityTaskTracking));

            var settings = CoreSettings.GetAll();
            // Seeding happens only when GetAll returns null or no rows, so an existing row and its
            // saved token carry over to later starts.
            if (settings == null || !settings.Any())
            {

                // The token stays a random GUID until a device update replaces it. The replacement
                // id joins a second GUID and the current tick count with a dash.
                var model = new CoreSettings {
					NotificationToken = Guid.NewGuid().ToString(),
					MacReplacementID = $"{Guid.NewGuid()}-{DateTime.Now.Ticks}"
				};

                model.Save();
            }
        }
	}
}
