/*
 * Starts the app from the launcher or a notification click and decides which screen comes next.
 * OnCreate shows the splash, queues any FCM notification payload and closes a duplicate launcher
 * start that is not the task root. It then initializes platform SDKs and picks a data environment;
 * development builds do this through a Live/Test dialog that may log the user out. ProceedLaunch
 * saves the environment, initializes connectivity and chooses a StartMode from the notification
 * extras and the Global flags. A cold start shows the splash and polls for up to 7 seconds for the
 * device update. It then loads the main feed and keeps the splash up for at least 3 seconds before
 * pushing MainFeedFragment and finishing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.SplashScreen;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UserNotification;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static System.String;


using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Social;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Notification;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using Platform = Microsoft.Maui.ApplicationModel.Platform;

namespace TALTENEX.Fodbold.Droid.AppUI.Root
{
    /// <summary>
    /// Launcher and splash entry point. NoHistory keeps it off the back stack. The
    /// "WELNEVIK_RootActivity" filter lets notification clicks reach it.
    /// </summary>
    [Activity(
        Theme = "@style/SplashTheme.Start",
        MainLauncher = true,
        NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTop,
        Exported = true)]

    [IntentFilter(new string[] { "WELNEVIK_RootActivity" }, Categories = new[] { Android.Content.Intent.CategoryDefault })]
    public class RootActivity : AppCompatActivity
    {
        // Created only by InitMainFeedViewModel and handed to MainFeedFragment in ShowHomeScreen.
        private MainFeedViewModel _mainFeedVM;
        private ImageView _splashImageView;
        private ImageView _taltenexLogo;
        private ImageView _sponsorLogo;
        private FDKLabel _loadingLabel;
        // Stays true until the first OnResume; any later OnResume finishes the activity unless the
        // environment dialog is open.
        private bool _isAppStart = true;
        // True while the Live/Test dialog is showing, so OnResume does not finish the activity
        // under the dialog.
        private bool _isLiveTestDialogOpen;
        // Set when ShowSplash begins; FinishSplash measures the elapsed splash time from it.
        private DateTime _splashStarted;
        // Minimum splash time in seconds, enforced in FinishSplash.
        private double _minSplashDuration = 3.0;
        private SSConstraintLayout _rootLayout;
        // Ticks of the first CheckDevice call; zero means polling has not started yet.
        private long _checkDeviceStart;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The theme or splash must be set up before base.OnCreate so it applies to the window
            // being created.
            if ((int)Build.VERSION.SdkInt >= 31)
            {
                // Android 12+ Splash Screen API
                SplashScreen.InstallSplashScreen(this);
            }
            else
            {
                // Fallback for older Android versions
                SetTheme(Resource.Style.AppTheme_NoActionBar);
            }

            base.OnCreate(savedInstanceState);

            // Extras is checked for null first, because ContainsKey on a null bundle would throw.
            if (Intent.Extras is not null)
            {
                // The payload is parsed before the duplicate-launch check below, so the
                // notification response is queued even if this instance finishes right away.
                if (Intent.Extras.ContainsKey("google.message_id"))
                    ParseFcmFromIntent(); //Notifikation klik er FCM beskeder
            }

            //Hvis java kallder create kan vi afvise alle andre opstarter så app altid starter via RootActivity (eller restarter)
            if (!IsTaskRoot && Intent.HasCategory(Intent.CategoryLauncher) && Intent.Action != null && Intent.Action.Equals(Intent.ActionMain))
            {
                // Returning here skips platform initialization and the environment choice for this
                // duplicate instance.
                Finish();
                return;
            }

            // Platform and DisplayHelper are set up before SetContentView and the SDK calls that
            // use this activity.
            Platform.Init(this, savedInstanceState);
            DisplayHelper.CreateSharedInstance(this);
            SetContentView(Resource.Layout.activity_root);

            //Initialize Facebook
            FacebookManager.Instance.Initialize(this, savedInstanceState);

            GoogleAdsUtils.InitializeSdk(this);

            PickLiveOrTest();
        }

        //Bliver kaldt når app og RootActivity allerede kører (use onCreate OR onNewIntent)
        protected override void OnNewIntent(Intent intent)
        {
            // SetIntent is not called, so the Intent property still holds the intent that created
            // the activity.
            base.OnNewIntent(intent);
        }

        //Denne kører ALTID efter onCreate ALTID før launch/notifikation og ALTID efter onNewIntent
        protected override void OnResume()
        {
            base.OnResume();

            // Example: the first OnResume after OnCreate only clears _isAppStart; a later resume
            // with no dialog open finishes the activity.
            if (!_isAppStart && !_isLiveTestDialogOpen)
            {
                Finish();
                return;
            }

            _isAppStart = false;
        }

        // Outside a start or restart, the stored environment is ignored and Global.IsProduction
        // decides. Production start or restart always uses live. Development builds ask the user,
        // except when restarting a package whose name ends in "test".
        private void PickLiveOrTest()
        {
            if (Global.IsAppStart || Global.IsAppRestarting)
            {
                if (Global.AppVersion.IsDevelopment)
                {
                    if (Global.IsAppRestarting)
                    {
                        // The package name, not a version string, is checked for a
                        // case-insensitive "test" suffix.
                        var pkg = PackageManager.GetPackageInfo(PackageName, 0);
                        var version = pkg.PackageName;
                        bool isTest = version.ToLower().EndsWith("test");
                        if (isTest)
                        {
                            ProceedLaunch(Global.IsProduction);
                            return;
                        }
                    }

                    //Hide logo/sponsor while dialog open
                    _taltenexLogo?.Invisible();
                    // These fields are only assigned in ShowSplash, which runs after this point,
                    // so the null-conditional calls skip them when they are still null.
                    _sponsorLogo?.Invisible();
                    _splashImageView?.Invisible();

                    //Show dialog picker for live or test
                    _isLiveTestDialogOpen = true;
                    (bool isLive, bool isTest, bool isEnvironmentSet) currentEnv = CoreSettings.GetDataEnvironment();
                    // The stored environment is read before the dialog opens. Picking the other
                    // environment than the one already set goes through
                    // HandleDataEnvironmentSwitch so the user can be logged out first.
                    DialogUtils.ShowConfirmation(
                        this,
                        "AppService",
                        "Træk data fra test eller live?",
                        "Live",
                        "Test",
                        _ =>
                        {
                            _isLiveTestDialogOpen = false;
                            if (currentEnv.isTest && currentEnv.isEnvironmentSet)
                            {
                                HandleDataEnvironmentSwitch(true);
                            }
                            else
                            {
                                ProceedLaunch(true);
                            }
                        },
                        _ =>
                        {
                            _isLiveTestDialogOpen = false;
                            if (currentEnv.isLive && currentEnv.isEnvironmentSet)
                            {
                                HandleDataEnvironmentSwitch(false);
                            }
                            else
                            {
                                ProceedLaunch(false);
                            }
                        });

                    // Returns so the launch continues only from a dialog callback, not also
                    // through the production path below.
                    return;
                }

                //Trek data fra lige meget hvad environment der er sat i databasen ved production Launch
                ProceedLaunch(true);
                return;
            }

            //Trek data fra lige meget hvad der er sat i database, det er ikke mere relevant ved notifikationer
            ProceedLaunch(Global.IsProduction);
        }

        // When a logged-in user is logged out successfully, the launch waits for the alert to be
        // dismissed. If the user is not logged in or logout fails, it proceeds at once with the
        // chosen environment.
        private async void HandleDataEnvironmentSwitch(bool live)
        {
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                if (await AuthorizationUtils.LogOutUser())
                {
                    DialogUtils.ShowAlert(this,
                        live ? "Du blev logget ud pga. skift fra test til live data" : "Du blev logget ud pga. skift fra live til test data",
                        TXT.Info, TXT.Ok, null, () =>
                        {
                            ProceedLaunch(live);
                        });
                    return;
                }
            }

            ProceedLaunch(live);
            return;
        }

        // Saves the environment choice, initializes services for the matching base URL, broadcasts
        // readiness, then routes the start.
        private void ProceedLaunch(bool live)
        {
            if (live)
            {
                CoreSettings.SetDataEnvironmentLive();
            }
            else
            {
                CoreSettings.SetDataEnvironmentTest();
            }

            //Init baseURL scoped services
            ConnectivityUtils.InitServices(live);
            // Sent only after InitServices, so subscribers to "ConnectivityScopeReady" get
            // services already bound to the chosen environment; the bool payload is the live flag.
            MessageBus.Current.SendMessage(live, "ConnectivityScopeReady");

            CheckNotificationData();
        }

        private void CheckNotificationData()
        {
            // The current intent becomes the pending notification intent only if it has a
            // "Notification" or "SSNotification" extra; otherwise any earlier pending intent is
            // cleared.
            FootballNotificationCenterDelegate.PendingNotificationIntent = (Intent.HasExtra("Notification") || Intent.HasExtra("SSNotification")) ? Intent : null;

            if (FootballNotificationCenterDelegate.PendingNotificationIntent is not null)
            {
                // Notification routing: as task root without a feed view model it starts cold, as
                // task root with one it goes home, and otherwise it finishes and leaves the
                // running app to handle the notification.
                if (IsTaskRoot && _mainFeedVM == null)
                {
                    Start(StartMode.Cold);
                    return;
                }

                if (IsTaskRoot && _mainFeedVM != null)
                {
                    Start(StartMode.WarmToHome);
                    return;
                }

                Start(StartMode.Warm);
                return;
            }

            //Not a notification
            if (Global.IsAppRestarting)
            {
                Start(StartMode.Restart);
                return;
            }

            Start(StartMode.Cold);
        }

        // MessageCenter messages are dropped when no user is logged in. Other messages become a
        // response whose payload holds all extras and whose message is the "Message" extra. Any
        // exception is written to the console and swallowed, so a bad payload does not stop
        // OnCreate.
        private void ParseFcmFromIntent()
        {
            try
            {
                if (Intent.Extras.ContainsKey("MessageCenter"))
                {
                    Console.WriteLine("FCM Message (MessageCenter) -> Checking login");
                    if (AuthorizationUtils.IsUserLoggedIn() == false)
                        return;
                    //User is logged in we continue
                 }


                //Launch app from notification message while app is in the background / started
                var notificationResponse = new SSNotificationResponse
                {
                    Payload = Intent.Extras.ToDictionary(), //Payload is usually the FCM data message
                    Notification = new FootballNotificationInfo
                    {
                        Message = Intent.Extras.GetString("Message")
                    }
                };

                SSNotificationCenter.Current.Delegate.QueueNotificationResponseAction(notificationResponse);

                SSLogger.Log(SSApplication.CurrentActivity);
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
            }
        }

        enum StartMode
        {
            Cold,
            Warm,
            WarmToHome,
            Restart
        }

        // Cold shows the splash and waits for the device check. Warm only finishes. WarmToHome
        // pushes home directly. Restart starts loading the feed without the loaded callback and
        // pushes home at once.
        private void Start(StartMode mode)
        {
            switch (mode)
            {
                case StartMode.Cold:
                    ShowSplash();
                    CheckDevice();
                    break;
                case StartMode.Warm:
                    Finish();
                    break;
                case StartMode.WarmToHome:
                    ShowHomeScreen();
                    break;
                case StartMode.Restart:
                    InitMainFeedViewModel(false);
                    ShowHomeScreen();
                    break;
            }
        }

        // With hookUpEvent false, nothing calls FinishSplash, so the caller must show the home
        // screen itself.
        private void InitMainFeedViewModel(bool hookUpEvent = true)
        {
            _mainFeedVM = new MainFeedViewModel();
            if (hookUpEvent) _mainFeedVM.OnFeedItemsLoaded += MainFeedItemsLoaded;
            // Subscribing is what runs the ReactiveUI command, because Execute alone does not
            // start it.
            _mainFeedVM.GetAllData.Execute().Subscribe();
        }

        private void MainFeedItemsLoaded(object sender, EventArgs e)
        {
            // Unhooking first keeps FinishSplash from running again if the view model raises the
            // event more than once.
            _mainFeedVM.OnFeedItemsLoaded -= MainFeedItemsLoaded;


            FinishSplash();
        }

        // Re-posts itself on the main looper every 100 ms until DeviceUtils.DidProcessUpdateDevice
        // is true or 7 seconds have passed since the first call. That is at most about 70 polls,
        // and then it continues either way.
        void CheckDevice()
        {
            if (_checkDeviceStart == 0)
                _checkDeviceStart = DateTime.Now.Ticks;

            // The stored ticks are turned back into a DateTime to measure elapsed time since
            // polling started.
            if ((DateTime.Now - new DateTime(_checkDeviceStart)).TotalSeconds >= 7.0)
            {
                //No device info fetched in time ignore it and proceed
                FinishCheckDevice();
                return;
            }

            if (DeviceUtils.DidProcessUpdateDevice)
            {
                FinishCheckDevice();
                return;
            }

            //UpdateDevice callback when done
            new Handler(Looper.MainLooper).PostDelayed(CheckDevice, 100);
        }

        private void FinishCheckDevice()
        {
            PreloadData();
        }

        // The Didomi SDK is initialized only if the service reports it enabled. The feed load
        // starts after that flag is awaited.
        async void PreloadData()
        {
            bool didomiEnabled = await ServiceAPI.Device.GetDidomiCmpEnabled();
            if (didomiEnabled)
                DidomiUtils.InitializeSdk(Application);

            InitMainFeedViewModel();
        }

        // Builds the splash views in code on the root constraint layout: a random background
        // image, the logo, a spinner and a loading label. The spinner and label fade in after 900
        // ms.
        private async void ShowSplash()
        {
            _splashStarted = DateTime.Now;

            _rootLayout = FindViewById<SSConstraintLayout>(Resource.Id.layout_rootActivity);
            _rootLayout.AddDefaultConstraintSetIfNeeded();

            // The ratio is converted to an int before it multiplies Screen.Width, so the splash
            // height is a whole multiple of the width.
            var aspectRatio = 2.1638362f;

            _splashImageView = new ImageView(this)
            {
            };

            _splashImageView.SetScaleType(ImageView.ScaleType.FitEnd);
            _splashImageView.SetResourceImage(SplashScreenUtils.GetRandomSplashImageName());

            _rootLayout.AddViewWithId(_splashImageView);

            _taltenexLogo = new ImageView(this)
            {

            };

            _taltenexLogo.SetImageResource(Resource.Drawable.icon_taltenex_logo);
            _taltenexLogo.SetScaleType(ImageView.ScaleType.FitCenter);
            var taltenexLogoWidth = Screen.Width.Percent(55);

            var taltenexLogoHeight = taltenexLogoWidth.Percent(123);

            _rootLayout.AddViewWithId(_taltenexLogo);

            // Rotates around the point (20px, 20px), the center of the 40px spinner. Each turn
            // takes 2000 ms, and RepeatCount -1 repeats forever at constant speed because of the
            // linear interpolator.
            var spin =
                new RotateAnimation(
                    0,
                    360,
                    20.Px(),
                    20.Px())
                {
                    Duration = 2000,
                    RepeatCount = -1,
                    FillAfter = true,
                    Interpolator = new LinearInterpolator()
                };

            var image = new ImageView(this)
            {
                LayoutParameters = new ConstraintLayout.LayoutParams(40.Px(), 40.Px())
            };

            image.SetImageResource(Resource.Drawable.taltenex_spinner);
            _rootLayout.AddViewWithId(image);
            // Starts invisible and fades in 900 ms later.
            image.Alpha = 0;
            image.Animation = spin;
            spin.Start();

            _loadingLabel = LabelFactory.Create(this, TypefaceHelper.MontserratMediumItalic(this));
            _loadingLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _loadingLabel.Gravity = GravityFlags.Center;
            _loadingLabel.Alpha = 0;
            _loadingLabel.Text = "Vi kridter banen op til dig...";
            _rootLayout.Add(_loadingLabel);


            //Animate views to visible
            image.FadeTo(1f, durationMS: 500, delayMS: 900);
            _loadingLabel.FadeTo(.95f, durationMS: 500, delayMS: 900);

            // Places the splash image at the bottom left at full screen width, the logo centered
            // at 35% of the height, the spinner at 60%, and the label 8px below the spinner.
            _rootLayout.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainWidth(_splashImageView, Screen.Width);
                cs.ConstrainHeight(_splashImageView, Screen.Width * ((double)aspectRatio).CeilingedInt());
                cs.ConstrainToParent(_splashImageView, ConstraintAnchor.Bottom);
                cs.ConstrainToParent(_splashImageView, ConstraintAnchor.Left);

                cs.ConstrainCenterX(_taltenexLogo);
                cs.ConstrainCenterYAtPercent(_taltenexLogo, 35);
                cs.ConstrainSize(_taltenexLogo, taltenexLogoWidth, taltenexLogoHeight);

                //spinner
                cs.SetAlpha(image, 0f);
                cs.ConstrainCenterX(image);
                cs.ConstrainCenterYAtPercent(image, 60);
                cs.ConstrainSize(image, 40.Px(), 40.Px());

                // The constraint set also sets alpha 0, so applying it does not undo the invisible
                // starting state before FadeTo raises it.
                cs.SetAlpha(_loadingLabel, 0f);
                cs.ConstrainCenterX(_loadingLabel);
                cs.ConstrainTopToBottom(_loadingLabel, image, 8.Px());
                cs.ConstrainSize(_loadingLabel, LP.MatchParent, LP.WrapContent);

                cs.ApplyTo(_rootLayout);
            });


            // This is awaited only after the layout is applied, so waiting for the Gemius flag
            // does not hold back drawing the splash.
            bool gemiusEnabled = await ServiceAPI.Device.GetGemiusEnabled();
            if (gemiusEnabled)
                GemiusUtils.InitializeSdk(Application);
        }



        // Example: if the feed loads 1.2 seconds after the splash started, it waits 1.8 seconds
        // more. It then fades the root layout out over 350 ms, logs the "Splash" screen and shows
        // home.
        private async void FinishSplash()
        {
            var delta = (DateTime.Now - _splashStarted);
            if (delta.TotalSeconds < _minSplashDuration)
            {
                await Task.Delay(TimeSpan.FromSeconds(_minSplashDuration - delta.TotalSeconds));
            }

            _rootLayout.FadeAlphaTo(
                0f,
                350,
                () =>
                {
                    //Analytics
                    AnalyticsTracker.LogScreen(this, new TrackingInfo("Splash"));
                    ShowHomeScreen();
                });
        }

        // Clearing both Global flags sends later PickLiveOrTest calls straight to
        // ProceedLaunch(Global.IsProduction). The activity finishes 500 ms after the feed fragment
        // is pushed.
        private async void ShowHomeScreen()
        {
            //Appen er ikke længere i start efter home
            Global.IsAppStart = false;
            Global.IsAppRestarting = false;


            new MainFeedFragment(_mainFeedVM).Push(false);


            await Task.Delay(500);
            Finish();
        }

        // Returns at once in production. Otherwise it builds a "LoggedInAs" dimension holding the
        // full name and username when the user ID is positive and LoggedIn converts to true, and
        // "None" otherwise.
        private void TrackAppStart()
        {
            if (Global.IsProduction)
                return;

            var user = AuthorizationUtils.LocalUser;
            var dimensions = new Dictionary<string, string>();
            if (user.UserID > 0 && user.LoggedIn.ToBoolean())
            {
                dimensions.Add("LoggedInAs", user.FullName() + " (" + user.Username + ")");
            }
            else
            {
                dimensions.Add("LoggedInAs", "None");
            }
        }
    }
}
