/*
 * Acts as the Android application object for the football app. It gives two shared libraries their
 * platform resources through two nested delegate objects, and sets up global services once, when
 * the first activity is created. Startup then runs as a chain of calls. A "ConnectivityScopeReady"
 * message calls StepInitialization, which calls InitFCM and then CheckFCMToken. That sends a
 * device token through UpdateDeviceToken, whose completion callback stores any new tutorials and
 * calls StepInitialization again so LaunchTutorialsIfPending can show them. Base permissions are
 * asked separately, when the main feed host activity is created. Notification intents buffered by
 * the notification delegate are handled on the next activity resume.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Maps;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.FileIO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Localization;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.GoogleMaps;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.Tutorial;
using ReactiveUI;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Navigation;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Messaging;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Payment;
using AlreTor.BLL.Utilities;
using Environment = System.Environment;

namespace TALTENEX.Fodbold.Droid
{
    /// <summary>
    /// Android builds this object from the JNI handle constructor before any activity exists. Its
    /// static properties read CurrentActivity, so they only give results while an activity is
    /// tracked.
    /// </summary>
    [Application]
    public class App : SSApplication
    {
        /// <summary>
        /// Resource provider assigned to SSLib.AppResources during first-activity setup. Most
        /// members turn a resource name into an id through Application.Context lookups, and
        /// GetImageDrawable treats any id of zero or below as "not found".
        /// </summary>
        public class AlreTorLibraryDelegate : AppResourceDelegate
        {
            /// <summary>
            /// Cached theme resource id, where 0 means not yet resolved. If the theme attribute
            /// itself resolves to 0, the lookup simply runs again on the next call.
            /// </summary>
            int _touchTouchVisualEffectRes;

            public override AlreTor.BLL.Sys.Version.ApplicationRunmode GetApplicationRunmode()
            {
                return GlobalApp.AppRunmode;
            }

            public override Context GetApplicationContext()
            {
                return Application.Context;
            }

            public override Activity GetCurrentAppActivity()
            {
                return CurrentActivity;
            }

            public override DisplayMetrics GetDisplayMetrics()
            {
                return DisplayHelper.SharedInstance.Metrics;
            }

            public override int GetLayoutResource(string name)
            {
                return Application.Context.GetLayoutResourceIdentifier(name);
            }

            public override int GetIdResource(string name)
            {
                return Application.Context.GetIdResourceIdentifier(name);
            }

            public override int GetImageResource(string name)
            {
                return Application.Context.GetDrawableResourceIdentifier(name);
            }

            public override int GetAnimResource(string name)
            {
                return Application.Context.GetAnimResourceIdentifier(name);
            }

            public override int GetStyleResource(string name)
            {
                return Application.Context.GetStyleResourceIdentifier(name);
            }

            /// <summary>
            /// Only VisualAppearance.Light picks the light wheel; every other appearance value
            /// falls through to the dark one.
            /// </summary>
            public override int GetProgressWheelAnimResource(VisualAppearance appearance)
            {
                if (appearance == VisualAppearance.Light)
                    return Resource.Animation.SSProgressWheelLight;
                else
                    return Resource.Animation.SSProgressWheelDark;
            }

            public override string GetGoogleMapsApiKey()
            {
                return ApiKeys.GoogleMapsAndroidApiKey;
            }

            /// <summary>
            /// An int is applied as a resource id. A string is resolved by name through
            /// GetImageDrawable, so an unknown name sets a null drawable and clears the view. An
            /// argument of any other type, including null, leaves the view untouched.
            /// </summary>
            public override void SetImageFromResource(ImageView imageView, object resIdOrName)
            {
                if (resIdOrName is int)
                {
                    var resId = (int)resIdOrName;
                    imageView.SetImageResource(resId);
                }
                else if (resIdOrName is string)
                {
                    var resName = resIdOrName as string;

                    imageView.SetImageDrawable(GetImageDrawable(resName));
                }
            }

            /// <summary>
            /// Sets the image through the overload above first, then tints the view, so the tint is
            /// applied to whatever image that call left in place.
            /// </summary>
            public override void SetImageFromResource(ImageView imageView, object resIdOrName, Android.Graphics.Color tintColor)
            {
                SetImageFromResource(imageView, resIdOrName);

                imageView.Tint(tintColor);
            }

            /// <summary>
            /// Always uses the same forward-arrow drawable, tinted with the app's CTA red from
            /// StyleManager, whatever item is selected.
            /// </summary>
            public override void SetBottomSheetSelectedItemIconImageResource(ImageView imageView)
            {
                imageView.SetImageResource(Resource.Drawable.ForwardArrow_20x36);
                imageView.Tint(StyleManager.AppColor.CtaRed.Color);
            }

            public override void SetImage(ImageView imageView, string url)
            {
                imageView.SetImage(url.ToUri());
            }

            /// <summary>
            /// Resolves the name twice: once to test for a positive id and once to load it. Callers
            /// must expect null when the name matches no drawable.
            /// </summary>
            public override Drawable GetImageDrawable(string resName)
            {
                if (GetImageResource(resName) > 0)
                {
                    return AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, GetImageResource(resName));
                }

                return null;
            }

            /// <summary>
            /// Resolves the theme's selectableItemBackground attribute against the application
            /// context on the first call only. GetResourceId falls back to 0 when the attribute is
            /// missing, which leaves the cache empty.
            /// </summary>
            public override int GetTouchTouchVisualEffectResource()
            {
                if (_touchTouchVisualEffectRes == 0)
                {
                    int[] attrs = new int[] { Android.Resource.Attribute.SelectableItemBackground };
                    TypedArray array = Application.Context.ObtainStyledAttributes(attrs);

                    _touchTouchVisualEffectRes = array.GetResourceId(0, 0);
                }

                return _touchTouchVisualEffectRes;
            }

            /// <summary>
            /// Loads the drawable on every call from the cached id that
            /// GetTouchTouchVisualEffectResource provides.
            /// </summary>
            public override Drawable GetTouchTouchVisualEffectDrawable()
            {
                return AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, GetTouchTouchVisualEffectResource());
            }

            /// <summary>
            /// Converts the weight by enum name with ToEnum and asks Lib.AppResources for the font.
            /// It therefore depends on the Fodbold delegate being assigned, which first-activity
            /// setup does on the line before this delegate is assigned.
            /// </summary>
            public override Typeface GetAppFont(SystemFontWeight weight)
            {
                return Lib.AppResources.GetFont(weight.ToEnum<MontserratFontWeight>());
            }

            public override string GetTextResource(string identifier)
            {
                return TXT.Get(identifier);
            }

            /// <summary>
            /// These image members return drawable names rather than ids. The library resolves the
            /// names itself, so each one must match a drawable resource name exactly.
            /// </summary>
            public override string GetSSHudSpinnerImageResource()
            {
                return "Ball_50";
            }

            public override string GetDialogSuccessImageResource()
            {
                return "SSHud_Success";
            }

            public override string GetDialogErrorImageResource()
            {
                return "SSHud_Error";
            }

            public override string GetDialogWarningImageResource()
            {
                return "SSHud_Warning";
            }

            public override string GetLoadingActivitySpinnerImageResource()
            {
                return "Ball_50";
            }

            public override AlreTor.BLL.Geometry.Size GetLoadingActivitySpinnerSize()
            {
                // 40 is converted to device pixels with the Px extension and used for both sides
                // of the spinner size.
                return new AlreTor.BLL.Geometry.Size(40.Px());
            }

            public override System.Net.NetworkCredential GetHttpAuthRequestCredentials()
            {
                return Config.GetCredentials();
            }

            public override SSMenuControlTabBarItemSelectionMarker GetSSMenuControlTabBarItemSelectionMarker()
            {
                return SSMenuControlTabBarItemSelectionMarker.Stroke;
            }

            /// <summary>
            /// Appends ".provider" to the bundle identifier; for example, "x.y" gives
            /// "x.y.provider".
            /// </summary>
            public override string GetFileProviderAuthority()
            {
                return Global.AppVersion.BundleIdentifier + ".provider";
            }

            /// <summary>
            /// Every weight maps to the same family name; the weight only matters for font files,
            /// as in GetHtmlFontFaceCSS.
            /// </summary>
            public override string GetAppFontFamilyName(SystemFontWeight weight)
            {
                return "Montserrat";
            }

            public override string GetHtmlFontFaceCSS()
            {
                string fontFamilyName = GetAppFontFamilyName(SystemFontWeight.Regular);
                string fontFaceStr = "@font-face { font-family: '" + fontFamilyName + "'; src: url('" + fontFamilyName + "-Regular.ttf'); }";
                string bodyStr = "body { font-family: '" + fontFamilyName + "'; font-size: " + GetHtmlBodyFontSize() + " }";

                return "<style type='text/css'>" + fontFaceStr + " " + bodyStr + "</style>";
            }

            public override bool IsAppDeepLink(string url)
            {
                return DeepLinkUtils.IsAppDeepLink(url);
            }

            public override IAnimatedImageView GetAnimatedImageView()
            {
                return new SSImageViewCompatLayout(Application.Context);
            }

            public override string GetSSVideoPlayCenterImageResource()
            {
                return "VideoPlay_80";
            }

            public override Drawable GetSSVideoPlayCenterImage()
            {
                return GetImageDrawable(GetSSVideoPlayCenterImageResource());
            }

            public override string GetSSVideoPauseCenterImageResource()
            {
                return "VideoPause_80";
            }

            public override Drawable GetSSVideoPauseCenterImage()
            {
                return GetImageDrawable(GetSSVideoPauseCenterImageResource());
            }

            public override string GetSSVideoPlayerPlaceholderImageResource(string videoPath)
            {
                return base.GetSSVideoPlayerPlaceholderImageResource(videoPath);
            }

            /// <summary>
            /// Video paths recognised by CommonVideoUtils.IsVeoVideoUrl get the "VeoTileImage"
            /// drawable; all other paths fall back to the base placeholder.
            /// </summary>
            public override Drawable GetSSVideoPlayerPlaceholderImage(string videoPath)
            {
                if (CommonVideoUtils.IsVeoVideoUrl(videoPath))
                    return GetImageDrawable("VeoTileImage");
                else
                    return base.GetSSVideoPlayerPlaceholderImage(videoPath);
            }

            public override int GetSSMenuControlTabBarItemSelectionStrokeThickness()
            {
                return 2.Px();
            }

            /// <summary>
            /// Timeout in milliseconds, chosen by API method path. "Menu/GetUserMenuMainItem" and
            /// "Booking/GetTransferredPlayerBooking" get 30000 (30 s); any other path, such as
            /// "Menu/Other", gets 10000 (10 s). The match is exact and case-sensitive.
            /// </summary>
            public override double GetServiceProxyTimeoutMilliseconds(string apiMethod)
            {
                double timeout;
                switch (apiMethod)
                {
                    case "Menu/GetUserMenuMainItem":
                    case "Booking/GetTransferredPlayerBooking":
                        timeout = 30000;
                        break;
                    default:
                        timeout = 10000;
                        break;
                }

                return timeout;
            }

            public override AlreTor.BLL.Sys.Version GetFacebookGraphApiTargetVersion()
            {
                return GlobalApp.FacebookGraphApiTargetVersion;
            }

            public override string GetSelfHostedYoutubeVideoFrameUrl(string youtubeUrl)
            {
                return YouTubeVideoUtils.SelfHostedYoutubeVideoFrameUrl(youtubeUrl);
            }
        }

        /// <summary>
        /// Resource and app-state provider assigned to Lib.AppResources during first-activity
        /// setup. Beyond resources, it exposes device and user identity, fonts, navigation to root,
        /// and the MobilePay return handling.
        /// </summary>
        class FodboldAppLibraryDelegate : FodboldAppResourceDelegate
        {
            /// <summary>
            /// Same lazy cache as in AlreTorLibraryDelegate, where 0 means unresolved. This class
            /// keeps its own copy.
            /// </summary>
            int _touchTouchVisualEffectRes;

            public override Context GetApplicationContext()
            {
                return Application.Context;
            }

            /// <summary>
            /// Builds a new Device on each call, with its ID read from CoreSettings. GetDeviceID
            /// goes through this method, so it reads CoreSettings every time too.
            /// </summary>
            public override Device GetDevice()
            {
                return new Device { ID = CoreSettings.GetDeviceID() };
            }

            public override int GetDeviceID()
            {
                return GetDevice().ID;
            }

            /// <summary>
            /// Returns Android's Settings.Secure ANDROID_ID for the application's content resolver.
            /// UpdateDeviceToken replaces any ':' in it with '-' before sending.
            /// </summary>
            public override string GetPhoneID()
            {
                return Android.Provider.Settings.Secure.GetString(GetApplicationContext().ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            }

            public override int GetProfileDummyImageRes()
            {
                return Application.Context.GetDrawableResourceIdentifier("ProfileImageDummy");
            }

            public override int GetClubLogoDummyImageRes()
            {
                return Application.Context.GetDrawableResourceIdentifier("ClubLogoDummy");
            }

            public override Drawable GetClubLogoDummyImageDrw()
            {
                return GetImageDrawable("ClubLogoDummy");
            }

            public override int GetLayoutResource(string name)
            {
                return Application.Context.GetLayoutResourceIdentifier(name);
            }

            public override int GetIdResource(string name)
            {
                return Application.Context.GetIdResourceIdentifier(name);
            }

            public override int GetImageResource(string name)
            {
                return Application.Context.GetDrawableResourceIdentifier(name);
            }

            public override Drawable GetImageDrawable(string resName)
            {
                if (GetImageResource(resName) > 0)
                {
                    return AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, GetImageResource(resName));
                }

                return null;
            }

            /// <summary>
            /// Returns 0 when ReadUserAndPerson reports failure, so 0 doubles as "no signed-in
            /// user"; GetCurrentPersonID below follows the same rule.
            /// </summary>
            public override int GetCurrentUserID()
            {
                UserAccount.ReadUserAndPerson(out var userID, out _, out var success);
                if (success)
                    return userID;
                else
                    return 0;
            }

            public override long GetCurrentPersonID()
            {
                UserAccount.ReadUserAndPerson(out _, out var personID, out var success);
                if (success)
                    return personID;
                else
                    return 0;
            }

            public override Typeface GetFont(MontserratFontWeight weight)
            {
                return GetFont(weight, false);
            }

            /// <summary>
            /// Eight weights choose between an upright and an italic Montserrat face by the flag.
            /// Regular and Italic ignore the flag, and any other enum value returns null.
            /// </summary>
            public override Typeface GetFont(MontserratFontWeight weight, bool italic)
            {
                switch (weight)
                {
                    case MontserratFontWeight.Black:
                        if (!italic)
                            return TypefaceHelper.MontserratBlack(Application.Context);
                        else
                            return TypefaceHelper.MontserratBlackItalic(Application.Context);
                    case MontserratFontWeight.Bold:
                        if (!italic)
                            return TypefaceHelper.MontserratBold(Application.Context);
                        else
                            return TypefaceHelper.MontserratBoldItalic(Application.Context);
                    case MontserratFontWeight.ExtraBold:
                        if (!italic)
                            return TypefaceHelper.MontserratExtraBold(Application.Context);
                        else
                            return TypefaceHelper.MontserratExtraBoldItalic(Application.Context);
                    case MontserratFontWeight.ExtraLight:
                        if (!italic)
                            return TypefaceHelper.MontserratExtraLight(Application.Context);
                        else
                            return TypefaceHelper.MontserratExtraLightItalic(Application.Context);
                    case MontserratFontWeight.Light:
                        if (!italic)
                            return TypefaceHelper.MontserratLight(Application.Context);
                        else
                            return TypefaceHelper.MontserratLightItalic(Application.Context);
                    case MontserratFontWeight.Medium:
                        if (!italic)
                            return TypefaceHelper.MontserratMedium(Application.Context);
                        else
                            return TypefaceHelper.MontserratMediumItalic(Application.Context);
                    case MontserratFontWeight.SemiBold:
                        if (!italic)
                            return TypefaceHelper.MontserratSemiBold(Application.Context);
                        else
                            return TypefaceHelper.MontserratSemiBoldItalic(Application.Context);
                    case MontserratFontWeight.Thin:
                        if (!italic)
                            return TypefaceHelper.MontserratThin(Application.Context);
                        else
                            return TypefaceHelper.MontserratThinItalic(Application.Context);

                    case MontserratFontWeight.Regular:
                        return TypefaceHelper.MontserratRegular(Application.Context);

                    case MontserratFontWeight.Italic:
                        return TypefaceHelper.MontserratItalic(Application.Context);
                }

                return null;
            }

            public override SystemUnit GetSystemUnit()
            {
                return new SystemUnit(SystemUnit.Units.FodboldApp);
            }

            /// <summary>
            /// Converts the weight by enum name with ToEnum, then uses the non-italic GetFont
            /// overload.
            /// </summary>
            public override Typeface GetAppFont(SystemFontWeight weight)
            {
                return GetFont(weight.ToEnum<MontserratFontWeight>());
            }

            public override int GetTouchTouchVisualEffectResource()
            {
                if (_touchTouchVisualEffectRes == 0)
                {
                    int[] attrs = new int[] { Android.Resource.Attribute.SelectableItemBackground };
                    TypedArray array = Application.Context.ObtainStyledAttributes(attrs);

                    _touchTouchVisualEffectRes = array.GetResourceId(0, 0);
                }

                return _touchTouchVisualEffectRes;
            }

            public override Drawable GetTouchTouchVisualEffectDrawable()
            {
                return AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, GetTouchTouchVisualEffectResource());
            }

            /// <summary>
            /// Tab bar text always uses the Light weight, without italics.
            /// </summary>
            public override Typeface GetTabBarFont()
            {
                return GetFont(MontserratFontWeight.Light);
            }

            public override bool LocationServicesEnabled()
            {
                return GlobalApp.Instance.LocationManager.ServicesEnabled;
            }

            /// <summary>
            /// Null when no visible page fragment is tagged "_PageFragment_" in the current
            /// FragmentHostActivity.
            /// </summary>
            public override ViewModelBase GetCurrentPageViewModel()
            {
                return App.CurrentPageFragment?.BaseViewModel;
            }

            public override void NavigateToRoot()
            {
                NavigationUtils.PopToRoot(Application.Context);
            }

            /// <summary>
            /// Returns false unless the current page is an IMobilePayController that has
            /// HandleMobilePay set and a pending MobilePay session exists. Otherwise it completes
            /// the session, marks the controller done, pops the page, runs OnProcessed with the
            /// session identifier and only then removes the session, so the callback runs while the
            /// session is still registered.
            /// </summary>
            public override bool HandleMobilePayCallback()
            {
                var controller = App.ActiveMobilePayController;
                if (controller == null || !controller.HandleMobilePay)
                    return false;

                var paymentManager = PaymentManager.Instance;
                // A null ActiveSessions list, or no session that is both MobilePay and pending,
                // leaves session null, and the check below returns false.
                var session = paymentManager.ActiveSessions?.FirstOrDefault(x => x.Request.HandleMobilePay && x.IsPending);
                if (session?.Request == null)
                    return false;

                SSLogger.Log("PAYMENT ## Completed from MobilePay callback");

                session.Complete();
                controller.PaymentComplete = true;

                NavigationUtils.Pop();

                session.Request.OnProcessed?.Invoke(session.Identifier);
                paymentManager.RemoveSession(session.Identifier);

                return true;
            }
        }

        /// <summary>
        /// Set only when Global.IsDevDebug is true at first-activity setup; otherwise it stays
        /// null.
        /// </summary>
        IDisposable _serviceProxyMessageListener;
        /// <summary>
        /// Disposed from inside its own handler, so only the first "ConnectivityScopeReady" message
        /// starts the initialization chain.
        /// </summary>
        IDisposable _connectivityScopeReadyListener;

        /// <summary>
        /// Set at the very start of InitFCM, before any token work. Later StepInitialization calls
        /// therefore go to the tutorial branch instead of starting FCM again.
        /// </summary>
        bool _didInitFCM;
        /// <summary>
        /// Keeps PokeFCMServer from starting more than one token-refresh task in this process.
        /// </summary>
        bool _didPokeFCMServer;
        /// <summary>
        /// Tutorials from the device-token response that are not yet stored locally;
        /// LaunchTutorialsIfPending clears this just before launching them.
        /// </summary>
        List<TutorialUrlDTO> _pendingTutorials;

        /// <summary>
        /// Looks in the current FragmentHostActivity for the fragment tagged "_PageFragment_". It
        /// returns the fragment only if it is a FragmentBase and currently visible; otherwise it
        /// returns null.
        /// </summary>
        public static FragmentBase CurrentPageFragment
        {
            get
            {
                if (CurrentActivity is FragmentHostActivity activity)
                {
                    if (activity.SupportFragmentManager.FindFragmentByTag("_PageFragment_") is FragmentBase fragment &&
                       fragment.IsVisible
                   )
                    {
                        return fragment;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same tag as CurrentPageFragment but has no visibility check, so a hidden page
        /// fragment can still be returned if it implements IMobilePayController.
        /// </summary>
        public static IMobilePayController ActiveMobilePayController
        {
            get
            {
                if (CurrentActivity is FragmentHostActivity activity)
                {
                    if (activity.SupportFragmentManager.FindFragmentByTag("_PageFragment_") is IMobilePayController fragment)
                    {
                        return fragment;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// True only when a visible page fragment exists, has a UIFeatures list, and that list has
        /// FloatingMenu or NestedFloatingMenu.
        /// </summary>
        public static bool IsFloatingMenuOnCurrentPage
        {
            get
            {
                return CurrentPageFragment != null && CurrentPageFragment.UIFeatures != null &&
                        (CurrentPageFragment.UIFeatures.Contains(UIFeature.FloatingMenu) ||
                         CurrentPageFragment.UIFeatures.Contains(UIFeature.NestedFloatingMenu));
            }
        }

        /// <summary>
        /// Needs both the base-permission flag, set when AskBasePermissions starts, and the FCM
        /// flag. Until both are set, each StepInitialization call does more work.
        /// </summary>
        public bool InitializationComplete
        {
            get
            {
                return PermissionsUtils.DidInitBasePermissions && _didInitFCM;
            }
        }

        public static bool IsRestarting { get; set; }

        #region App bundle info

        public static string BundleIdentifier => Application.Context.PackageName;

        #endregion

        static Handler PersonValidationPromptQueuedCall { get; set; }

        /// <summary>
        /// Runs before OnCreate and sets the key BundleExtensions uses for saved instance state.
        /// </summary>
        public App(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip)
        {
            BundleExtensions.SavedInstanceStateSavedKey = "fodbold2_saved_instance_state";
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // On login, the flag is persisted first and only then is the main menu asked to
            // reload.
            MessageBus.Current
                .Listen<bool>("LocalUser_LoggedIn")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
            {
                StorageUtils.SharedPreferences.WriteLocalUserLoggedIn(true);

                MessageBus.Current.SendMessage(true, "ReloadMainMenu");
            });

            // On logout, the flag is persisted and the menu reload is requested, then Facebook is
            // logged out and the local FacebookUser table is cleared.
            MessageBus.Current
                .Listen<bool>("LocalUser_LoggedOut")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
            {
                StorageUtils.SharedPreferences.WriteLocalUserLoggedIn(false);

                MessageBus.Current.SendMessage(true, "ReloadMainMenu");

                AlreTor.BLL.CurrentPlatform.Social.FacebookManager.Instance.LogOut();

                new FacebookUser().ClearTable();
            });

            // Only the outcome is used, for logging. The error's message is added to the log line
            // when the check failed.
            var (_, exists, error) = AppFileAPI.CheckSpecialFolder(Environment.SpecialFolder.MyDocuments, true);
            if (error != null)
            {
                SSLogger.Log($"Checked existence of 'SpecialFolder.Personal' ::: Existed: {exists} | Exception: {error.Message}");
            }
            else
            {
                SSLogger.Log($"Checked existence of 'SpecialFolder.Personal' ::: Existed: {exists}");
            }

            // Initializes Google Maps with the latest renderer; MapsInitializerCallback receives
            // the result.
            MapsInitializer.Initialize(ApplicationContext, MapsInitializer.Renderer.Latest, new MapsInitializerCallback());
        }

        /// <summary>
        /// The isFirstActivity block does one-time global setup. The permission block after it runs
        /// on every activity creation until base permissions have been asked.
        /// </summary>
        protected override void OnActivityLifecycleCallback_OnCreated(Activity activity, Bundle savedInstanceState, bool isFirstActivity)
        {
            base.OnActivityLifecycleCallback_OnCreated(activity, savedInstanceState, isFirstActivity);

            if (isFirstActivity)
            {
                // Internal cache and stored diagnostics info files are removed at each process
                // start, before anything else can write new ones.
                StorageUtils.Internal.DeleteCache(activity);
                StorageUtils.Diagnostics.DeleteAnyInternalStorageInfoFiles();

                // Records the process start time in Global.AppStartTime.
                Global.AppStartTime = DateTime.Now;

                var appPackageName = PackageManager.GetPackageInfo(PackageName, 0).PackageName;

                // The culture is fixed before the strings are loaded on the lines below.
                ConstraintCultureInfo();

                // Pages are registered from this assembly; after that, NavigationController is
                // switched off.
                AppPageManager.SharedInstance.Initialize(System.Reflection.Assembly.GetExecutingAssembly());
                NavigationController.Enabled = false;

                // Both delegates are assigned ahead of the rest of setup.
                // AlreTorLibraryDelegate.GetAppFont reads Lib.AppResources, so the Fodbold
                // delegate must be in place first.
                Lib.AppResources = new FodboldAppLibraryDelegate();
                SSLib.AppResources = new AlreTorLibraryDelegate();

                TranslationManager.InitStrings();

                // The football notification center and its delegate are installed before
                // Global.Init and before any intent is handled on resume.
                SSNotificationCenter.SetInstance(new FootballNotificationCenter()
                {
                   Delegate = new AppLogic.UserNotification.FootballNotificationCenterDelegate()
                });

                // Passes the package name twice, the version name and version code from the
                // package info, the OS release string, the platform and the run mode. The package
                // info is fetched three separate times.
                Global.Init(appPackageName, PackageManager.GetPackageInfo(PackageName, 0).GetAndroidVersionName(), PackageManager.GetPackageInfo(PackageName, 0).GetAndroidVersionCode(), PackageName, Build.VERSION.Release, Platform.Android, GlobalApp.AppRunmode);

                // Runtime logging and bandwidth recording are switched on only when Global.IsDev
                // is true.
                SSLogger.RuntimeLog.Enabled = Global.IsDev;

                ServiceProxy.RecordBandwidthUsage = Global.IsDev;

                // Sets TLS 1.2 as the protocol. The validation callback returns true only when the
                // handshake reported no SSL policy errors.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) =>
                {
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };

                // The local database, analytics and authorization are set up in this order.
                LocalDBUtils.InitDB();

                AnalyticsUtils.InitAnalytics(ApplicationContext);

                TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.Initialize();

                DialogUtils.Hud.SSHudSpinnerRotationDuration = 1800;

                // In dev debug builds, every service proxy message is logged, and failed ones
                // raise a toast.
                if (Global.IsDevDebug)
                {
                    _serviceProxyMessageListener = MessageBus.Current
                        .Listen<ServiceProxyMessage>()
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(x =>
                    {
                        HandleServiceProxyMessage(x);
                    });
                }

                // Starts the initialization chain once connectivity is ready: disposing the
                // subscription first means a repeated message can't run StepInitialization again.
                _connectivityScopeReadyListener = MessageBus.Current
                    .Listen<bool>("ConnectivityScopeReady")
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                {
                    _connectivityScopeReadyListener.Dispose();

                    StepInitialization();
                });

                // Waits 750 ms before showing the alert on whatever activity is current at that
                // moment.
                MessageBus.Current
                    .Listen<object>("TeamCardHasUnresolvedWarnings")
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(async c =>
                {
                    await Task.Delay(750);

                    DialogUtils.ShowAlert(CurrentActivity, TXT.Get("matchteamcard_unresolved_warnings"), TXT.Get("info"));
                });
            }

            // Fires only for the main feed host, and only until base permissions have been asked.
            // If a tutorial is showing or about to show, the request is moved to the tutorial's
            // finish hook: it waits 250 ms, asks for permissions, then clears the hook so it runs
            // once.
            if (!PermissionsUtils.DidInitBasePermissions && activity is MainFeedFragmentHostActivity)
            {
                if (TutorialActivity.IsShowing || TutorialActivity.WillShow)
                {
                    TutorialActivity.WillFinish = async () =>
                    {
                        await Task.Delay(250);

                        AskBasePermissions(savedInstanceState);

                        TutorialActivity.WillFinish = null;
                    };
                }
                else
                {
                    AskBasePermissions(savedInstanceState);
                }
            }
        }

        /// <summary>
        /// Takes the buffered notification intent and clears the static field before handling it,
        /// so each one is handled once. It is passed with delayed set to true, which adds a 400 ms
        /// wait.
        /// </summary>
        protected override void OnActivityLifecycleCallback_OnResumed(Activity activity)
        {
            base.OnActivityLifecycleCallback_OnResumed(activity);

            if (AppLogic.UserNotification.FootballNotificationCenterDelegate.PendingNotificationIntent != null)
            {
                var intent = AppLogic.UserNotification.FootballNotificationCenterDelegate.PendingNotificationIntent;

                AppLogic.UserNotification.FootballNotificationCenterDelegate.PendingNotificationIntent = null;

                CheckIntentNotificationDataNew(intent, true);
            }
        }

        #region Window Insets

        /// <summary>
        /// Insets go only to the visible page fragment; nothing happens when there isn't one.
        /// </summary>
        protected override void OnWindowInsetsChanged(Activity activity, AndroidX.Core.View.WindowInsetsCompat insets)
        {
            CurrentPageFragment?.OnWindowInsetsChanged(insets);
        }

        #endregion

        #region Debug Util

        /// <summary>
        /// Every message is logged. A failed one shows "Failed" when there is no response and the
        /// HTTP status code when there is one.
        /// </summary>
        void HandleServiceProxyMessage(ServiceProxyMessage message)
        {
            SSLogger.Log(message);

            if (!message.ResponseMessageIsSuccess)
            {
                if (message.ResponseMessage == null)
                {
                    DialogUtils.Toast.Show(CurrentActivity, "Service message: Failed");
                }
                else
                {
                    DialogUtils.Toast.Show(CurrentActivity, $"Service message: {message.ResponseMessage.StatusCode}");
                }
            }
        }

        #endregion

        #region FCM

        /// <summary>
        /// A refreshed token saved in preferences takes priority over the argument, and reading it
        /// clears the stored copy. Commas in the hardware string become underscores, for example
        /// "a,b" becomes "a_b", and colons in the phone id become dashes. The completion callback
        /// stores tutorials only when the first one's id is not in the local Tutorial table, then
        /// calls StepInitialization.
        /// </summary>
        async void UpdateDeviceToken(string token)
        {
            var refreshedToken = GetFCMRefreshedToken(true);
            if (refreshedToken.HasVisibleCharacters())
                token = refreshedToken;

            Action<bool, List<TutorialUrlDTO>> act = (bool success, List<TutorialUrlDTO> tutorials) =>
            {
                if (tutorials.NotNullAndAny() && Tutorial.SelectByTutorialId(tutorials.First().TutorialId).NullOrEmpty())
                {
                    PendingTutorials = tutorials;
                }

                StepInitialization();
            };

            await DeviceUtils.UpdateDeviceToken(token, AlreTor.BLL.CurrentPlatform.Utilities.SystemUtils.Hardware.HardwareString.Replace(",", "_"), Lib.AppResources.GetPhoneID().Replace(":", "-"), Platform.Android, act);
        }

        /// <summary>
        /// Does nothing once InitializationComplete is true. On the first call it starts FCM. Later
        /// calls try to launch pending tutorials, which keeps happening while base permissions have
        /// not yet been asked.
        /// </summary>
        void StepInitialization()
        {
            if (InitializationComplete)
                return;

            if (!_didInitFCM)
            {
                InitFCM();
            }
            else
            {
                LaunchTutorialsIfPending();
            }
        }

        /// <summary>
        /// Forward and Backward each use a fixed pair of animation ids when animated and clear
        /// transitions when not. Any other direction leaves the transition unchanged.
        /// </summary>
        public static void SetActivityTransitions(Activity activity, NavigationDirection direction, bool animated)
        {
            switch (direction)
            {
                case NavigationDirection.Forward:
                    if (animated)
                        activity.OverridePendingTransition(2130772040, 2130772041);
                    else
                        ClearActivityTransitions(activity);
                    break;

                case NavigationDirection.Backward:
                    if (animated)
                        activity.OverridePendingTransition(2130772038, 2130772039);
                    else
                        ClearActivityTransitions(activity);
                    break;
            }
        }

        public static void ClearActivityTransitions(Activity activity)
        {
            // Passing 0 for both enter and exit animations turns off the activity transition.
            activity.OverridePendingTransition(0, 0);
        }

        /// <summary>
        /// Starts the location manager only when when-in-use location access is granted.
        /// AskBasePermissions calls this after both the granted and the denied outcome.
        /// </summary>
        static async void StartLocationServiceIfPermmitted(Bundle savedInstanceState)
        {
            var locationWhenInUsePermissionStatus = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();
            if (locationWhenInUsePermissionStatus == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            {
                LocationManagerUtils.Initialize(savedInstanceState);
            }
        }

        #region FCM

        /// <summary>
        /// The flag is set before Firebase starts, so a StepInitialization call reached from the
        /// token update takes the tutorial branch.
        /// </summary>
        void InitFCM()
        {
            _didInitFCM = true;

            Firebase.FirebaseApp.InitializeApp(AppContext);

            CheckFCMToken();
        }

        /// <summary>
        /// Token choice, in order: a refreshed token found in preferences; else the token stored in
        /// CoreSettings row 1, followed by a Firebase poke when it parses as a Guid; else a new
        /// Guid sent as a placeholder, followed by a poke. Any exception is caught and only logged.
        /// </summary>
        void CheckFCMToken()
        {
            try
            {
                var fcmToken = GetFCMRefreshedToken();
                if (fcmToken.HasCharacters())
                {
                    UpdateDeviceToken(fcmToken);
                    Console.WriteLine("Device => Refresh device with token: " + fcmToken);
                }
                else
                {
                    var coreSettings = CoreSettings.GetSingle(1);
                    if (coreSettings != null)
                    {
                        var storedNotificationToken = coreSettings.NotificationToken;
                        if (storedNotificationToken.HasVisibleCharacters())
                        {
                            UpdateDeviceToken(storedNotificationToken);
                            Guid guid;

                            // A stored value in the 8-4-4-4-12 hex Guid form counts as a
                            // placeholder sent earlier, so a real token is requested.
                            var isGuid = Guid.TryParse(storedNotificationToken, out guid);

                            if (isGuid)
                                PokeFCMServer();

                            Console.WriteLine("Device => Refresh device with storedtoken: " + storedNotificationToken);
                        }
                        else
                        {
                            UpdateDeviceToken(Guid.NewGuid().ToString());
                            PokeFCMServer();
                            Console.WriteLine("Device => Set guid as devicetoken - no storedtoken");
                        }
                    }
                    else
                    {
                        UpdateDeviceToken(Guid.NewGuid().ToString());
                        PokeFCMServer();
                        Console.WriteLine("Device => Set guid as devicetoken - no local db");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in CheckFCMToken method: " + ex.Message);
            }
        }

        string GetFCMRefreshedToken()
        {
            return GetFCMRefreshedToken(false);
        }

        /// <summary>
        /// Returns the value read before any clearing. With clear set, a non-empty token is
        /// overwritten with an empty string through Apply, which writes in the background.
        /// </summary>
        string GetFCMRefreshedToken(bool clear)
        {
            var pref = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(ApplicationContext);
            string refreshedToken = pref.GetString("welnevik_refreshed_token", null);
            if (clear && refreshedToken.HasCharacters())
            {
                pref.Edit().With(x =>
                {
                    x.PutString("welnevik_refreshed_token", "");
                    x.Apply();
                });
            }
            return refreshedToken;
        }

        /// <summary>
        /// Runs at most once per process, on a background task. It deletes the Firebase instance
        /// id, then asks for a new token. If that request throws, the fallback is a fresh Guid, so
        /// UpdateDeviceToken is always called from that task.
        /// </summary>
        void PokeFCMServer()
        {
            if (_didPokeFCMServer)
                return;

            var t = new Task(() =>
            {
                try
                {
                    Firebase.Iid.FirebaseInstanceId.Instance.DeleteInstanceId();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception during FirebaseInstanceId.Instance.DeleteInstanceId: " + ex.Message);
                }

                var storedNotificationToken = Guid.NewGuid().ToString();

                try
                {
                    storedNotificationToken = Firebase.Iid.FirebaseInstanceId.Instance.GetToken("YOUR_WELNEVIK_SENDER_ID", "WELNEVIK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception during FirebaseInstanceId.Instance.GetToken: " + ex.Message);
                }

                UpdateDeviceToken(storedNotificationToken);
            });

            t.Start();

            // The flag is set on the calling thread right after the task starts, not when the task
            // finishes.
            _didPokeFCMServer = true;
        }

        #endregion

        #region Intent Logic

        void CheckIntentNotificationDataNew()
        {
            CheckIntentNotificationDataNew(CurrentActivity.Intent, false);
        }

        /// <summary>
        /// With delayed set, this waits 400 ms first. "Notification" extras get the default
        /// handling. "SSNotification" extras are given a category and then handled the same way.
        /// "NotificationAction" extras become a custom-action response. Parsing failures are
        /// logged, and in dev builds they are also shown in an alert.
        /// </summary>
        async void CheckIntentNotificationDataNew(Intent intent, bool delayed)
        {
            if (delayed)
                await Task.Delay(400);

            try
            {
                if (intent.HasExtra("Notification"))
                {
                    HandleIntentNotificationResponse();
                }
                else if (intent.HasExtra("SSNotification"))
                {
                    // The checks run in sequence, so the last extra present wins. An intent with
                    // both "News" and "Match" ends up as "match", and one with none of the three
                    // stays "default".
                    var notificationCategory = "default";
                    if (intent.HasExtra("News"))
                        notificationCategory = "news";
                    if (intent.HasExtra("Match"))
                        notificationCategory = "match";
                    if (intent.HasExtra("MatchTeamCard"))
                        notificationCategory = "matchTeamCard";

                    // Writing the category into the "Notification" extra makes the intent look
                    // like the first case before the shared handler reads the extras.
                    intent.PutExtra("Notification", notificationCategory);

                    HandleIntentNotificationResponse();
                }
                else if (intent.HasExtra("NotificationAction"))
                {
                    // The notification delegate gets a weak reference to the application before
                    // the response is dispatched.
                    AppLogic.UserNotification.FootballNotificationCenterDelegate.ContextRef = new WeakReference(this);

                    var response = new SSNotificationResponse()
                    {
                        IsCustomAction = true,
                        Payload = intent.Extras.ToDictionary(),
                        NotificationCategory = intent.Extras.GetString("Category", null),
                        Notification = new SSNotificationInfo
                        {
                            Title = intent.Extras.GetString("Title", null),
                            Message = intent.Extras.GetString("Message", null),
                            Subtitle = intent.Extras.GetString("Subtitle", null),
                            Data = intent.Extras.GetString("Subtitle", null)
                        }
                    };

                    SSNotificationCenter.Current.HandleNotificationResponse(response);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Parsing notification data from intent failed! > {0}", ex.Message);
                if (Global.IsDev)
                    DialogUtils.ShowAlert(this, ex.Message, "Parse error");
            }

            // Builds a default-action response from the intent extras with a
            // FootballNotificationInfo. The Category extra, not the derived "Notification" value,
            // fills NotificationCategory.
            void HandleIntentNotificationResponse()
            {
                AppLogic.UserNotification.FootballNotificationCenterDelegate.ContextRef = new WeakReference(this);

                var response = new SSNotificationResponse()
                {
                    IsDefaultAction = true,
                    Payload = intent.Extras.ToDictionary(),
                    NotificationCategory = intent.Extras.GetString("Category", null),
                    Notification = new FootballNotificationInfo
                    {
                        Title = intent.Extras.GetString("Title", null),
                        Message = intent.Extras.GetString("Message", null),
                        Subtitle = intent.Extras.GetString("Subtitle", null),
                        Data = intent.Extras.GetString("Subtitle", null)
                    }
                };

                SSNotificationCenter.Current.HandleNotificationResponse(response);
            }
        }
        #endregion

        /// <summary>
        /// Filled by the UpdateDeviceToken callback and read by LaunchTutorialsIfPending, which
        /// clears it just before launching.
        /// </summary>
        public List<TutorialUrlDTO> PendingTutorials { get => _pendingTutorials; set => _pendingTutorials = value; }

        /// <summary>
        /// Sets TutorialActivity.WillShow first, so the permission logic in
        /// OnActivityLifecycleCallback_OnCreated puts its request off. If no main feed host is
        /// current, it retries every 1000 ms with no limit. It clears PendingTutorials before
        /// launching, so the same list is launched only once.
        /// </summary>
        public async void LaunchTutorialsIfPending()
        {
            var tutorials = PendingTutorials;
            if (tutorials == null)
                return;

            TutorialActivity.WillShow = true;

            if (CheckMainFeedExists())
            {
                PendingTutorials = null;

                TutorialActivity.Launch(tutorials);
            }
            else
            {
                await Task.Delay(1000);

                LaunchTutorialsIfPending();
            }
        }

        bool CheckMainFeedExists()
        {
            if (CurrentActivity is MainFeedFragmentHostActivity)
                return true;

            return false;
        }

        #endregion

        /// <summary>
        /// Only Danish and English are kept. For any other language, for example "de", new threads
        /// default to en-US.
        /// </summary>
        private void ConstraintCultureInfo()
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            if (ci.TwoLetterISOLanguageName != "da" && ci.TwoLetterISOLanguageName != "en")
            {
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            }
        }

        public static void AskBasePermissionsIfPossible(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Sets the flag first, so later activity creations don't ask again. API level 33 and above
        /// asks for fine location, media images and notifications; lower levels ask for fine
        /// location plus storage read and write. The request runs 4000 ms later on the main looper,
        /// and both outcomes then try to start location.
        /// </summary>
        public static void AskBasePermissions(Bundle savedInstanceState)
        {
            PermissionsUtils.DidInitBasePermissions = true;

            var wantedPermissions = new List<string>() {
                Android.Manifest.Permission.AccessFineLocation
            };

            if (VersionUtils.AndroidSdk.Level > 32) // Android 13, API Level 33
            {
                wantedPermissions.Add(Android.Manifest.Permission.ReadMediaImages);
                wantedPermissions.Add(Android.Manifest.Permission.PostNotifications);
            }
            else
            {
                 wantedPermissions.Add(Android.Manifest.Permission.ReadExternalStorage);
                 wantedPermissions.Add(Android.Manifest.Permission.WriteExternalStorage);
            }

            PermissionHelper.Instance.Delegate = new AlreTor.BLL.CurrentPlatform.Delegates.PermissionHelperDelegate();

            var handler = new Handler(Looper.MainLooper);

            handler.PostDelayed(() =>
            {
                PermissionHelper.Instance.Request(CurrentActivity, wantedPermissions.ToArray(), grantResults =>
                {
                    Console.WriteLine("All permissions granted");

                    StartLocationServiceIfPermmitted(savedInstanceState);
                }, () =>
                {
                    Console.WriteLine("Some permissions denied");

                    StartLocationServiceIfPermmitted(savedInstanceState);
                }, true);
            }, 4000);
        }

        /// <summary>
        /// Posts the request to the main looper. A null result array, or a first result of Granted,
        /// counts as granted; the deny callback reports false.
        /// </summary>
        public static void AskCameraPermission(Action<bool> result)
        {
            var handler = new Handler(Looper.MainLooper);

            handler.Post(() =>
            {
                PermissionHelper.Instance.Request(CurrentActivity, new string[] { Android.Manifest.Permission.Camera }, grantResults =>
                {
                    var granted = grantResults == null || grantResults[0] == Android.Content.PM.Permission.Granted;

                    Console.WriteLine(granted ? "Camera permission granted" : "Camera permission denied");

                    result?.Invoke(granted);

                }, () =>
                {
                    Console.WriteLine("Camera permission denied");

                    result?.Invoke(false);

                }, false);
            });
        }
    }
}
