/*
 * Holds app-wide configuration and mutable session state for the Android football app in one
 * lazily created singleton. Constants and static members hold fixed settings, colors, province and
 * union tables, and Facebook token parts. Instance fields carry state shared across screens, such
 * as the messenger hub, reference locations, fetched rows and pools, and session flags. Startup
 * code calls InitIfNeeded with an Activity: it reads package info, runs Init to fill the global
 * version fields and the singleton's hub and locations, and then initialises the local database.
 * GetSavedInstanceStateData turns a subset of instance fields into a JSON string, and
 * RestoreSavedInstanceStateData takes such a string back.
 */
using Android.Content;
using Android.Content.PM;
using Android.App;
using Android.OS;
using Android.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Messaging;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.Messaging.TinyMessenger;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.GeoCoding;
using AlreTor.BLL.Location;
using AlreTor.BLL.Sys;
using AlreTor.BLL.Drawing;
using AlreTor.LocalDB.SQLite.Droid;
using System;
using System.Collections.Generic;
using System.Drawing;
using Version = AlreTor.BLL.Sys.Version;
using Orientation = Android.Content.Res.Orientation;
using Android.Runtime;
using Com.Facebook;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Reactive.Subjects;
using Newtonsoft.Json.Converters;

namespace TALTENEX.Fodbold.BLL {
	/// <summary>
	/// Static members are reached directly on the type. Instance members are reached through
	/// Instance, which creates the object on first access.
	/// </summary>
	public class GlobalApp {
		/// <summary>
		/// Width divided by height of the page-top background. A view 1080 px wide gets a height of
		/// about 1080 / 1.776 ≈ 608 px.
		/// </summary>
		public static float PageTopBackgroundImageAspect = 1.776f; //16:9

		/// <summary>
		/// As a const, this value is copied into every compiled reference. Other assemblies see a
		/// change only after they are rebuilt.
		/// </summary>
		public const bool UseNewLiveServers = false;
		/// <summary>
		/// Unlike the const above, this static flag can be changed while the app runs.
		/// </summary>
		public static bool UseLegacyTestServers = false;

		public const bool TestOrLiveDataDialogEnabled = true;

		public const int ServerPort = 0;

		/// <summary>
		/// The session value is written into the JSON built by GetSavedInstanceStateData.
		/// </summary>
		public int MaxLongTeamNameLength = 14;

		public const string MofDaddyPhotoUrl = "http://files.example/images/user/95937.jpg";

		public const string PlayerStisticsNoValueString = "-";

		public AlreTor.BLL.Drawing.ColorInfo RedTextRGB = new AlreTor.BLL.Drawing.ColorInfo(206, 24, 30);
		
		public int FreeTrialNumberOfDays = 60;

		/// <summary>
		/// These two consts are separate from the settable MaxImageUploadSizePx and
		/// MaxImageUploadCompression below. Changing one pair does not change the other.
		/// </summary>
		public const int MaxUploadImageSize = 1280;
		public const int MaxUploadImageQuality = 90;
		/// <summary>
		/// Mutable per-instance upload limits, starting at 1024 px and 90. Nothing in this class
		/// ties them to the consts above.
		/// </summary>
		public int MaxImageUploadSizePx { get; set; } = 1024;
		public int MaxImageUploadCompression { get; set; } = 90;

		public bool MyPurchasesShouldRender = true;

		public string DeviceId_SS_iPhone3GS					= "4";

		public const string PrintTestUrl = "http://print.example/app/Kampprogram.pdf";

		public const string FeedbackMailAddress				= "support@mail.example";
		public const string AppHelpPageLink 				= "https://help.example/app/";

		public const string Social_ITK_PageLink				= "https://www.facebook.com/example-itk/";
		public const string Social_FA_PageLink				= "https://www.facebook.com/groups/example-app/";
		public const string Social_KK_PageLink				= "https://www.facebook.com/groups/example-kk/";
		
		public const string Social_KO_PageLink				= "https://www.facebook.com/groups/example-ko/";
		public const string Social_KCMS_PageLink 			= "https://www.facebook.com/groups/example-cms/";

		public const string FirebaseProjectID				= "YOUR_FIREBASE_PROJECT_ID";
		public const string FirebaseSenderID				= "YOUR_FIREBASE_SENDER_ID";

		public int AppServiceFirstRequestTimeout = 60;

		/// <summary>
		/// Static and null until some caller assigns it; nothing here sets it.
		/// </summary>
		public static string MainFeedViewModelProviderID;
		public const string HtmlContentEditableDivID	= "dk_taltenex_fodbold_editable_content";

		public static bool MainFeedDataTestActive_P13177 = false;

		//Debug - Remember to set to false before committing!
		public static bool GlobalOverlayDebugHudEnabled = false;
		public static bool FlexibleScrollOverlayDebugHudEnabled { get; set; } = false;

		public List<UnionInfo> NewsUnionInfoList;
		/// <summary>
		/// Set to true only at the end of Init. It is separate from HasInstance, which turns true
		/// as soon as the singleton exists, even before Init runs.
		/// </summary>
		public static bool Initialized								   = false;

		public int UnReadMessageAmount								   = 0;
		public string PhoneId 										   = null;

		public string ClubLogoRemoteFolder							   = null;

		/// <summary>
		/// Null until Init creates a new hub on the singleton; code that reads it before Init sees
		/// null.
		/// </summary>
		public TinyMessengerHub MessengerHub						   = null;

		/// <summary>
		/// All four GeoPoint fields stay null until Init assigns them.
		/// </summary>
		public GeoPoint Stammen18Location							   = null;
		public GeoPoint TALTENEXLocation									   = null;
		public GeoPoint DenmarkCenterLocation						   = null;
		public GeoPoint FaelledparkenLocation						   = null;

		//Flag
		public bool IsFirstRun										   = false;

		public bool SinglePooledRow									   = false;

		/// <summary>
		/// Row and Pool hold single fetched items, while Pools holds a list. All three start null.
		/// </summary>
		public Row Row												   = null; // one row fetched from server
		public List<Pool> Pools 		 							   = null; // all pools in current division/group?
		public Pool Pool											   = null; // one pool - upsert each group fetched from server

		public ClubDTO Club											   = null;

		public NewsInfo NewsInfo									   = null;
		public string NewsListThumbsFolderPath						   = null;
		public string TempDownloadFolderPath						   = null;
		
		//GeoLocation
		public LocationManager LocationManager						   = null;

		public MatchDTO PreloadedMatchData 							   = null;

		//Search
		public List<Stadium> SearchVenueResult						   = null;
		public Stadium SearchVenueStadium							   = null;
		
		//Nearby matches
		public MatchProgram MatchesNearby							   = null;
		
		public string UpdateVersion 								   = null;
		public bool ForceVersionUpdate 								   = false;
		public HelpContentDTO VersionUpdatePopupContent 			   = null;

		public bool AppServiceRequestHasSucceeded					   = false;

		//Live
		public LiveMatchViewModel LiveMatchViewModel				   = null;

		[Obsolete]
		public LegacyMatchTeamCardViewModel MatchTeamCardViewModel     = null;

		/// <summary>
		/// Launch-time login flags, false until some caller sets them.
		/// </summary>
		public bool LoggedInBeforeLaunch							   = false;
		public bool LoggedOutDuringLaunch							   = false;

		public bool ManageHttpClients								   = false;

		/// <summary>
		/// System.Drawing.Size is a struct, so until it is assigned it is 0 by 0.
		/// GetSavedInstanceStateData saves it as [Width, Height].
		/// </summary>
		public Size MainNavigationIconSize;
		public bool HasShownTutorialInSession						   = false;

		public int MessageCenterVersion								   = 2;

		public int LoginVersion 									   = 2;

		/// <summary>
		/// 3800 ms is a 3.8 second splash display, used both normally and after inactivation.
		/// </summary>
		public int SponsorSplashViewDurationMS 				 		   = 3800;
		public int SponsorSplashViewDurationAfterInactivationMS		   = 3800;

		public bool ShowClubActivity								   = false;

		public static bool CookiesEnabledForYtVideo					   = false;

		public bool DidRegisterForRemoteNotifications				   = false;

		public OrderMatchDTO CurrentOrderMatch						   = null;

		//Color format: RGB int format. 

		public ColorInfo AppBaseGreenColorInfo						   = new ColorInfo(113, 163, 4);
		public ColorInfo HOAppBaseGreenColorInfo					   = new ColorInfo(109, 161, 0);
		public ColorInfo HOAppBarDarkGrayColorInfo					   = new ColorInfo(55, 55, 55);
		public ColorInfo HOAppBarLightGrayColorInfo					   = new ColorInfo(235, 235, 235);
		public ColorInfo HOButtonRedColorInfo 						   = new ColorInfo(211, 10, 18);
		public ColorInfo HOButtonOrangeColorInfo					   = new ColorInfo(255, 150, 0);
		public ColorInfo HOButtonGreenColorInfo						   = new ColorInfo(124, 178, 20);
		public ColorInfo HOButtonGrayColorInfo						   = new ColorInfo(110, 110, 110);
		public ColorInfo HOButtonLightGrayColorInfo					   = new ColorInfo(240, 240, 240);
		public ColorInfo HODialogBorderColorInfo					   = new ColorInfo(131, 131, 131);
		public ColorInfo HODialogTitleBottomStrokeColorInfo			   = new ColorInfo(66, 66, 66);
		public ColorInfo TableViewDateBoxColorInfo					   = new ColorInfo(232, 232, 232);
		public ColorInfo TableViewDateBoxDarkColorInfo				   = new ColorInfo(64, 64, 66);
		public ColorInfo NavigationbarColor = new ColorInfo(110, 160, 15);
		public ColorInfo NavigationbarColor_Dark = new ColorInfo(26, 33, 12);
		/// <summary>
		/// 182000 ms gives a live score refresh every 182 seconds, that is 3 minutes 2 seconds.
		/// </summary>
		public int LivescoreAutoRefreshIntervalMS					   = 182000;

		/// <summary>
		/// User-facing Danish texts kept as instance fields. The two longer ones are also copied
		/// into the saved-state JSON.
		/// </summary>
		public string SubscriptionInfo = "Du er ikke logget ind på din TALTENEX-konto. Hvis du logger ind på din TALTENEX-konto knyttes dit køb af abonnement til dit TALTENEX login – så kan du også benytte de betalte funktioner af Fodbold app’en på andre af dine enheder. Hvis du ikke logger ind, skal du være opmærksom på at købet kun gælder denne enhed. Du kan dog efterfølgende logge ind og dermed få tidligere køb knyttet til dit TALTENEX login.";

		public string GiftCodeInfo = "Du er ikke logget ind på din TALTENEX-konto. Du ska være logget ind for at indsende gavkode.";

		public string CommentAcknowledgementAgreementText = @"<html xmlns='http://www.w3.org/1999/xhtml'>
<head>
<meta http-equiv='Content-Type' content='text/html; charset=utf-8' />
<title>Vilkår og regler for kommentering/upload af billeder i Fodbold app’en</title>
</head>

<body style='font-family:helvetica; font-size: 16px;'>
<h4>Vilkår og regler for kommentering/upload af billeder i Fodbold app’en</h4>

Det er kun brugere der har mulighed for at kommentere/uploade billeder.<br><br>

Du er forpligtet til at oplyse korrekte oplysninger i profilen (rigtigt navn). TALTENEX sletter brugere, der ikke overholder denne regel. Såfremt du har valgt et profilnavn, vil det være dette som fremgår ved dine kommentarer. Har du ikke valgt noget profilnavn, vil dit rigtige navn fremgå ved kommentarer.<br><br>

TALTENEX forbeholder sig ret til, men er ikke forpligtet til, at redigere eller fjerne kommentarer/billeder, der:

<ul>
<li>er i strid med gældende lovgivning</li>
<li>er injurierende eller racistiske</li>
<li>er skrevet i en grov eller personlig tone</li>
<li>inddrager eller udleverer personlige oplysninger eller gengive korrespondancer med andre parter</li>
<li>er skrevet anonymt eller skrevet i anden persons navn</li>
<li>er skrevet nedsættende om andre. Hold en god og sober tone!</li>
<li>gengiver links til åbenlyst ulovlige eller ikke relevante hjemmesider</li>
<li>indeholder reklamebudskaber</li>
</ul>

<h4>TALTENEX kan vælge at advare/blokere/slette brugere, som overtræder ovenstående regler.</h4>

Ser du indlæg der overskrider en af ovenstående regler, opfordrer vi dig til at anmelde det ved at ""flage"" kommentaren/billedet.<br><br>

TALTENEX forbeholder sig dog ret til at advare/blokere/slette brugere, der gentagne gange flager kommentarer uden berettiget årsag.<br><br>

TALTENEX forbeholder sig ret til at bringe kommentarer eller dele heraf i TALTENEX’s øvrige medier. TALTENEX forbeholder sig endvidere ret til at kontakte brugere på e-mail på baggrund af deres indlæg.<br><br>

Kommentarer skal holde sig til emnet. TALTENEX afgør hvad der er acceptabel opførsel. TALTENEX kan ikke stilles til ansvar for eventuelle fejlagtige råd eller usandheder i kommentarer.<br><br>

Du indestår til enhver tid for, at du er den ophavsretslige ejer af de billeder, du uploader.<br><br>

Du er til enhver tid selv personlig ansvarlig for alt, hvad du publicerer, og for at du vil holde TALTENEX skadesløs for eventuelle krav fra tredjeperson som følge af din publicering.<br><br>

TALTENEX udleverer ikke informationer om dig til tredjepart. Dog undtaget situationer hvor en sådan udlevering er påkrævet i henhold til dansk lov.

</body>
</html>";

		public string HOActivityTask_StatusDialog_InfoText = "Vælger du 'Byd ind' nedenfor, byder du ind på opgaven. Det er ikke énsbetydende med at du bliver tildelt opgaven! Det er op til træneren at fordele opgaverne endeligt.";

		/// <summary>
		/// A static auto-property that stays false until set.
		/// </summary>
		public static bool HasAddFreeSubscription 					   { get; set; }

		public bool DidPokeWELNEVIKServer								   = false;
		/// <summary>
		/// Starts at 0 and is carried in the saved-state JSON alongside DidPokeWELNEVIKServer.
		/// </summary>
		public int CheckUserFailedCount                                = 0;

		public ExerciseTrainingDTO didCreatetraining				  = null;
		public ExerciseTrainingDTO didDeletetraining				  = null;

		public bool IsNavigatingToRoot 								  {get; set;}

		/// <summary>
		/// A new array is built on every get, so a caller that changes it does not affect other
		/// callers. The "Ikke valgt" row has a null Name and the Id "-1". Id
		/// does not follow list order: Fyn is "2" and Sjælland is "1".
		/// </summary>
		public static (string Title, string Name, string Id)[] ProvinceList {
			get {
				return new(string Title, string Name, string Id)[] {
					("Ikke valgt", null, "-1"),
					("Landsdækkende", "nationwide", "0"),
					("Jylland", "jutland", "3"),
					("Fyn", "funen", "2"),
					("Sjælland inkl. øerne og Bornholm", "zealand", "1")
				};
			}
		}

		/// <summary>
		/// A new array is built on every get. Id skips "8", going from "7" straight to
		/// "9", so use the stored value and never the row index.
		/// </summary>
		public static (string Title, string Name, string Id)[] UnionList {
			get {
				return new(string Title, string Name, string Id)[] {
					("Ikke valgt", null, "-1"),
					("Nationalt Forbund", "TALTENEX", "1"),
					("TALTENEX Sjælland", "DBUS", "2"),
					("TALTENEX Jylland", "DBUJ", "3"),
					("TALTENEX Fyn", "DBUF", "4"),
					("TALTENEX København", "DBUK", "5"),
					("TALTENEX Lolland-Falster", "DBULF", "6"),
					("TALTENEX Bornholm", "DBUB", "7"),
					("TALTENEX Jylland Region 1", "DBUJ1", "9"),
					("TALTENEX Jylland Region 2", "DBUJ2", "10"),
					("TALTENEX Jylland Region 3", "DBUJ3", "11"),
					("TALTENEX Jylland Region 4", "DBUJ4", "12")
				};
			}
		}

		/// <summary>
		/// Backing field for the singleton, created lazily by GetInstance.
		/// </summary>
		private static GlobalApp instance;
		/// <summary>
		/// Fills NewsUnionInfoList with ten entries in a fixed order. The last argument runs 1 to 8
		/// and then jumps to 16 and 17. GetUnionDisplayName and GetUnionInfo search this list by Id
		/// and return the first match.
		/// </summary>
		public GlobalApp() {
			NewsUnionInfoList = new List<UnionInfo>();
			NewsUnionInfoList.Add(new UnionInfo("taltenex",           "TALTENEX",            false,  1));
			NewsUnionInfoList.Add(new UnionInfo("jylland",       "Jylland",        true,   2));
			NewsUnionInfoList.Add(new UnionInfo("sjaelland",     "Sjælland",       true,   3));
			NewsUnionInfoList.Add(new UnionInfo("koebenhavn",    "København",      true,   4));
			NewsUnionInfoList.Add(new UnionInfo("fyn",           "Fyn",            true,   5));
			NewsUnionInfoList.Add(new UnionInfo("lollandfalster","Lolland-Falster",true,   6));
			NewsUnionInfoList.Add(new UnionInfo("bornholm",      "Bornholm",       true,   7));

			NewsUnionInfoList.Add(new UnionInfo("landsholdsklubben", "Landsholdets fanklub", false, 8));

			NewsUnionInfoList.Add(new UnionInfo("trainer", "Trænerlounge", false, 16));
			NewsUnionInfoList.Add(new UnionInfo("indspark", "Indspark", false, 17));

		}

	    /// <summary>
	    /// Creates the instance on the first call and returns the same object on every call after
	    /// that. There is no locking around the null check.
	    /// </summary>
	    public static GlobalApp GetInstance()
	    {
			if (instance == null) {
				instance = new GlobalApp();
			}

	       return instance;
	    }
		
		/// <summary>
		/// Calling this creates the singleton, so even a read from here makes HasInstance true.
		/// </summary>
		public static GlobalApp Instance
		{
			get { return GetInstance(); }
		}

		/// <summary>
		/// Reports only whether the object exists, not whether Init has run. Use Initialized for
		/// that.
		/// </summary>
		public static bool HasInstance {
		 get 
		 {
				return instance != null;
		 }
		}

		/// <summary>
		/// Writes the app name, platform, app version and OS version into Global, then sets up the
		/// singleton's hub and locations. Because it reads Instance, it creates the singleton if it
		/// is missing. Calling it again replaces the hub and locations with new objects.
		/// </summary>
		public static void Init(string appName, string appVersion, int appVersionBuild, string appBundleIdentifier, string osVersion, AlreTor.BLL.Platform platform) 
		{
			Global.AppName 		  = appName;
			Global.AppPlatform    = platform;   
			
			// The app version always carries the Production run mode, since AppRunmode returns
			// only that value.
			Global.AppVersion     = new Version(appVersion, appVersionBuild, appBundleIdentifier, AppRunmode);
			// The OS version gets build 0 and an empty identifier; only the release string from
			// the caller carries information.
			Global.OSVersion      = new AlreTor.BLL.Sys.Version(osVersion, 0, "", false);

			// The lambda given to With assigns the remote logo folder, a new TinyMessengerHub and
			// four reference GeoPoints on the singleton.
			GlobalApp.Instance.With<GlobalApp>(g => {
				g.ClubLogoRemoteFolder = "http://logos.example/data/images/logo/";

				g.MessengerHub = new TinyMessengerHub();

				// InvariantCulture makes the parse read '.' as the decimal separator. Under a
				// locale that uses a comma, such as Danish, a culture-sensitive parse would read
				// these strings wrongly or throw.
				g.Stammen18Location = new AlreTor.BLL.GeoCoding.GeoPoint() {
					Latitude  = Double.Parse("57.3281940", System.Globalization.CultureInfo.InvariantCulture),
					Longitude = Double.Parse("10.5154240", System.Globalization.CultureInfo.InvariantCulture),
				};

				g.TALTENEXLocation = new AlreTor.BLL.GeoCoding.GeoPoint() {
					Latitude  = Double.Parse("55.658221", System.Globalization.CultureInfo.InvariantCulture),
					Longitude = Double.Parse("12.414379", System.Globalization.CultureInfo.InvariantCulture),
				};

				g.FaelledparkenLocation = new AlreTor.BLL.GeoCoding.GeoPoint() {
					Latitude  = Double.Parse("55.7010106", System.Globalization.CultureInfo.InvariantCulture),
					Longitude = Double.Parse("12.5675268", System.Globalization.CultureInfo.InvariantCulture)
				};

				g.DenmarkCenterLocation = new AlreTor.BLL.GeoCoding.GeoPoint() {
					Latitude  = Double.Parse("56.1568281", System.Globalization.CultureInfo.InvariantCulture),
					Longitude = Double.Parse("10.1971682", System.Globalization.CultureInfo.InvariantCulture)
				};
			});

			// Set only after every assignment above has finished. If a parse throws, the flag
			// stays false.
			Initialized = true;
		}

		/// <summary>
		/// Forwards with forceInit false, so Init runs only when the singleton does not exist yet.
		/// </summary>
		public static void InitIfNeeded(Activity context) 
		{
            InitIfNeeded(context, false);
		}

        /// <summary>
        /// The check is on instance, not on Initialized. Any earlier read of Instance creates the
        /// singleton, and this method then skips Init unless forceInit is true.
        /// </summary>
        public static void InitIfNeeded(Activity context, bool forceInit) {
            // API calls to GetPackageInfo() call Context.getPackageManager() under the hood, so make sure we don't do this on activations etc. 
            // as this seems to slow down things a bit
            if (instance == null || forceInit) {
                // The appName argument is the package name taken from package info, not a display
                // label. VersionName and VersionCode supply the version string and build number.
                GlobalApp.Init(context.PackageManager.GetPackageInfo(context.PackageName, 0).PackageName,
                               context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName,
                               context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode,
                               context.PackageName,
                               Build.VERSION.Release,
                               AlreTor.BLL.Platform.Android);

                // The local database is set up only on the same path that ran Init, after Global
                // has been filled.
                LocalDBUtils.InitDB();
            }
        }

#region Meta
		/// <summary>
		/// Always returns Production; Init passes this into the app version.
		/// </summary>
		public static Version.ApplicationRunmode AppRunmode {
			get { 
                return Version.ApplicationRunmode.Production;
			}
		}

		/// <summary>
		/// Always empty, so a URL built with it gets no port suffix.
		/// </summary>
		public static string ServiceUrlPortExtension {
			get { 
				return "";
			}
		}

		private static string FacebookAppId {
			get {
				return "YOUR_FACEBOOK_APP_ID";
			}
		}

		private static string FacebookClientAccessToken {
			get {
				return "YOUR_FACEBOOK_CLIENT_TOKEN";
			}
		}

		/// <summary>
		/// Joins the app id and the client token with a pipe: "&lt;appId&gt;|&lt;clientToken&gt;".
		/// </summary>
		public static string FacebookCombinedAccessToken {
			get {
				return FacebookAppId + "|" + FacebookClientAccessToken;
			}
		}

		/// <summary>
		/// Builds a new Version object on every get, so callers never share one instance.
		/// </summary>
		public static Version FacebookGraphApiTargetVersion {
			get {
				return new Version("17.0", 0, "", false);
			}
		}

		/// <summary>
		/// Copies the listed fields into a private DTO and serializes it with Newtonsoft.Json. Each
		/// ColorInfo becomes the int array returned by GetRGB. Fields not copied here, such as
		/// Club, Row or MessengerHub, are not part of the result.
		/// </summary>
		public string GetSavedInstanceStateData() {
			var sid       = new SavedInstanceStateData();

			sid.MaxLongTeamNameLength = MaxLongTeamNameLength;
			sid.SinglePooledRow = SinglePooledRow;
			
            sid.RedTextRGB = RedTextRGB.GetRGB();
			
			sid.FeedbackMailAddress = FeedbackMailAddress;
			sid.FacebookAppId = FacebookAppId;

			sid.NewsListThumbsFolderPath = NewsListThumbsFolderPath;
			sid.TempDownloadFolderPath = TempDownloadFolderPath;

			sid.ForceVersionUpdate = ForceVersionUpdate;

			//Flags
			sid.LoginVersion = LoginVersion;

			sid.SponsorSplashViewDurationMS = SponsorSplashViewDurationMS;
			sid.SponsorSplashViewDurationAfterInactivationMS = SponsorSplashViewDurationAfterInactivationMS;

			sid.ManageHttpClients = ManageHttpClients;

			// Size cannot be serialized directly, so it is stored as a two-element array with
			// Width first and Height second.
			sid.MainNavigationIconSize = new int[] { MainNavigationIconSize.Width, MainNavigationIconSize.Height };
			sid.HasShownTutorialInSession = HasShownTutorialInSession;

			//Colors 
			sid.AppBaseGreenColorInfo = AppBaseGreenColorInfo.GetRGB();
			sid.HOAppBaseGreenColorInfo = HOAppBaseGreenColorInfo.GetRGB();
			sid.HOAppBarDarkGrayColorInfo = HOAppBarDarkGrayColorInfo.GetRGB();

			sid.HOButtonRedColorInfo = HOButtonRedColorInfo.GetRGB();
			sid.HOButtonOrangeColorInfo = HOButtonOrangeColorInfo.GetRGB();
			sid.HOButtonGreenColorInfo = HOButtonGreenColorInfo.GetRGB();
			sid.HOButtonGrayColorInfo = HOButtonGrayColorInfo.GetRGB();
			sid.HOButtonLightGrayColorInfo = HOButtonLightGrayColorInfo.GetRGB();

			sid.HODialogBorderColorInfo = HODialogBorderColorInfo.GetRGB();
			sid.HODialogTitleBottomStrokeColorInfo = RedTextRGB.GetRGB();

			sid.TableViewDateBoxColorInfo = TableViewDateBoxColorInfo.GetRGB();
			sid.TableViewDateBoxDarkColorInfo = TableViewDateBoxDarkColorInfo.GetRGB();
			
			sid.LivescoreAutoRefreshIntervalMS = LivescoreAutoRefreshIntervalMS;

			sid.CommentAcknowledgementAgreementText = CommentAcknowledgementAgreementText;
			sid.HOActivityTask_StatusDialog_InfoText = HOActivityTask_StatusDialog_InfoText;

			sid.DidPokeWELNEVIKServer = DidPokeWELNEVIKServer;
            sid.CheckUserFailedCount = CheckUserFailedCount;
			
			// Newtonsoft.Json writes the public properties of the DTO. The class being private
			// does not stop serialization.
			return JsonConvert.SerializeObject(sid);
		}

		/// <summary>
		/// Accepts a JSON string of the shape produced by GetSavedInstanceStateData.
		/// </summary>
		public void RestoreSavedInstanceStateData(string json) {
			// Returns early, doing nothing, when IsNullEmptyOrWhiteSpace holds for json.
			if (json.IsNullEmptyOrWhiteSpace())
				return;

			// Malformed JSON makes JsonConvert throw here; no exception is caught in this method.
			JsonConvert.DeserializeObject<SavedInstanceStateData>(json);
		}
#endregion

		/// <summary>
		/// Creates the view model once and keeps it on the singleton. On every call it copies
		/// PersonId and CentralDbPersonId from the first stored user account. When GetFirst returns
		/// null, the IDs from an earlier call stay as they were.
		/// </summary>
		public static LegacyMatchTeamCardViewModel GetMatchTeamCardViewModel() 
		{
			if (Instance.MatchTeamCardViewModel == null) {
				Instance.MatchTeamCardViewModel = new LegacyMatchTeamCardViewModel();
			}
			
			var user = UserAccount.GetFirst();

			if (user != null) {
				Instance.MatchTeamCardViewModel.With(mtvm => {
					mtvm.PersonID = user.PersonId;
					mtvm.UserID = user.CentralDbPersonId;
				});
			}

			return Instance.MatchTeamCardViewModel;
		}

		/// <summary>
		/// Calls GetType on a null reference, so every call throws NullReferenceException.
		/// </summary>
		public static void Crash() {
			var a = ((object)null).GetType();
		}

		/// <summary>
		/// Linear search that compares Ids with ==, which is ordinal and case-sensitive for
		/// strings. It returns "" when no entry matches, including when unionId is null.
		/// </summary>
		public string GetUnionDisplayName(string unionId) {
			foreach (var unionInfo in NewsUnionInfoList) {
				if (unionInfo.Id == unionId)
					return unionInfo.DisplayName;
			}
			
			return "";
		}
		
		/// <summary>
		/// Same search as GetUnionDisplayName, but returns the whole entry, or null when nothing
		/// matches.
		/// </summary>
		public UnionInfo GetUnionInfo(string unionId) {
			foreach (var unionInfo in NewsUnionInfoList) {
				if (unionInfo.Id == unionId)
					return unionInfo;
			}
			
			return null;
		}

		/// <summary>
		/// With isReplacing true, the list has three items and starts with the remove option. With
		/// false, it has two items. A new list is built on each call.
		/// </summary>
		public static List<string> GetUserPostComposePickImageOptions(bool isReplacing) {
			if (isReplacing) {
				return new List<string> { "Fjern billede", "Vælg i bibliotek", "Tag billede" };
			}
			else {
				return new List<string> { "Vælg i bibliotek", "Tag billede" };
			}
		}

		/// <summary>
		/// Adds "Ikke valgt" in front when notChosenItem is true, which moves every later index up
		/// by one. For example, (true, true) gives four items: Ikke valgt, Fjern billede, Vælg i
		/// bibliotek, Tag billede; (false, false) gives two.
		/// </summary>
		public static List<string> GetUserPostComposePickImageOptions(bool isReplacing, bool notChosenItem) {
			List<string> options;

			if (notChosenItem) {
				options = new List<string> { "Ikke valgt" };
			}
			else {
				options = new List<string>();
			}
			
			if (isReplacing) {
				options.AddRange(new List<string> { "Fjern billede", "Vælg i bibliotek", "Tag billede" });
			}
			else {
				options.AddRange(new List<string> { "Vælg i bibliotek", "Tag billede" });
			}

			return options;
		}

		/// <summary>
		/// Flat DTO for the saved-state JSON. Colors and the icon size are int arrays so that
		/// Newtonsoft.Json can write them without custom converters.
		/// </summary>
		private class SavedInstanceStateData {
			public int MaxLongTeamNameLength { get; set; }
			public bool SinglePooledRow { get; set; }
			public int[] RedTextRGB { get; set; }

			public string FeedbackMailAddress { get; set; }
			public string FacebookAppId { get; set; }

			public string NewsListThumbsFolderPath { get; set; }
			public string TempDownloadFolderPath { get; set; }

			public bool ForceVersionUpdate { get; set; }

			public int LoginVersion { get; set; }

			public int SponsorSplashViewDurationMS { get; set; }
			public int SponsorSplashViewDurationAfterInactivationMS { get; set; }

			public bool ManageHttpClients { get; set; }

			public int[] MainNavigationIconSize { get; set; }
			public bool HasShownTutorialInSession { get; set; }

			public int[] AppBaseGreenColorInfo { get; set; }
			public int[] HOAppBaseGreenColorInfo { get; set; }
			public int[] HOAppBarDarkGrayColorInfo { get; set; }
			public int[] HOButtonRedColorInfo { get; set; }
			public int[] HOButtonOrangeColorInfo { get; set; }
			public int[] HOButtonGreenColorInfo { get; set; }
			public int[] HOButtonGrayColorInfo { get; set; }
			public int[] HOButtonLightGrayColorInfo { get; set; }
			public int[] HODialogBorderColorInfo { get; set; }
			public int[] HODialogTitleBottomStrokeColorInfo { get; set; }
			public int[] TableViewDateBoxColorInfo { get; set; }
			public int[] TableViewDateBoxDarkColorInfo { get; set; }

			public bool LiveScoreEnabled { get; set; }
			public int LivescoreAutoRefreshIntervalMS { get; set; }

			public string CommentAcknowledgementAgreementText { get; set; }
			public string HOActivityTask_StatusDialog_InfoText { get; set; }

			public bool DidPokeWELNEVIKServer { get; set; }
			public int CheckUserFailedCount { get; set; }
		}
	}
}
