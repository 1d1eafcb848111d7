/*
 * Requests Android runtime permissions and routes each result back to callbacks stored on one
 * shared instance. A Request overload checks the permissions, may first show an informational
 * dialog for external storage, and then asks the system under a request code. The activity must
 * pass its permission result to HandleOnRequestPermissionsResult, which matches that code, picks
 * the stored callback and clears the pending state. Because the code and callbacks live in fields,
 * one request is tracked at a time, and a new request replaces the pending one. Below API 23 every
 * permission counts as granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using static AndroidX.Core.App.ActivityCompat;
using Permission = Android.Content.PM.Permission;

namespace AlreTor.BLL.CurrentPlatform.Helpers
{
    public class PermissionHelper
    {
        #region Private Fields

        /// <summary>
        /// Holds the array from the first base request. While it is non-null, later base requests
        /// return early with no callback.
        /// </summary>
        private string[] basePermissions;

        private bool isRequestingBasePermissions;

        /// <summary>
        /// Request code of the pending request, sent to the system as its int value; results
        /// carrying any other code are ignored. CleanUp sets it back to Undefined, which is 0.
        /// </summary>
        private RequestCodes reqCode = RequestCodes.Undefined;

        /// <summary>
        /// grantedAction and deniedAction serve single-permission results, and grantResultsAction
        /// serves multi-permission results. CleanUp nulls all three.
        /// </summary>
        private Action grantedAction = null;

        private Action deniedAction = null;

        private Action<Permission[]> grantResultsAction = null;

        private static PermissionHelper instance;

        #endregion Private Fields

        #region Exported Fields

        /// <summary>
        /// Of these public default texts, only DefaultExternalStoragePermissionImportanceInfo is
        /// read in this class, as the fallback when Delegate supplies no text.
        /// </summary>
        public const string DefaultSinglePermissionRequestDeniedWarning = "Forespørgsel om tilladelse blev afvist!\n\nDette vil højst sandsynligt resultere i at app'en ikke fungerer efter hensigten!\n\nTryk 'Forespørg igen' hvis du ønsker at ombestemme dig.";

        public const string DefaultMultiplePermissionRequestDeniedWarning = "En el. flere forespørgsler om tilladelser blev afvist!\n\nDette vil højst sandsynligt resultere i at app'en ikke fungerer efter hensigten!\n\nTryk 'Forespørg igen' hvis du ønsker at ombestemme dig.";

        public const string DefaultPermissionRequestDeniedRetryButtonLabel = "Forespørg igen";

        public const string DefaultExternalStoragePermissionImportanceInfo = "Du vil om et kort øjeblik blive bedt om at give tilladelse til, at denne app får adgang til billeder, medier og filer på din enhed.\n\nEn række af appens kernefunktionerne behøver dette for at fungere.\n\nDet anbefales derfor at give denne tilladelse.";

        #endregion Exported Fields

        #region Singleton Instance

        /// <summary>
        /// Original Android Xamarin singleton. An alias for <see cref="Instance"/>.
        /// </summary>
        public static PermissionHelper GetInstance()
        {
            // Created on first access and reused afterwards, so every caller shares the
            // pending-request fields.
            if (instance == null)
            {
                instance = new PermissionHelper();
            }

            return instance;
        }

        public static PermissionHelper Instance => GetInstance();

        #endregion Singleton Instance

        #region Privet API

        /// <summary>
        /// Resets the pending request to none. Every call comes before a callback runs, so a
        /// callback that starts a new request keeps the state it sets.
        /// </summary>
        private void CleanUp()
        {
            grantedAction = null;
            deniedAction = null;
            grantResultsAction = null;
            reqCode = RequestCodes.Undefined;
        }
        #endregion Privet API

        #region Delegate

        /// <summary>
        /// Recomendet that this is set when at first (or as close to the beginning as possible) when the application starts.
        /// </summary>
        public AlreTor.BLL.CurrentPlatform.Delegates.PermissionHelperDelegate Delegate { get; set; }


        #endregion Delegate

        /// <summary>
        /// Clears the stored base permissions.
        /// </summary>
        public void ClearBasePermissions()
        {
            // After this, the next Request with isBasePermissions true goes through the checks
            // again instead of returning early.
            this.basePermissions = null;
        }

        #region Request

        /// <summary>
        /// Asks the system only for permissions not yet granted, all in one request under
        /// MultiplePermissions. HandleOnRequestPermissionsResult later passes the system's result
        /// array, in the order of the missing permissions, to grantResultsAction.
        /// </summary>
        public void Request(Activity activity, string[] permissions, Action<Permission[]> grantResultsAction, Action deniedAction, bool isBasePermissions)
        {
            isRequestingBasePermissions = isBasePermissions;

            // Base permissions are requested once. The first base call stores its array, and later
            // base calls return before any callback is stored or invoked.
            if (isRequestingBasePermissions)
            {
                if (this.basePermissions != null)
                {
                    return;
                }

                this.basePermissions = permissions;
            }

            this.grantResultsAction = grantResultsAction;
            this.deniedAction = deniedAction;

            var permissionsNeeded = new List<Tuple<string, bool>>();

            var shouldShowAnyRationale = false;

            // Each tuple pairs a permission that is not yet granted with the system's rationale
            // flag for it. Granted permissions are left out, so the system is asked only for
            // missing ones.
            permissions.ForEachIfNotNull(x =>
            {
                var shouldShowRequestPermissionRationale = false;

                if (!HasPermission(activity, x, out shouldShowRequestPermissionRationale))
                {
                    permissionsNeeded.Add(Tuple.Create(x, shouldShowRequestPermissionRationale));
                }

                shouldShowAnyRationale |= shouldShowRequestPermissionRationale;
            });

            var rationaleMessage = shouldShowAnyRationale ? "For at fungere efter hensigten kræver denne app tilladelse til at anvende følgende:" : null;

            var displayStorageWarning = false;

            if (permissionsNeeded.NotNullAndAny())
            {
                permissionsNeeded.ForEach(x =>
                {
                    if (x.Item2)
                    {
                        rationaleMessage += string.Format("{0} - {1}", System.Environment.NewLine, GetPermissionDisplayTitle(x.Item1, out displayStorageWarning));
                    }
                });

                // When a missing permission is a storage one, the info dialog comes first unless
                // the delegate reports it was already shown. With no Delegate the dialog appears
                // on every such request, since nothing records it. Two of the dialog callbacks
                // send the same system request; the middle one is empty, and if it runs, nothing
                // is requested and the pending callbacks stay set.
                if (permissionsNeeded.Exists(y =>  y.Item1 == Android.Manifest.Permission.WriteExternalStorage || y.Item1 == Android.Manifest.Permission.ReadExternalStorage))
                {
                    if (Delegate == null || !Delegate.GetDidDisplayExternalStoragePermissionInfo())
                    {
                        AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils.ShowConfirmation(activity, "Info", Delegate?.GetExternalStoragePermissionImportanceInfo() ?? DefaultExternalStoragePermissionImportanceInfo, "Fortsæt", null, dialog =>
                        {
                            reqCode = RequestCodes.MultiplePermissions;
                            AndroidX.Core.App.ActivityCompat.RequestPermissions(activity, permissionsNeeded.Select(x => x.Item1).ToArray(), (int)reqCode);
                        },
                        dialog => { }, dialog =>
                        {
                            reqCode = RequestCodes.MultiplePermissions;
                            AndroidX.Core.App.ActivityCompat.RequestPermissions(activity, permissionsNeeded.Select(x => x.Item1).ToArray(), (int)reqCode);
                        }

                        );

                        // The shown flag is recorded as soon as the dialog opens, before the user
                        // responds. The method then returns, so the system request is sent only
                        // from the dialog callbacks.
                        Delegate?.SetDidDisplayExternalStoragePermissionInfo(true);

                        return;
                    }
                }

                // Reached when no storage permission is missing or the info dialog was shown
                // before. The missing permissions are requested at once.
                reqCode = RequestCodes.MultiplePermissions;

                AndroidX.Core.App.ActivityCompat.RequestPermissions(activity, permissionsNeeded.Select(x => x.Item1).ToArray(), (int)reqCode);
            }
            else
            {
                CleanUp();

                // This is the parameter, not the field that CleanUp just cleared, so the caller
                // still gets its callback. It receives null instead of a result array because
                // nothing was requested.
                if (grantResultsAction != null)
                {
                    grantResultsAction(null);
                }
            }
        }

        /// <summary>
        /// Request the specified activity, permission, rationaleDialogMessage, requestCode, grantedAction and deniedAction.
        /// </summary>
        /// <returns>The request.</returns>
        /// <param name="activity">Activity.</param>
        /// <param name="permission">Permission.</param>
        /// <param name="rationaleDialogMessage">Rationale dialog message.</param>
        /// <param name="requestCode">Request code.</param>
        /// <param name="grantedAction">Granted action.</param>
        /// <param name="deniedAction">Denied action.</param>
        public void Request(Activity activity, string permission, string rationaleDialogMessage, RequestCodes requestCode, Action grantedAction, Action deniedAction)
        {
            Request(activity, permission, rationaleDialogMessage, "Forespørgsel", requestCode, grantedAction, deniedAction);
        }

        /// <summary>
        /// Request the specified activity, permission, rationaleDialogMessage, rationaleDialogCaption, requestCode, grantedAction and deniedAction.
        /// </summary>
        /// <returns>The request.</returns>
        /// <param name="activity">Activity.</param>
        /// <param name="permission">Permission.</param>
        /// <param name="rationaleDialogMessage">Rationale dialog message.</param>
        /// <param name="rationaleDialogCaption">Rationale dialog caption.</param>
        /// <param name="requestCode">Request code.</param>
        /// <param name="grantedAction">Granted action.</param>
        /// <param name="deniedAction">Denied action.</param>
        public void Request(Activity activity, string permission, string rationaleDialogMessage, string rationaleDialogCaption, RequestCodes requestCode, Action grantedAction, Action deniedAction)
        {
            // The code and callbacks are stored before the check because the system result arrives
            // later through HandleOnRequestPermissionsResult and is matched against reqCode. An
            // already granted permission runs grantedAction at once.
            this.reqCode = requestCode;
            this.grantedAction = grantedAction;
            this.deniedAction = deniedAction;

            bool shouldShowRequestPermissionRationale;

            if (HasPermission(activity, permission, out shouldShowRequestPermissionRationale))
            {
                CleanUp();

                if (grantedAction != null)
                {
                    grantedAction();
                }
            }
            else
            {
                // In this single-permission path, storage permissions always show the info dialog
                // first. The delegate's shown flag is not consulted, unlike in the
                // multi-permission Request.
                if (permission == Android.Manifest.Permission.WriteExternalStorage || permission == Android.Manifest.Permission.ReadExternalStorage)
                {
                    AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils.ShowConfirmation(activity, "Info", Delegate?.GetExternalStoragePermissionImportanceInfo() ?? DefaultExternalStoragePermissionImportanceInfo, "Fortsæt", null, dialog => 
                    {
                        Request(activity, permission, requestCode);
                    }, 
                    dialog => { }, dialog =>
                    {
                        Request(activity, permission, requestCode);
                    }

                    );

                }
                else
                {

                    Request(activity, permission, requestCode);
                }
            }

        }

        /// <summary>
        /// Sends a one-permission system request under the caller's code; for example,
        /// RequestCodes.Camera goes out as 2.
        /// </summary>
        private void Request(Activity activity, string permission, RequestCodes requestCode)
        {
            AndroidX.Core.App.ActivityCompat.RequestPermissions(activity, new string[] { permission }, (int)requestCode);
        }

        #endregion Request

        #region HandleOnRequestPermissionsResult

        /// <summary>
        /// Must be called from the activity's permission-result callback. Results are ignored
        /// unless the code matches the pending one and at least one result is present. A
        /// multi-permission request, or any result with more than one entry, passes the whole array
        /// on, while a single result picks deniedAction or grantedAction.
        /// </summary>
        public void HandleOnRequestPermissionsResult(Activity activity, int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == (int)this.reqCode && grantResults != null && grantResults.Length > 0)
            {
                if (this.reqCode == RequestCodes.MultiplePermissions || grantResults.Length > 1)
                {
                    // Callbacks are copied to locals before CleanUp so they can still be invoked
                    // after the fields are cleared.
                    var pendingGrantResultsAction = grantResultsAction;

                    CleanUp();

                    if (pendingGrantResultsAction != null)
                    {
                        pendingGrantResultsAction(grantResults);
                    }
                }
                else
                {
                    var pendingDeniedAction = deniedAction;
                    var pendingGrantedAction = grantedAction;

                    CleanUp();

                    // Android's Permission.Denied is -1 and Granted is 0, so a negative value
                    // means the request was denied.
                    if ((int)grantResults[0] < 0)
                    {
                        if (pendingDeniedAction != null)
                        {
                            pendingDeniedAction();
                        }

                    }
                    else
                    {
                        if (pendingGrantedAction != null)
                        {
                            pendingGrantedAction();
                        }
                    }
                }
            }
        }

        #endregion HandleOnRequestPermissionsResult

        #region Has Permission

        /// <summary>
        /// Public check for callers. Unlike the private overload, it does not query the rationale
        /// flag.
        /// </summary>
        public bool HasPermission(Activity activity, string permission)
        {
            //From Android 6.0 (API 23) onwards permissions are requested at runtime on an as needed basis, rather than at first install, so we'll default to just returning true if previous API.
            if (Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.M)
            {
                return true;
            }

            return AndroidX.Core.Content.ContextCompat.CheckSelfPermission(activity, permission) == Android.Content.PM.Permission.Granted;
        }

        /// <summary>
        /// Also reports whether the system suggests showing a rationale. Below API 23 the flag
        /// stays false alongside the true result.
        /// </summary>
        private bool HasPermission(Activity activity, string permission, out bool shouldShowRequestPermissionRationale)
        {
            shouldShowRequestPermissionRationale = false;

            //From Android 6.0 (API 23) onwards permissions are requested at runtime on an as needed basis, rather than at first install, so we'll default to just returning true if previous API.
            if (Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.M)
            {
                return true;
            }

            var hasPermission = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(activity, permission) == Android.Content.PM.Permission.Granted;

            shouldShowRequestPermissionRationale = AndroidX.Core.App.ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission);

            return hasPermission;
        }

        /// <summary>
        /// Short display name used in the rationale list. Storage permissions also set
        /// displayStorageWarning, and any permission not listed returns null.
        /// </summary>
        private string GetPermissionDisplayTitle(string manifestPermission, out bool displayStorageWarning)
        {
            displayStorageWarning = false;

            switch (manifestPermission)
            {
                case Android.Manifest.Permission.Camera:
                    return "Kamera";

                case Android.Manifest.Permission.WriteExternalStorage:
                case Android.Manifest.Permission.ReadExternalStorage:
                    displayStorageWarning = true;
                    return "Eksternt lager";

                case Android.Manifest.Permission.AccessFineLocation:
                case Android.Manifest.Permission.AccessCoarseLocation:
                    return "GPS";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a full sentence whose opening names the app when Delegate supplies a name and
        /// uses a generic opening otherwise. Permissions not listed return null even though a
        /// prefix was built.
        /// </summary>
        public string GetPermissionRationale(string manifestPermission)
        {
            var appName = Delegate?.GetAppName();
            var prefix = appName == null ? "Der anmodes " : $"'{appName}' anmoder ";

            switch (manifestPermission)
            {
                case Android.Manifest.Permission.Camera:
                    return prefix + "om tilladelse til at anvende enhedens kamera.";

                case Android.Manifest.Permission.WriteExternalStorage:
                case Android.Manifest.Permission.ReadExternalStorage:
                    return prefix + "om tilladelse til at anvende enhedens eksterne lager.";

                case Android.Manifest.Permission.AccessFineLocation:
                case Android.Manifest.Permission.AccessCoarseLocation:
                    return prefix + "om tilladelse til at anvende enhedens GPS.";

                default:
                    return null;
            }
        }

        #endregion Has Permission

        /// <summary>
        /// Values become the int request codes sent to the system: Undefined 0, MultiplePermissions
        /// 1, Camera 2, Location 3 and ExternalStorage 4.
        /// </summary>
        public enum RequestCodes
        {
            Undefined,

            MultiplePermissions,

            Camera,

            Location,

            ExternalStorage
        }
    }
}
