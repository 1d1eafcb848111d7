/*
 * A developer sandbox page: a fragment that, on its first start, builds a slim header and a
 * sectioned recycler list whose rows each carry a click action. The list data lives in the view
 * model's SectionedListItems, and a tap is routed by index path back into that nested list to run
 * the row's action. The rows open diagnostic pages, call view-model test actions or run local Test
 * methods, and those methods build throwaway views straight into SafeView with constraint helpers.
 * BeginRxViewInteraction turns interaction requests from the view model into dialogs or pages
 * before passing them to the base class. Several fields keep state between taps, so that a
 * repeated call reuses, reopens or toggles what an earlier call created.
 */
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Referee;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UserNotification;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Map;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using TALTENEX.Fodbold.Droid.AppUI.Player;
using TALTENEX.Fodbold.Droid.AppUI.Referee;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppUI.RuntimeLog;
using TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence;
using TALTENEX.Fodbold.Droid.AppUI.Splash;
using TALTENEX.Fodbold.Droid.AppUI.TemplateViews;
using TALTENEX.Fodbold.Droid.AppUI.Tutorial;
using TALTENEX.Fodbold.Droid.Sandbox.SSDialogTest;
using Google.Android.Material.TextField;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Marquee;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.GeoCoding;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Marquee;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Net;
using AlreTor.BLL.Notification;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static System.ControlChars;
using Feed = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TextAlignment = AlreTor.BLL.TextAlignment;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.Sandbox;

/// <summary>
/// Developer page that binds to SandboxViewModel through IViewFor, so the base class's Rx
/// interaction plumbing can deliver requests to BeginRxViewInteraction below.
/// </summary>
public class SandboxFragment : Fodbold.Droid.AppUI.Base.FragmentBase, IViewFor<SandboxViewModel>
{
    /// <summary>
    /// Slim header added by InitPagerHeader; InitRecyclerView anchors the list under it, so it must
    /// be set first.
    /// </summary>
    private TALTENEX.Fodbold.Droid.AppUI.PageHeaders.SlimPageHeaderView _pageHeader;

    /// <summary>
    /// Editor mode settings saved by the recurrence callback and handed back to the editor when it
    /// is reopened.
    /// </summary>
    private string                          _recurrenceEditorSettingsLocalStore;
    /// <summary>
    /// Last rule returned by the recurrence editor; while it is null or empty, TestRecurrenceEditor
    /// opens a blank editor instead of editing.
    /// </summary>
    private string                          _recurrenceRule;
    /// <summary>
    /// Current editor instance, read by the UpdateRecur callback to capture its mode settings.
    /// </summary>
    private RecurrenceEditorFragment        _recurrenceEditor;
    /// <summary>
    /// Held in a field because the Save closure reads the comment back through it after the user
    /// has typed.
    /// </summary>
    private CommentStreamViewModel.AddCommentViewInteraction _addCommentViewInteraction;
    /// <summary>
    /// Non-null while the pushed version page is on screen; TestSwitchActivityTransitionLess uses
    /// it to choose between push and pop.
    /// </summary>
    private Fodbold.Droid.AppUI.About.VersionViewFragment _versionFragment;
    private int                             _versionFragmentCount;
    /// <summary>
    /// Container for the hyphenation samples; it must exist before the local AddField helper in
    /// TestHyphenation runs.
    /// </summary>
    private LinearLayout                    _hyphenationFieldStack;
    /// <summary>
    /// Created once by TestSSTextSwitcher; later calls only change its text.
    /// </summary>
    private SSTextSwitcher                       _textSwitcher;

    /// <summary>
    /// Test pages for the web-view examples; the two example methods both load SSWebView_url_dr_2.
    /// </summary>
    private const string SSWebView_url_short = "https://file.devhost.example/testapp/sswebview-short.html";
    private const string SSWebView_url_medium = "https://file.devhost.example/testapp/sswebview-medium.html";
    private const string SSWebView_url_long = "https://file.devhost.example/testapp/sswebview-long.html";
    private const string SSWebView_url_dr_1 = "https://www.dr.dk/";
    private const string SSWebView_url_dr_2 = "https://www.dr.dk/sporten/fodbold/landsholdet/danmark-slaar-nordirland-1-0-og-topper-em-kvalifikationsgruppe";

    /// <summary>
    /// Canvas and five capsule views built on the first TestStatusCapsuleView call and reused
    /// afterwards.
    /// </summary>
    private SSConstraintLayout       _statusCapsuleCanvas;
    private Fodbold.Droid.AppUI.Controls.StatusCapsuleView _statusCapsuleView1;
    private Fodbold.Droid.AppUI.Controls.StatusCapsuleView _statusCapsuleView2;
    private Fodbold.Droid.AppUI.Controls.StatusCapsuleView _statusCapsuleView3;
    private Fodbold.Droid.AppUI.Controls.StatusCapsuleView _statusCapsuleView4;
    private Fodbold.Droid.AppUI.Controls.StatusCapsuleView _statusCapsuleView5;

    /// <summary>
    /// Typed view over the base's BaseViewModel; if the base ever holds a different, non-null type,
    /// the cast in the getter throws InvalidCastException.
    /// </summary>
    public new SandboxViewModel ViewModel
    {
        get => (SandboxViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Explicit IViewFor member for ReactiveUI; the setter casts, so assigning anything other than
    /// a SandboxViewModel (or null) throws.
    /// </summary>
    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        set { ViewModel = (SandboxViewModel)value; }
    }

    /// <summary>
    /// Sets the page look and the UI feature list, then creates the view model with the same
    /// feature array so that page and view model agree on which features are active.
    /// </summary>
    public SandboxFragment()
    {
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = VisualAppearance.Dark;

        UIFeatures = new UIFeature[]
        {
            UIFeature.FloatingMenu,
            UIFeature.SectionedListView,
            UIFeature.ContextMenu
        };

        ViewModel = new SandboxViewModel
        { 
            AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// One-time setup gated on startCount being 1, so later starts do not add a second header or
    /// list. The order matters: the header exists before the recycler view that is placed under it,
    /// and BuildListItemMenu assigns the list model last.
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();

        if (startCount == 1)
        {
            SetDefaultNavigationBarButtons();
            InitPagerHeader();
            InitRecyclerView();
            SetupRX();
            BuildListItemMenu();
        }
    }

    /// <summary>
    /// Lets the view model release its resources after the base teardown; the null check covers a
    /// view model that was never set.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        ViewModel?.CleanUp();
    }


    /// <summary>
    /// Deletes any internal-storage info files before the base handles back navigation, so those
    /// files do not outlive the sandbox page.
    /// </summary>
    public override bool OnBackNavigation()
    {
        StorageUtils.Diagnostics.DeleteAnyInternalStorageInfoFiles();

        return base.OnBackNavigation();
    }
    /// <summary>
    /// Only rows whose payload is a UnifiedMatch react here, by opening the mixed tiles page; any
    /// other payload is ignored.
    /// </summary>
    protected override void OnListItemSelected(ListItemModel listItem)
    {
        if (listItem.Payload is UnifiedMatch)
        {
            new SandboxMixedTilesFragment().Push();
        }
    }


    /// <summary>
    /// Builds the header with no space below it, so the list starts directly under the title.
    /// </summary>
    void InitPagerHeader()
    {
        _pageHeader = PageHeaderFactory.AddSlim(SafeView, new SlimPageHeaderConfiguration
        {
            Title = "Sandbox",
            TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            SpaceBelow = 0
        });
    }

    void InitRecyclerView()
    {
        // The tap handler looks up the row as SectionedListItems[section][row] and runs its
        // ClickAction if one is set. The index path must match the nested list layout; an
        // out-of-range section or row throws.
        RecyclerView = RecyclerViewFactory.Add(SafeView, _pageHeader, 0, indexPath => ViewModel.SectionedListItems[indexPath.Section][indexPath.Row].ClickAction?.Invoke(), UIFeatures);
    }

    /// <summary>
    /// Builds the full sandbox menu as a list of sections, each a list of rows, and assigns it to
    /// the view model. Each row's ClickAction is the code that runs when the row is tapped.
    /// </summary>
    void BuildListItemMenu()
    {
        const string demoSectionTitle = "Demo sider";
        const string developmentSectionTitle = "Udvikling";
        // All rows share this tile type; its string form doubles as the cell identifier that
        // chooses the cell layout.
        var tileIdentifier = TileIdentifier.ListItem;

        // Factory for rows in the demo section. The indexPath parameter is accepted but not used;
        // position comes from list order and the Index numbering at the end.
        ListItemModel AddListItem(string title, IndexPath indexPath, Action clickAction) => new ListItemModel
        {
            Title = title, 
            ClickAction = clickAction, 
            Section = new SectionInfo(demoSectionTitle), 
            CellIdentifier = tileIdentifier.ToString(), 
            ShowChevron = false, 
            TileConfiguration = new ListItemTileConfiguration(tileIdentifier) 
            { 
                ShowVisualClickEffect = true 
            }
        };

        // Same as AddListItem except that the row goes into the development section.
        ListItemModel AddListItemDev(string title, IndexPath indexPath, Action clickAction) => new ListItemModel
        {
            Title = title,
            ClickAction = clickAction,
            Section = new SectionInfo(developmentSectionTitle),
            CellIdentifier = tileIdentifier.ToString(),
            ShowChevron = false,
            TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
            {
                ShowVisualClickEffect = true
            }
        };

        // Development-section row that also shows a subtitle.
        ListItemModel AddListItemDevWithSubtitle(string title, string subtitle, Action clickAction) => new ListItemModel
        {
            Title = title,
            Subtitle = subtitle,
            ClickAction = clickAction,
            Section = new SectionInfo(developmentSectionTitle),
            CellIdentifier = tileIdentifier.ToString(),
            ShowChevron = false,
            TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
            {
                ShowVisualClickEffect = true
            }
        };

        // Placeholder actions for pages without an Android version; each shows the same
        // not-implemented alert.
        void ShowNotImplementedAlert() => DialogUtils.ShowAlert(Activity, "Ikke implementeret i Android", "");
        void RefereeMatchReport() => ShowNotImplementedAlert();
        void ActivitiesPage() => ShowNotImplementedAlert();
        void MessagesPage() => ShowNotImplementedAlert();
        void LoginPage() => ShowNotImplementedAlert();

        // First section: development tools, in display order.
        var sandbox = new List<List<ListItemModel>>
        {
            new List<ListItemModel>
            {
                AddListItemDev("Service Log", null, () =>
                {
                    new RuntimeLogFragment().Push();
                }),
                AddListItemDevWithSubtitle("Nulstil Didomi", "Tilbagekalder samtykke tidligere givet til Didomi CMP", RevokeDidomiConsent),
                AddListItemDev("Vis aktiv tutorial", null, async () =>
                {
                    // Shows the spinner, fetches the tutorial URLs, and only dismisses after
                    // throttle.Finalize completes, so the spinner's visible time is governed by
                    // Throttle and not just by the request.
                    ShowHudSpinner();

                    var throttle = Throttle.Initialize();

                    var tuts = await ServiceAPI.Device.GetListTutorialUrl();

                    await throttle.Finalize();

                    DismissHud();

                    // NotNullAndAny covers both a null result and an empty list, and either case
                    // shows the no-active-tutorial alert.
                    if (tuts.NotNullAndAny())
                    {
                        TutorialActivity.Launch(tuts.ToList());
                    }
                    else
                    {
                        ShowAlertDialog("Der er ingen aktiv tutorial", TXT.Unfortunately, TXT.Ok);
                    }
                }),
                AddListItemDev("Test deep link", null, () =>
                {
                    ViewModel.TestDeepLinkByPropmt();
                }),
                AddListItemDev("Send push-notifikation", null, () =>
                {
                    ViewModel.SendPushNotification();
                }),
                AddListItemDev("Aktiver/deaktiver cookies for YouTube videoer", null, () =>
                {
                    ViewModel.ToggleCookiesForYtVideo();
                }),
                AddListItemDev("Dataforbrug siden start", null, () =>
                {
                    // Reports total bandwidth use since Global.AppStartTime, separated by two
                    // blank lines.
                    ShowAlertDialog($"Dataforbrug siden {Global.AppStartTime}{NewLines(2)}{BandwidthUsage.SharedInstance.TotalReadableUsage}");
                }),
                AddListItemDev("MS Test", null, MSTest),
                AddListItemDev("RNE Test", null, RneTest),
                AddListItemDev("TKM Test", null, TkmTest),
                AddListItemDev("LM Test", null, () =>
                {
                    ViewModel.LMTest();
                }),
                AddListItemDev("MH Test", null, MHTest),
                AddListItemDev("Login dialog", null, () =>
                {
                    ViewModel.TestPasswordInDialog();
                }),
                AddListItemDev(TXT.KlubOfficeTitle, null, () =>
                {
                    NavigationUtils.NavigateOrLogIn(NavigationIdentifier.KlubOfficeMenu);
                }),
                AddListItemDevWithSubtitle("Dialoger", "Eksempler på dialogtyper/designs i appen", () =>
                {
                    ViewModel.ShowCaseDialogs();
                }),
                AddListItemDev("Video player", null, TestVideoHighlights),
                AddListItemDev("Test af ustabilt data på forside", null, () =>
                {
                    // Flips the global test flag for unstable main feed data; the alert text is
                    // chosen from the new value, so it always states the state now in effect.
                    GlobalApp.MainFeedDataTestActive_P13177 = !GlobalApp.MainFeedDataTestActive_P13177;
            
                    string text = GlobalApp.MainFeedDataTestActive_P13177 ?
                        "Test tilstand for MainFeed (forside) er nu aktiveret" + NewLines(2) + "Det betyder at nogle datasets null'es hver anden gang forsiden opdateres. xD" :
                        "Test tilstand for MainFeed (forside) er nu deaktiveret";
                    
                    DialogUtils.ShowAlert(Context, text, TXT.Info + " - P13177");
                }),
                AddListItemDev("Lokal notifikation", null, () =>
                {
                    TestLocalNotification();
                }),
                AddListItemDev("Skærm oplysninger", null, () =>
                {
                    // Collects display metrics and system bar heights into a CRLF-separated
                    // message for a single alert.
                    var density = DisplayHelper.SharedInstance.Metrics.Density;
                    var scaled = DisplayHelper.SharedInstance.Metrics.ScaledDensity;
                    var dpi = DisplayHelper.SharedInstance.Metrics.DensityDpi;
                    var osVersion = Global.OSVersion;
                    var statusBar = DisplayHelper.SharedInstance.StatusBarHeight;
                    var navigationBar = DisplayHelper.SharedInstance.SystemNavigationBarHeight;
                    var resolution = $"{Screen.Width} x {Screen.Height}";

                    string message = "";
                    message += $"Resolution: {resolution}";
                    message += "\r\n";
                    message += $"Density (tæthed): {density}";
                    message += "\r\n";
                    message += $"ScaledDensity: {scaled}";
                    message += "\r\n";
                    message += $"DensityDpi: {dpi}";
                    message += "\r\n";
                    message += $"StatusBar H: {statusBar}";
                    message += "\r\n";
                    message += $"NavigationBar H: {navigationBar}";
                    message += "\r\n";
                    message += $"OS version: {osVersion}";

                    DialogUtils.ShowAlert(Context, message, "Skærm oplysninger");
                }),
                AddListItemDev("Mixed Tiles", null, () =>
                {
                    new SandboxMixedTilesFragment().Push();
                }),
                AddListItemDev("Dommer kampindberetning", null, RefereeMatchReport),
                AddListItemDev("Crash app", null, GlobalApp.Crash),
            }
        };

        // Web API
        if (Global.AppVersion.IsDevelopment)
        {
            // Development builds only: the Web API picker is inserted at position 0 of the first
            // section. This runs before the Index numbering, so it gets index 0. The returned task
            // is discarded.
            sandbox[0].Insert(0, AddListItemDevWithSubtitle("Web API", "Her kan vælges om app'en skal hente data fra gammelt eller nyt Web API", () => _ = ViewModel.PickTestWebAPIVersion()));
        }

        // Pages
        sandbox.Add(new List<ListItemModel>
        {
            AddListItem("Aktiviteter", null, ActivitiesPage),
            AddListItem("Beskeder", null, MessagesPage),
            AddListItem("Login side", null, LoginPage),
            AddListItem("Login sheet", null, ViewModel.PresentLogin),
            AddListItem("Log ud", null, ViewModel.RequestLogOut),
        });

        // Third section, built inline because it needs its own section title, which the local
        // factories do not offer.
        sandbox.Add(new List<ListItemModel>
        {
            new ListItemModel
            {
                Title = "Haptic feedback",
                ClickAction = () =>
                {
                    new SandboxHapticFeedbackFragment().Push();
                },
                Section = new SectionInfo("Haptic Feedback"),
                CellIdentifier = tileIdentifier.ToString(),
                ShowChevron = false,
                TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
                {
                    ShowVisualClickEffect = true
                }
            },
        });

        // Gives every row a running Index across all sections. With the rows above, a development
        // build has 23 rows in the first section, 5 in the second and 1 in the third, 29 in all,
        // so Index runs from 0 to 28. Other builds have 28 rows, indexed 0 to 27.
        var i = 0;
        sandbox.Flatten().ForEach(x => x.Index = i++);

        // Assigned last so the list receives the complete model, including the inserted row and
        // the indexes.
        ViewModel.SectionedListItems = sandbox;
    }

    /// <summary>
    /// Shows a product-style dialog with title, button text, centered semi-bold message, a
    /// separator line, a target web URL and a remote header image.
    /// </summary>
    void MSTest()
    {
        var config = new FootballDialogConfiguration();
        config.Title = "Køb den nye landsholdstrøje";
        config.ButtonText = "Køb den her";
        config.Message = "Nu er den endelig til salg";
        config.MessageTextAlignment = TextAlignment.Center;
        config.MessageFontWeight = MontserratFontWeight.SemiBold;
        config.AddLine = true;
        config.WebUrl = "https://web.sportsunion.example/fodboldapp?page=ExerciseTraining&exerciseTrainingId=7820";
        config.ImageRef = new ImageReference("https://file.sportsunion.example/images/news/821c5484-b99a-4245-b281-b0f076a8c6ff_feed.jpg", ImageReference.ReferenceType.RemoteUrl);

        FootballDialog.ShowAlert(Context, config);
    }

    /// <summary>
    /// Opens the player match page.
    /// </summary>
    void RneTest()
    {
        new PlayerMatchFragment().Push();
    }

    /// <summary>
    /// Opens the referee dialog list page.
    /// </summary>
    void TkmTest()
    {
        new RefereeDialogListFragment().Push();
    }

    /// <summary>
    /// Presents the tile development page modally, where most other rows push.
    /// </summary>
    void MHTest()
    {
        new TileDev.MHTileDevFragment().Present();
    }

    void ShowSecondaryEmailInputDialog(Action doneAction)
    {
    }

    async void LoadMatchAndStartTemplateController()
    {
        // Fetches the extended match for a fixed pair of IDs, then opens the template controller
        // page with the converted match; SingleOrDefault supplies the one expected result.
        var result = await ServiceAPI.Match.GetMatchExtended(191689, 345049);

        new TemplateFlexibleControllerFragment
        {
            ViewModel =
            {
                Match = UnifiedMatch.From(result.SingleOrDefault)
            }
        }.Push();
    }

    /// <summary>
    /// Stacks four colored bars in a vertical LinearLayout, then lets AddFiller take the remaining
    /// height in magenta. Left and right insets of 10.Px() and a height of Screen.Width minus
    /// 20.Px() make the box a square as wide as the inset area.
    /// </summary>
    void TestLinearLayoutFiller()
    {
        var ll = new LinearLayout(Context);
        ll.Orientation = Orientation.Vertical;
        ll.SetBackgroundColor(StyleManager.AppColor.Black.Color);

        (SafeView as SSConstraintLayout).With(x =>
        {
            x.AddViewWithId(ll);
        });

        new[]
        {
            ll.ConstrainLeft(10.Px()),
            ll.ConstrainRight(10.Px()),
            ll.ConstrainTop(50.Px()),
            ll.ConstrainHeight(Screen.Width - 20.Px()),
        }.Activate();

        for (int i = 0; i < 4; i++)
        {
            var view = new FrameLayout(Context);
            // Bars alternate yellow and sky blue by index parity, so the boundary between each
            // pair of bars is visible.
            view.SetBackgroundColor(i.IsOdd() ? StyleManager.AppColor.DangerYellow.Color : StyleManager.AppColor.SkyBlue.Color);
            view.SetLinearLayoutParameters(LP.MatchParent, 20.Px());
            ll.Add(view);
        }

        ll.AddFiller(StyleManager.AppColor.Magenta.Color);
    }

    /// <summary>
    /// Puts eight alternating 33.Px() bars into a scroll view built by ScrollViewFactory. The
    /// scroll callback is empty.
    /// </summary>
    void TestScrollViewFiller()
    {
        var sv = ScrollViewFactory.Create(Context, scrolled =>
        {

        });

        sv.SetBackgroundColor(StyleManager.AppColor.Black.Color);

        (SafeView as SSConstraintLayout).With(x =>
        {
            x.AddViewWithId(sv);
        });

        new[]
        {
            sv.ConstrainLeft(10.Px()),
            sv.ConstrainRight(10.Px()),
            sv.ConstrainTop(50.Px()),
            sv.ConstrainHeight(Screen.Width - 20.Px()),
        }.Activate();

        for (int i = 0; i < 8; i++)
        {
            var view = new FrameLayout(Context);
            view.SetBackgroundColor(i.IsOdd() ? StyleManager.AppColor.DangerYellow.Color : StyleManager.AppColor.SkyBlue.Color);
            view.SetLinearLayoutParameters(LP.MatchParent, 33.Px());
            sv.AddStackedSubview(view);
        }
    }

    /// <summary>
    /// Checks that the scroll view reports its content height. The view starts at 75% of the screen
    /// height, and once ContentSizeChanged fires the height constraint is replaced with the
    /// measured content height.
    /// </summary>
    void TestScrollViewContentHeightMeasuring()
    {
        var sv = new ScrollViewExtended(Context);
        sv.SetBackgroundColor(StyleManager.AppColor.Black.Color);

        (SafeView as SSConstraintLayout).With(x =>
        {
            x.AddViewWithId(sv);
        });

        // Each content size change logs the measured height and applies it as the new height, so
        // the view shrinks or grows to exactly fit its stacked bars.
        sv.ContentSizeChanged = sz =>
        {
            SSLogger.Log($"ScrollView content size measuring ## ContentSize.Height: {sv.ContentSize.Height}");

            new[]
            {
                sv.ConstrainHeight(sv.ContentSize.Height)
            }.Activate();
        };

        new[]
        {
            sv.ConstrainLeft(10.Px()),
            sv.ConstrainRight(10.Px()),
            sv.ConstrainTop(50.Px()),
            sv.ConstrainHeight(Screen.Height.Percent(75)), // initial value is not reflected with 'WRAP_CONTENT' (LP.WrapContent)
        }.Activate();

        // Running total of the heights given to the bars, 8 times 33.Px(), logged so it can be
        // compared with the ContentSize.Height logged above.
        var pixelsTotal = 0;

        for (int i = 0; i < 8; i++)
        {
            var px = 33.Px();
            pixelsTotal += px;

            var view = new FrameLayout(Context);
            view.SetBackgroundColor(i.IsOdd() ? StyleManager.AppColor.DangerYellow.Color : StyleManager.AppColor.SkyBlue.Color);
            view.SetLinearLayoutParameters(LP.MatchParent, px);
            sv.AddStackedSubview(view);
        }

        SSLogger.Log($"ScrollView content size measuring ## Input total pixels: {pixelsTotal}");
    }

    /// <summary>
    /// Shows a plain info alert through FootballDialog.
    /// </summary>
    void TestFootballDialog()
    {
        FootballDialog.ShowAlert(Context, "Fra UI", TXT.Info);
    }

    /// <summary>
    /// Opens the media picker from the current activity. A picked image is shown through
    /// SetImageOnCanvas, and a reset shows a removal alert.
    /// </summary>
    void TestMediaPicker()
    {
        new SSMediaPicker()
        .SetOnImagePicked((MediaPickerImage picked) =>
        {
            SetImageOnCanvas(picked.Image);
                       
        })
        .SetOnImageReset(()=>
        {
            DialogUtils.ShowAlert(Activity,"Fjern","");
        })
        .PickImage((AppCompatActivity)Activity, true);
    }

    /// <summary>
    /// HUD spinner timing check: 3 s without text, a 1 s pause, then 3 s with text.
    /// </summary>
    async void TestFootballSpinner()
    {
        DialogUtils.Hud.ShowSpinner(Context);
        await Task.Delay(3000);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(1000);

        DialogUtils.Hud.ShowSpinner(Context, "2 sek. med tekst...");
        await Task.Delay(3000);
        DialogUtils.Hud.Dismiss(Context);
    }

    /// <summary>
    /// Fills the page with an empty vertical container, shows the inline loading indicator
    /// right-aligned for 3 s, then hides it.
    /// </summary>
    async void TestFootballInlineSpinner()
    {
        var container = new LinearLayout(Context).SetOrientation(Orientation.Vertical);
        SafeView.Add(container);
        container.FillLayout();

        container.ShowLoadingActivity(Alignment.Right);

        await Task.Delay(3000);

        container.HideLoadingActivity();
    }

    /// <summary>
    /// Yellow quarter-screen box (half width, half height, top-left) for checking that clicks are
    /// suppressed.
    /// </summary>
    void TestViewClickable()
    {
        var noClicks = new SSConstraintLayout(Context);
        noClicks.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(noClicks);
        new[]
        {
            noClicks.ConstrainLeft(),
            noClicks.ConstrainTop(),
            noClicks.ConstrainWidth(Screen.HalfWidth),
            noClicks.ConstrainHeight(Screen.HalfHeight),
        }.Activate();

        noClicks.Click += (s, e) => SSLogger.Log($"click");
        // Set after subscribing, because attaching a click listener makes an Android view
        // clickable; switching it off afterwards is what should stop the logged clicks.
        noClicks.Clickable = false;
    }

    /// <summary>
    /// Six 2 s spinners separated by shrinking gaps of 200, 150, 101, 75 and 35 ms, to test show
    /// and dismiss calls arriving close together. That is 12,000 ms of spinners plus 561 ms of
    /// gaps.
    /// </summary>
    async void TestHudSpinnerChainedCalls()
    {
        var spinnerDuration = 2000; // 2s

        DialogUtils.Hud.ShowSpinner(Context, "1");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(200);

        DialogUtils.Hud.ShowSpinner(Context, "2");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(150);

        DialogUtils.Hud.ShowSpinner(Context, "3");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(101);

        DialogUtils.Hud.ShowSpinner(Context, "4");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(75);

        DialogUtils.Hud.ShowSpinner(Context, "5");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);

        await Task.Delay(35);

        DialogUtils.Hud.ShowSpinner(Context, "6");
        await Task.Delay(spinnerDuration);
        DialogUtils.Hud.Dismiss(Context);
    }

    /// <summary>
    /// Starts the user deletion flow through AuthorizationUtils.
    /// </summary>
    void TestBeginDeleteUser()
    {
        AuthorizationUtils.BeginDeleteUser();
    }
    /// <summary>
    /// Calls the email existence check for a fixed test address and logs only the message text of
    /// the response.
    /// </summary>
    async void TestCheckEmailExists()
    {
        var res = await ServiceAPI.User.CheckEmailExists("tester@devhost.example");

        SSLogger.Log(res.MessageText);
    }

    /// <summary>
    /// Centers a 100.Px() yellow square on the page and nests a 30.Px() black square centered
    /// inside it through FrameLayout gravity.
    /// </summary>
    void TestFragmentCenteredContent()
    {
        var outsideRim = new FrameLayout(Context);
        outsideRim.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(outsideRim);
        new[]
        {
            outsideRim.ConstrainCenter(),
            outsideRim.ConstrainSize(100.Px()),
        }.Activate();

        var insideRim = new FrameLayout(Context);
        insideRim.SetBackgroundColor(StyleManager.AppColor.Black.Color);
        outsideRim.Add(insideRim);
        insideRim.SetFrameLayoutParameters(30.Px(), GravityFlags.Center);
    }

    void TestDimensionRatio()
    {
        var container = new FrameLayout(Context);
        container.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(container);
        new[]
        {
            container.ConstrainCenterX(),
            container.ConstrainTop(100),
            container.ConstrainWidth(300.Px()),
            container.SetDimensionRatio("H,5:3"),
        }.Activate();
    }

    /// <summary>
    /// Places a 50.Px() square with its horizontal center at 25% of the parent width.
    /// </summary>
    void TestConstraintLayoutGuide()
    {
        var view = new FrameLayout(Context);
        view.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(view);
        new[]
        {
            view.ConstrainCenterXAtPercent(25),
            view.ConstrainTop(100),
            view.ConstrainSize(50.Px()),
        }.Activate();
    }

    /// <summary>
    /// Waits 3 s before opening a match page for fixed IDs with the "MatchFact" argument.
    /// </summary>
    async void TestMatchPage()
    {
        await Task.Delay(3000);
        new MatchFragment(908315, 355801, null, "MatchFact").Push();
    }

    /// <summary>
    /// Shows two feed task tiles in the paging recycler view with indicators. Its page callback
    /// does nothing, and 240.Px() is passed to its constructor.
    /// </summary>
    void TestHorizontalRecyclerView()
    {
        var items = new List<ListItemModel>();
        var tileIdentifier = TileIdentifier.FeedTaskListItemTileView;

        items.AddMany(new List<ListItemModel>
        {
            new ListItemModel
            {
                CellIdentifier = tileIdentifier.ToString(),
                Title = "12345",
                Payload = new Feed.Task
                {
                    HeaderText = "Header 1"
                },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                {
                    ShowVisualClickEffect = false
                }
            },
            new ListItemModel
            {
                CellIdentifier = tileIdentifier.ToString(),
                Title = "678910",
                Payload = new Feed.Task
                {
                    HeaderText = "Header 2"
                },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                {
                    ShowVisualClickEffect = false
                }
            }
        });


        // Build must run before the view is added and constrained, since the height constraint
        // reads RecyclerViewHeight.
        var recyclerView = new RecyclerViewWithIndicatorsView(Context, items.Count, page => { }, 240.Px());

        recyclerView.Build();

        SafeView.Add(recyclerView);

        new[]
        {
            recyclerView.ConstrainTop(100),
            recyclerView.ConstrainWidth(Screen.Width), // note that height may be overriden externally!
            recyclerView.ConstrainHeight(recyclerView.RecyclerViewHeight),
        }.Activate();

        // Data is supplied last, after the view is in the layout with its size set.
        recyclerView.UpdateData(items);
    }

    /// <summary>
    /// Repeats TestHorizontalRecyclerView with the same two items and constraints.
    /// </summary>
    void TestHorizontalRecyclerView2()
    {
        var items = new List<ListItemModel>();
        var tileIdentifier = TileIdentifier.FeedTaskListItemTileView;

        items.AddMany(new List<ListItemModel>
        {
            new ListItemModel
            {
                CellIdentifier = tileIdentifier.ToString(),
                Title = "12345",
                Payload = new Feed.Task
                {
                    HeaderText = "Header 1"
                },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                {
                    ShowVisualClickEffect = false
                }
            },
            new ListItemModel
            {
                CellIdentifier = tileIdentifier.ToString(),
                Title = "678910",
                Payload = new Feed.Task
                {
                    HeaderText = "Header 2"
                },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                {
                    ShowVisualClickEffect = false
                }
            }
        });


        var container = ScrollViewFactory.CreateNested(Context); // this does not work



        var recyclerView = new RecyclerViewWithIndicatorsView(Context, items.Count, page => { }, 240.Px());

        recyclerView.Build();

        SafeView.Add(recyclerView);

        new[]
        {
            recyclerView.ConstrainTop(100),
            recyclerView.ConstrainWidth(Screen.Width),
            recyclerView.ConstrainHeight(recyclerView.RecyclerViewHeight),
        }.Activate();

        recyclerView.UpdateData(items);
    }

    /// <summary>
    /// Opens the date picker sheet preset to one day before now and logs the chosen date.
    /// </summary>
    void TestDatePicker()
    {
        var date = DateTime.Now.AddDays(-1);

        FragmentExtensions.ShowDatePickerSheet(this, "Test", date, (d) =>
        {
            SSLogger.Log(d);
        }, null);
    }

    /// <summary>
    /// The first call opens an empty recurrence editor. Once a rule has been returned, later calls
    /// reopen the editor with that rule and its saved mode settings, so the user edits the earlier
    /// result.
    /// </summary>
    void TestRecurrenceEditor()
    {
        void UpdateRecur(string rule) // Inline callback since both new-from-scratch and edit of existing recurrence must have callback
        {
            // Reads settings from _recurrenceEditor, which is assigned below before Present, so
            // the field already refers to the editor that invokes this callback.
            _recurrenceEditorSettingsLocalStore = _recurrenceEditor.RecurrenceEditorModeSettings;
            _recurrenceRule = rule;
            SSLogger.Log("RECURRENCE: " + rule);
        }

        _recurrenceEditor = 
            _recurrenceRule.NullOrEmpty() ? new RecurrenceEditorFragment(UpdateRecur) : 
            new RecurrenceEditorFragment(_recurrenceRule, _recurrenceEditorSettingsLocalStore, UpdateRecur);

        _recurrenceEditor.Present();
    }

    

    /// <summary>
    /// Opens the floating comment input with a private-visibility option. On save, an alert shows
    /// the comment if it contains visible characters, and the input closes either way.
    /// </summary>
    void TestCommentStreamFloatingInputView()
    {
        // The local and the field refer to the same interaction object; the Save closure goes
        // through the field to read the text entered by then.
        var addCommentViewInteraction = _addCommentViewInteraction = new CommentStreamViewModel.AddCommentViewInteraction
        {
            Comment = CommentModel.CreateNew(),
            CommentFeatures = CommentFeatureFlags.PrivateOption,
            PrivateOptionName = "Kun synlig for trænerteam",
            Save = () =>
            {
                if (_addCommentViewInteraction.Comment.Comment.HasVisibleCharacters())
                {
                    DialogUtils.ShowAlert(Context, _addCommentViewInteraction.Comment.Comment, "");
                }

                _addCommentViewInteraction.Exit();
            }
        };

        new CommentStreamNewFloatingInputView(Context, addCommentViewInteraction).Show();
    }
    

    /// <summary>
    /// Every 5 s it alternates between pushing the version page without animation and popping it
    /// without animation. It calls itself again after each delay, so the cycle keeps going with no
    /// stop condition.
    /// </summary>
    async void TestSwitchActivityTransitionLess()
    {
        if (_versionFragment == null)
        {
            _versionFragment = new Fodbold.Droid.AppUI.About.VersionViewFragment();
            _versionFragment.Push(animated: false /* this is what we are testing */);
        }
        else
        {
            NavigationUtils.Pop(false);
            _versionFragment = null;
        }

        await Task.Delay(5000);

        TestSwitchActivityTransitionLess();
    }

    /// <summary>
    /// Shows the same long word in six boxes of 90 to 130.Px() width. The first box has hyphenation
    /// off and the rest have it normal, so breaks can be compared at each width.
    /// </summary>
    void TestHyphenation()
    {
        // Each field is added to _hyphenationFieldStack before its LinearLayout parameters are
        // set. The stack is created below, before the first AddField call.
        TextView AddField(int width, HyphenationFrequency hyphenation)
        {
            var view = new TextView(Context);
            view.With(f =>
            {
                f.SetTextColor(StyleManager.AppColor.Black.Color);
                f.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.Black.Color, 1.Px(), 0);
                f.SetTypeface(StyleManager.AppFont.Medium(), 14);
                f.SetSingleLine(false);
                f.SetPadding(5.Px(), 5.Px(), 5.Px(), 5.Px()); // just to make the background rounded corners visible
                f.Text = "Klubaktiviteter"; // to test hyphenation
                f.HyphenationFrequency = hyphenation;
                _hyphenationFieldStack.Add(f);
                f.SetLinearLayoutParameters(width, LP.WrapContent, 5.Px());
            });

            return view;
        }

        _hyphenationFieldStack = new LinearLayout(Context);
        _hyphenationFieldStack.SetSpacing(5.Px());
        _hyphenationFieldStack.Orientation = Orientation.Vertical;
        _hyphenationFieldStack.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(_hyphenationFieldStack);
        new[]
        {
            _hyphenationFieldStack.ConstrainTop(40.Px()),
            _hyphenationFieldStack.ConstrainFillWidth(20.Px()),
            _hyphenationFieldStack.ConstrainWrapHeight(),
        }.Activate();

        AddField(90.Px(),  HyphenationFrequency.None);
        AddField(90.Px(),  HyphenationFrequency.Normal);
        AddField(100.Px(), HyphenationFrequency.Normal);
        AddField(110.Px(), HyphenationFrequency.Normal);
        AddField(120.Px(), HyphenationFrequency.Normal);
        AddField(130.Px(), HyphenationFrequency.Normal);
    }

    /// <summary>
    /// Loads a remote image into a fixed 200.Px() square at the top-left corner, over a yellow
    /// background.
    /// </summary>
    void TestLoadingFunkyImage()
    {
        var container = new ImageView(Context);
        container.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(container);
        new[]
        {
            container.ConstrainLeft(),
            container.ConstrainTop(),
            container.ConstrainSize(200.Px(), 200.Px()),
        }.Activate();

        container.LoadFromUri(Context, "https://filetest.sportsunion.example/images/club/1658/SB_-_F%C3%A6lles_logo.png".ToUri());
    }

    /// <summary>
    /// Builds the text switcher once, then each call shows a new value taken from a fresh GUID up
    /// to its first dash, so every tap changes the displayed text.
    /// </summary>
    void TestSSTextSwitcher()
    {
        if (_textSwitcher == null)
        {
            _textSwitcher = new SSTextSwitcher(Context);
            _textSwitcher.SetStyle(StyleManager.AppFont.SemiBold(), StyleManager.AppColor.FootballBlack.Color, 18, GravityFlags.Center, false);
            _textSwitcher.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.Gray.Color, 2.Px(), 10.Px());
            SafeView.Add(_textSwitcher);
            new[]
            {
                _textSwitcher.ConstrainCenterX(),
                _textSwitcher.ConstrainTop(100.Px()),
                _textSwitcher.ConstrainSize(200.Px(), 50.Px()),
            }.Activate();
        }

        _textSwitcher.SetDisplayedText(Guid.NewGuid().ToString().FirstChunk('-'));
    }

    /// <summary>
    /// Two-column text container split 0.75 and 0.25, with only the right column allowed to grow
    /// wider than its share when its text needs it.
    /// </summary>
    void TestTwoColumnTextContainer()
    {
        var container = new TwoColumnTextContainerView(Context, 0.75f, 0.25f);
        container.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(container);
        new[]
        {
            container.ConstrainLeft(30),
            container.ConstrainRight(30),
            container.ConstrainHeightGreaterThanOrEqualTo(0),
        }.Activate();

        container.LeftTextView.Text = "BRAS BRAS BRAS BRAS BRAS";
        container.RightTextView.Text = "MAKVÆRK MAKVÆRK MAKVÆRK";
        container.SetGrowWidthAsNeeded(TwoColumnTextContainerView.Column.Right);
    }

    /// <summary>
    /// Each word gets a single-line label 75% of the screen wide, with a font size fitted to that
    /// width starting from 36. Short words keep larger sizes and the longest words shrink the most.
    /// </summary>
    void TestTextTrimming()
    {
        var container = new LinearLayout(Context);
        container.Orientation = Orientation.Vertical;
        container.SetBackgroundColor(StyleManager.AppColor.SkyBlue.Color);
        SafeView.Add(container);
        new[]
        {
            container.ConstrainLeft(10.Px()),
            container.ConstrainRight(10.Px()),
            container.ConstrainHeightGreaterThanOrEqualTo(0),
        }.Activate();


        var labels = new[]
        {
            "Ung",
            "Ungdom",
            "Landshold",
            "Ungdomslandshold",
            "Ungdomslandsholdsfod",
            "Ungdomslandsholdsfodbold",
            "Ungdomslandsholdsfodboldstrømper",
            "Ungdomslandsholdsfodboldstrømpesokker",
            "Ungdomslandsholdsfodboldstrømpesokkeholder"
        };

        var initialFontSize = 36.0f;
        var availableWidth = Screen.Width.Percent(75);

        for (int i = 0; i < labels.Length; i++)
        {
            var label = Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context);
            label.SetTextColor(StyleManager.AppColor.Black.Color);
            label.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
            label.SetSingleLine();
            label.SetPadding(0);
            container.Add(label);
            label.SetLinearLayoutParameters(availableWidth, LP.WrapContent);

            // The size is computed from the label's own typeface, so the measurement matches the
            // font that will render the text.
            var resultingFontSize = labels[i].TextSizeThatFitsWidth(initialFontSize, label.Typeface, availableWidth);
            label.SetTextSize(ComplexUnitType.Sp, resultingFontSize);
            label.Text = labels[i];
        }
    }

    /// <summary>
    /// Installs the app's notification delegate before posting, then creates a local notification.
    /// The title carries the full GUID and the short text only the last GUID group, twelve hex
    /// digits, so each test notification is unique.
    /// </summary>
    void TestLocalNotification()
    {
        SSNotificationCenter.Current.Delegate = new FootballNotificationCenterDelegate();

        var guid = Guid.NewGuid().ToString();

        FCMMessageHandler.CreateLocalTestNotification(
            Context,
            "default",
            $"Tester lokal notifikation [{guid}]",
            "Test notif " + guid.Split('-').Last(),
            new KeyValuePair<string, string>("key1", "value1")
        );
    }
    #region Dialog Hud Tests

    /// <summary>
    /// Runs a spinner, a spinner with text, then success, error and warning indicators, each shown
    /// for 1.5 s, with 0.5 s pauses after the two spinners.
    /// </summary>
    async void TestDialogHud()
    {
        int spinnerDurationMS = 1500;
        int breakDuration = 500;

        DialogUtils.Hud.ShowSpinner(Context);
        await Task.Delay(spinnerDurationMS);
        DialogUtils.Hud.Dismiss(Context);
        await Task.Delay(breakDuration);

        DialogUtils.Hud.ShowSpinner(Context, "Med tekst...");
        await Task.Delay(spinnerDurationMS);
        DialogUtils.Hud.Dismiss(Context);
        await Task.Delay(breakDuration);

        DialogUtils.ShowSuccess(Context);
        await Task.Delay(spinnerDurationMS);
        DialogUtils.ShowError(Context);
        await Task.Delay(spinnerDurationMS);
        DialogUtils.ShowWarning(Context);
    }
    #endregion Dialog Hud Tests

    void TestAppSearch()
    {
    }

    /// <summary>
    /// Fetches HTML from a test URL and renders it in a wrapping text view through HtmlText. The
    /// empty stack is on screen until the download completes.
    /// </summary>
    async void TestHtmlText()
    {
        var fieldStack = new LinearLayout(Context);
        fieldStack.SetSpacing(5.Px());
        fieldStack.Orientation = Orientation.Vertical;
        fieldStack.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(fieldStack);
        new[]
        {
            fieldStack.ConstrainTop(40.Px()),
            fieldStack.ConstrainFillWidth(20.Px()),
            fieldStack.ConstrainWrapHeight(),
        }.Activate();

        void AddField(string text)
        {
            new SSTextView(Context).With(f =>
            {
                f.SetTextColor(StyleManager.AppColor.Black.Color);
                f.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.Black.Color, 1.Px(), 0);
                f.SetTypeface(StyleManager.AppFont.Medium(), 14);
                f.SetSingleLine(false);
                f.SetPadding(5.Px(), 5.Px(), 5.Px(), 5.Px()); // just to make the background rounded corners visible
                f.HtmlText = text;
                f.HyphenationFrequency = HyphenationFrequency.Normal;
                fieldStack.Add(f);
                f.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 5.Px());
            });
        }

        var uriString = "https://file.devhost.example/testapp/mh-html-test.html";

        // Downloads the page body as a string and hands it to AddField unchanged.
        var service = new ServiceProxy<string>();
        var html = await service.Get(uriString);

        AddField(html);
    }

    /// <summary>
    /// Sizes a web view to its HTML content. It starts 1 pixel tall and invisible, and once the
    /// page reports its dimensions the height is set to the content height, capped at 65% of the
    /// screen height.
    /// </summary>
    async void SSWebViewInScrollView_Example1()
    {
        var container = new SSConstraintLayout(Context);
        container.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(container);


        var sswv = new SSWebView(Context);
        sswv.ScrollEnabled = false;

        var sswvMaxHeight = Screen.Height.Percent(65);

        container.Add(sswv);
        new[]
        {
            container.ConstrainTop(50.Px()),
            container.ConstrainFillWidth(),
            container.ConstrainHeightGreaterThanOrEqualTo(0),

            sswv.ConstrainTop(),
            sswv.ConstrainFillWidth(20.Px()),
            sswv.ConstrainHeight(1), // initial 1px height allowing any size available for measuring
            sswv.ConstrainAlpha(0),
        }.Activate();

        sswv.HtmlDimensionsChanged += (s, e) =>
        {
            var calculatedContentHeight = e.TotalHeight;

            // Worked case: on a 2000 px screen the cap is 1300. Content 1800 tall gives a 1300
            // view with scrolling on; content 900 tall gives a 900 view with scrolling off.
            new[]
            {
                sswv.ConstrainHeight(calculatedContentHeight.Clamp(0, sswvMaxHeight))
            }.Activate();

            sswv.ScrollEnabled = calculatedContentHeight > sswvMaxHeight;

            // Fades in only while it is still partly transparent, so later dimension events do not
            // restart the fade.
            if (sswv.Alpha < 1)
            {
                sswv.FadeAlphaTo(1);
            }
        };

        sswv.LoadUrl(SSWebView_url_dr_2);
    }

    /// <summary>
    /// Places a non-scrolling web view at the top of a scroll view, followed by a spacer, a black
    /// rounded bubble and a spacer, so the outer scroll view scrolls the page and the content after
    /// it together.
    /// </summary>
    async void SSWebViewInScrollView_Example2()
    {
        var viewport = new FrameLayout(Context);
        viewport.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(viewport);
        new[]
        {
            viewport.ConstrainTop(50.Px()),
            viewport.ConstrainFillWidth(),
            viewport.ConstrainFillHeight(),
            viewport.ConstrainAlpha(0),
        }.Activate();


        var scrollable = new ScrollViewExtended(Context);
        scrollable.SetFrameLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(20.Px(), 0, 20.Px(), 0));
        viewport.Add(scrollable);

        var webView = new SSWebView(Context);
        webView.ScrollEnabled = false;
        webView.SetLinearLayoutParameters(LP.MatchParent, 1.Px());
        scrollable.AddStackedSubview(webView);

        scrollable.AddStackedSpacer(10.Px());

        var bubble = new FrameLayout(Context);
        bubble.SetRoundedBackground(StyleManager.AppColor.Black.Color, 20.Px());
        scrollable.AddStackedSubview(bubble, LP.MatchParent, 40.Px());

        scrollable.AddStackedSpacer(10.Px());

        // Each dimension report resizes the web view to its full content height. The whole
        // viewport fades in on the first report, which hides the initial 1.Px() placeholder
        // height.
        webView.HtmlDimensionsChanged += (s, e) =>
        {
            var calculatedWebViewContentHeight = e.TotalHeight;
            webView.SetLinearLayoutParameters(LP.MatchParent, calculatedWebViewContentHeight);

            if (viewport.Alpha < 1)
            {
                viewport.FadeAlphaTo(1);
            }
        };

        webView.LoadUrl(SSWebView_url_dr_2);
    }

    /// <summary>
    /// Loads a remote GIF into a square image layout 75% of the screen wide, centered horizontally.
    /// </summary>
    void TestGif()
    {
        var src = "https://file.devhost.example/testapp/15847.gif";
        var imgLayout = new SSImageViewCompatLayout(Context);
        SafeView.Add(imgLayout);
        new[]
        {
            imgLayout.ConstrainTop(50.Px()),
            imgLayout.ConstrainWidth(Screen.Width.Percent(75)),
            imgLayout.ConstrainHeight(Screen.Width.Percent(75)),
            imgLayout.ConstrainCenterX(),
        }.Activate();

        imgLayout.SetImage(src);
    }

    /// <summary>
    /// Same layout and image as TestGif.
    /// </summary>
    void TestGif2()
    {
        var src = "https://file.devhost.example/testapp/15847.gif";
        var imgLayout = new SSImageViewCompatLayout(Context);
        SafeView.Add(imgLayout);
        new[]
        {
            imgLayout.ConstrainTop(50.Px()),
            imgLayout.ConstrainWidth(Screen.Width.Percent(75)),
            imgLayout.ConstrainHeight(Screen.Width.Percent(75)),
            imgLayout.ConstrainCenterX(),
        }.Activate();

        imgLayout.SetImage(src);
    }
    /// <summary>
    /// Queues the person validation prompt dialog through its view model.
    /// </summary>
    void TestPersonValidationDialog()
    {
        PersonValidationPromptDialogViewModel.QueueDialog();
    }

    /// <summary>
    /// Feeds a deep-link URL to the notification center with savePayload set.
    /// </summary>
    void TestDeepLink()
    {
        string url = "https://web.sportsunion.example/fodboldapp?page=Favorites&subpath=tab:MatchProgram";
        SSNotificationCenter.Current.AddDeepLink(url, savePayload: true);
    }

    /// <summary>
    /// The first call builds a white canvas with five capsules stacked 25.Px() apart. Every call,
    /// including the first, applies the five styles below. The fourth and fifth capsules have no
    /// negative icon and show a delimiter.
    /// </summary>
    void TestStatusCapsuleView()
    {
        if (_statusCapsuleCanvas == null)
        {
            var gap = 25.Px();
            var h = 34.Px();

            _statusCapsuleCanvas = new SSConstraintLayout(Context);
            _statusCapsuleCanvas.SetBackgroundColor(StyleManager.AppColor.White.Color);
            SafeView.Add(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleCanvas.ConstrainCenterY(),
                _statusCapsuleCanvas.ConstrainFillWidth(),
                _statusCapsuleCanvas.ConstrainHeight(Screen.HalfHeight),
            }.Activate();

            _statusCapsuleView1 = new Fodbold.Droid.AppUI.Controls.StatusCapsuleView(Context, h);
            _statusCapsuleView1.AddTo(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleView1.ConstrainTop(40),
                _statusCapsuleView1.ConstrainCenterX(),
                _statusCapsuleView1.ConstrainSize(h),
            }.Activate();

            _statusCapsuleView2 = new Fodbold.Droid.AppUI.Controls.StatusCapsuleView(Context, h);
            _statusCapsuleView2.AddTo(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleView2.ConstrainTopToBottom(_statusCapsuleView1, gap),
                _statusCapsuleView2.ConstrainCenterX(),
                _statusCapsuleView2.ConstrainSize(h),
            }.Activate();

            _statusCapsuleView3 = new Fodbold.Droid.AppUI.Controls.StatusCapsuleView(Context, h);
            _statusCapsuleView3.AddTo(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleView3.ConstrainTopToBottom(_statusCapsuleView2, gap),
                _statusCapsuleView3.ConstrainCenterX(),
                _statusCapsuleView3.ConstrainSize(h),
            }.Activate();


            _statusCapsuleView4 = new Fodbold.Droid.AppUI.Controls.StatusCapsuleView(Context, h);
            _statusCapsuleView4.NegativeIcon = null;
            _statusCapsuleView4.ShowDelimiter = true;
            _statusCapsuleView4.AddTo(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleView4.ConstrainTopToBottom(_statusCapsuleView3, gap),
                _statusCapsuleView4.ConstrainCenterX(),
                _statusCapsuleView4.ConstrainSize(h),
            }.Activate();

            _statusCapsuleView5 = new Fodbold.Droid.AppUI.Controls.StatusCapsuleView(Context, 34.Px());
            _statusCapsuleView5.NegativeIcon = null;
            _statusCapsuleView5.ShowDelimiter = true;
            _statusCapsuleView5.AddTo(_statusCapsuleCanvas);
            new[]
            {
                _statusCapsuleView5.ConstrainTopToBottom(_statusCapsuleView4, gap),
                _statusCapsuleView5.ConstrainCenterX(),
                _statusCapsuleView5.ConstrainSize(h),
            }.Activate();
        }

        // One style fills the capsule; two styles split it, for example positive and negative on
        // the third capsule.
        _statusCapsuleView1.Update(Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Positive);
        _statusCapsuleView2.Update(Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Negative);
        _statusCapsuleView3.Update(Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Positive, Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Negative);
        _statusCapsuleView4.Update(Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Neutral, Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Positive);
        _statusCapsuleView5.Update(Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Positive, Fodbold.Droid.AppUI.Controls.StatusCapsuleView.StatusStyle.Positive);
    }

    /// <summary>
    /// Builds one attributed label of alternating headings and body text. The extra spacing before
    /// headings 2 to 6 is taken from headerSizes[1..5] in Px, and heading 1 is added without it.
    /// </summary>
    void TestLineSpacing_20231012()
    {
        var scrollContainer = new SSConstraintLayout(Context);
        scrollContainer.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(scrollContainer);

        var label = Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context, true);
        scrollContainer.Add(label);

        new[]
        {
            scrollContainer.ConstrainFillWidth(10.Px()),
            scrollContainer.ConstrainHeightGreaterThanOrEqualTo(0),
            scrollContainer.ConstrainCenterX(),
            scrollContainer.ConstrainWrapHeight(),

            label.ConstrainTop(10.Px()),
            label.ConstrainFillWidth(10.Px()),
            label.ConstrainHeightGreaterThanOrEqualTo(0),
        }.Activate();

        var headerSizes = new[]
        {
            0,
            50,
            10,
            50,
            10,
            10
        };

        label.AddAttributedText("Overskrift 1", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color);
        label.AddAttributedNewLine();
        // Substring(0, 200) requires TXT.LoremIpsum to be at least 200 characters long, otherwise
        // it throws.
        label.AddAttributedText($"{TXT.LoremIpsum.Substring(0, 200)}...", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        label.AddAttributedNewLine();
        label.AddAttributedText($"Overskrift 2 ({headerSizes[1]})", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, headerSizes[1].Px());
        label.AddAttributedNewLine();
        label.AddAttributedText($"Kort tekst", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        label.AddAttributedNewLine();
        label.AddAttributedText($"Overskrift 3 ({headerSizes[2]})", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, headerSizes[2].Px());
        label.AddAttributedNewLine();
        label.AddAttributedText($"En kort tekst mere", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        label.AddAttributedNewLine();
        label.AddAttributedText($"Overskrift 4 ({headerSizes[3]})", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, headerSizes[3].Px());
        label.AddAttributedNewLine();
        label.AddAttributedText($"Endnu en kort tekst", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        label.AddAttributedNewLine();
        label.AddAttributedText($"Overskrift 5 ({headerSizes[4]})", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, headerSizes[4].Px());
        label.AddAttributedNewLine();
        label.AddAttributedText($"Den sidste korte tekst!", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        label.AddAttributedNewLine();
        label.AddAttributedText($"Overskrift 6 ({headerSizes[5]})", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, headerSizes[5].Px());
        label.AddAttributedNewLine();
        label.AddAttributedText($"Så kommer der en længere tekst for at se hvordan spacing ser ud når der ombrydes", StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.FootballBlack.Color);

        // The added runs are only shown once RenderAttributedText is called, so it must come after
        // the last run is added.
        label.RenderAttributedText();
    }

    /// <summary>
    /// Initializes the social login manager with the current activity and an empty bundle, then
    /// starts its login flow.
    /// </summary>
    void TestFacebookLogin()
    {
        AlreTor.BLL.CurrentPlatform.Social.FacebookManager.Instance.Initialize(Activity, Bundle.Empty, true);
        AlreTor.BLL.CurrentPlatform.Social.FacebookManager.Instance.LogIn();
    }

    /// <summary>
    /// Puts a left-aligned and a right-aligned run in one label, to check that per-run alignment
    /// spreads them across the label width.
    /// </summary>
    void TestSpreadOutAttributedText()
    {
        var scrollContainer = new SSConstraintLayout(Context);
        scrollContainer.SetBackgroundColor(StyleManager.AppColor.FootballBlack.Color);
        SafeView.Add(scrollContainer);

        var label = Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context, true);
        label.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        scrollContainer.Add(label);

        new[]
        {
            scrollContainer.ConstrainFillWidth(10.Px()),
            scrollContainer.ConstrainCenterX(),
            scrollContainer.ConstrainWrapHeight(),

            label.ConstrainTop(10.Px()),
            label.ConstrainFillWidth(10.Px()),
            label.ConstrainHeightGreaterThanOrEqualTo(0),
        }.Activate();

        label.Gravity = GravityFlags.Left;
        label.AddAttributedText("Left", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, TextAlignment.Left);
        label.AddAttributedText("Right", StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color, TextAlignment.Right);
        label.RenderAttributedText();
    }

    /// <summary>
    /// Runs a marquee of three remote images on a dark container centered vertically. itemHeight
    /// sets both the marquee's item size and its height constraint.
    /// </summary>
    void TestMarqueeView()
    {
        var container = new SSConstraintLayout(Context);
        container.SetBackgroundColor(StyleManager.AppColor.FootballBlack.Color);
        SafeView.Add(container);


        var itemHeight = 60.Px();
        var marquee = new MarqueeView(Activity, itemHeight);
        container.AddViewWithId(marquee);
        new[]
        {
            container.ConstrainFillWidth(),
            container.ConstrainCenterY(),
            container.ConstrainWrapHeight(),

            marquee.ConstrainFillWidth(),
            marquee.ConstrainHeight(itemHeight),
        }.Activate();

        marquee.Start(new List<MarqueeItemModel>
        {
            new MarqueeItemModel(new ImageReference("https://diwa.sportsunion.example/data/union/imagedb/15844.jpg", ImageReference.ReferenceType.RemoteUrl)),
            new MarqueeItemModel(new ImageReference("https://diwa.sportsunion.example/data/union/imagedb/15629.jpg", ImageReference.ReferenceType.RemoteUrl)),
            new MarqueeItemModel(new ImageReference("https://diwa.sportsunion.example/data/union/imagedb/15847.gif", ImageReference.ReferenceType.RemoteUrl)),
        });
    }

    /// <summary>
    /// Opens the map page at a fixed named location taken from GeoPoint.TALTENEX_HQ.
    /// </summary>
    void TestMap()
    {
        var map = new MapFragment(new MapModel
        {
            LocationName = "Eksempel Fodboldforbund",
            Latitude = GeoPoint.TALTENEX_HQ.Latitude,
            Longitude = GeoPoint.TALTENEX_HQ.Longitude
        });
        
        map.Push();
    }

    /// <summary>
    /// Shows a fixed alert naming the running configuration.
    /// </summary>
    void TestBuildSymbols()
    {
        DialogUtils.ShowAlert(Activity, "Running config 'Live'", "");
    }

    /// <summary>
    /// Requests an image from the media picker; both the picked and the reset callbacks only write
    /// a log line.
    /// </summary>
    void TestImagePicker()
    {
        RequestImageFromMediaPicker(pickerImage =>
        {
            SSLogger.Log("MJ");
        }, () =>
        {
            SSLogger.Log("MJ");
        }, null);
    }

    /// <summary>
    /// Runs the splash view with both flags set.
    /// </summary>
    void TestSplash()
    {
        SplashView.Run(Context, true, true);
    }

    /// <summary>
    /// Grid menu of up to three items per row. Items are sized to a third of the screen width minus
    /// 40, for example 1080 / 3 - 40 = 320 px. The menu starts invisible and fades in once the grid
    /// is first laid out.
    /// </summary>
    void TestSSMenuControlOptimized()
    {
        var container = new SSConstraintLayout(Context);
        container.SetBackgroundColor(StyleManager.AppColor.SkyBlue.Color);
        SafeView.Add(container);

        SSMenuControl menu;
        menu = SSMenuControl.CreateGridMenu(Context, Alignment.Center);
        menu.BarBackgroundColor = StyleManager.AppColor.Magenta.ColorInfo;
        menu.ItemBackgroundColor = StyleManager.AppColor.DangerYellow.ColorInfo;
        menu.ItemSize = Screen.Width / 3 - 40;
        menu.ItemShape = Shape2D.Rect;
        menu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Fill;
        menu.TouchReactMode = SSMenuControlTouchReactMode.Icon;
        menu.MaxRowItems = 3;
        menu.UnsubscribeValueObservablesOnRemove = false;
        menu.RecycleGrid = true;
        menu.OnGridInitialLayedOut = (height) =>
        {
            menu.FadeAlphaTo(1);
        };
        menu.Build();

        // Updates are locked while the item models are cleared and refilled from DebugUtils, then
        // unlocked, so the grid can redraw once for the whole change. A null component list leaves
        // the menu empty.
        void UpdateMenu()
        {
            menu.LockUpdates();

            var component = DebugUtils.GetGridMenuItems(2, 18);
            menu.ViewModel.ItemModels.Clear();
            component?.ForEach(x =>
            {
                menu.AddItem(x);
            });

            menu.UnlockUpdates();
        }

        // The button rebuilds the menu on each tap, which exercises RecycleGrid with a fresh set
        // of items.
        var but = ButtonFactory.CreateButton(Context, new ButtonConfiguration()
            .SetText("Opdater")
            .SetSize(SizeCategory.Large)
            .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
            .SetButtonAction(_ =>
            {
                UpdateMenu();
            }));
        container.Add(but);
        container.Add(menu);
        new[]
        {
            container.ConstrainFillWidth(),
            container.ConstrainTop(),
            container.ConstrainBottom(75.Px()),

            but.ConstrainTop(10.Px()),
            but.ConstrainFillWidth(10.Px()),
            but.ConstrainHeight(but.ActualHeight),
            menu.ConstrainTopToBottom(but, 20.Px()),
            menu.ConstrainFillWidth(),
            menu.ConstrainWrapHeight(),
            menu.ConstrainAlpha(0),
        }.Activate();
    }

    /// <summary>
    /// Stacks three text inputs: a plain EditText, an inflated Material TextInputLayout with box
    /// and stroke removed, and the app's outlined text field with its outline cleared, for
    /// comparing keyboard behavior.
    /// </summary>
    void TestSwiftKey()
    {
        var et = new EditText(Context);
        et.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        et.Gravity = GravityFlags.Left;
        et.SetSingleLine(true);
        SafeView.Add(et);

        var inflated = (Android.Views.LayoutInflater.From(Context)
            .Inflate(Resource.Layout.floatingtextbox, null) as Google.Android.Material.TextField.TextInputLayout);

        inflated.BoxBackgroundColor = (int)StyleManager.AppColor.Transparent.Color;
        inflated.BoxStrokeWidth = 0;
        inflated.BoxStrokeWidthFocused = 0;
        inflated.FindViewById<TextInputEditText>(Resource.Id.input1).SetTextColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(inflated);

        var floating = Fodbold.Droid.AppUI.Controls.FDK.FDKTextField.CreateOutlinedBox(Context, null);
        floating.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        floating.TextField.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        floating.ClearOutline();
        floating.TextField.SetPadding(10.Px(), 10.Px(), 10.Px(), 14.Px());
        SafeView.Add(floating);
        new[]
        {
            et.ConstrainFillWidth(10.Px()),
            et.ConstrainTop(100.Px()),
            et.ConstrainWrapHeight(),

            inflated.ConstrainFillWidth(10.Px()),
            inflated.ConstrainTopToBottom(et, 10.Px()),
            inflated.ConstrainWrapHeight(),

            floating.ConstrainFillWidth(10.Px()),
            floating.ConstrainTopToBottom(inflated, 10.Px()),
            floating.ConstrainWrapHeight(),
        }.Activate();
    }
    /// <summary>
    /// Opens the video test page.
    /// </summary>
    void TestVideoHighlights()
    {
        new VideoTest.SandboxVideoTestFragment().Push();
    }

    /// <summary>
    /// Opens a match page for fixed IDs without delay.
    /// </summary>
    void TestOpenMatch()
    {
        new MatchFragment(772100, 413080, null, "MatchFact").Push();
    }

    /// <summary>
    /// Opens the flexible tile development page.
    /// </summary>
    void TestGoogleAdsBanner()
    {
        new TileDev.MHTileDevFlexibleFragment().Push();
    }

    /// <summary>
    /// Resets consent state, keeps a spinner up for 750 ms, then tells the user to open the front
    /// page to see the consent dialog again.
    /// </summary>
    private async void RevokeDidomiConsent()
    {
        ShowHudSpinner();
        DidomiUtils.Reset();
        await Task.Delay(750);
        DismissHud();
        ShowAlertDialog("Didomi er nu nulstillet. Gå til forsiden for at få samtykkedialogen at se.", "Didomi", TXT.Ok);
    }
    /// <summary>
    /// Filter-style button whose label is rebuilt from a semi-bold and a light run, then limited to
    /// one line with tail truncation, to check how overflowing text is cut.
    /// </summary>
    void TestFDKButtonTextOverflow()
    {
        var config = new ButtonConfiguration()
            .SetText(TXT.LoremIpsumShort)
            .SetIconBundleResource("MO_Filter_80")
            .SetIconIconAlignment(Alignment.Left | Alignment.HCenter | Alignment.VCenter)
            .SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeSmall)
            .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
            .SetSize(SizeCategory.Normal)
            .SetAlignment(Alignment.HCenter)
            .SetSideMargin(StyleManager.Dimension.TileOuterPadding);

        var button = ButtonFactory.CreateButton(Context, config);
        // The button gets a fresh control id before it is added to the page.
        button.Id = NextControlId();

        button.AccessoryIcon.SetImageReference(new ImageReference("Filter_Filled_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo));

        button.Label.ResetAll();
        button.Label.AddAttributedText($" {TXT.Filters}", StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
        button.Label.AddAttributedText($": {TXT.LoremIpsumShort}", StyleManager.AppFont.Light(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
        button.Label.RenderAttributedText();
        button.Label.SetMultilineTailTruncated(false, 1);

        SafeView.Add(button);
        new[]
        {
            button.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
            button.ConstrainTop(50.Px()),
            button.ConstrainHeight(StyleManager.Dimension.FilterButtonHeight.ListTopAligned),
        }.Activate();
    }

    /// <summary>
    /// Renders two HTML paragraphs in a label at least 100.Px() tall, to check the spacing between
    /// paragraphs.
    /// </summary>
    void TestHtmlParagraph()
    {
        var label = LabelFactory.Create(Context, true);
        label.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        SafeView.Add(label);

        new[]
        {
            label.ConstrainTop(),
            label.ConstrainFillWidth(10.Px()),
            label.ConstrainHeightGreaterThanOrEqualTo(100.Px()),
        }.Activate();

        label.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.BodyLarge.Size);
        label.HtmlText = "<p>Eksempelby IF har registreret et udestående på din profil.</p><p>Hvis du har spørgsmål bedes du kontakte Eksempelby IF.</p>";
    }

    #region IViewFor Interactions

    /// <summary>
    /// Matches the interaction type in order and stops at the first branch that applies. Every
    /// branch except the last returns early. The form-stack branch falls through, so the base also
    /// receives that configuration, with IsHandled already true.
    /// </summary>
    protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
    {
        if (configuration is RefereeMatchSelectViewModel.UpdateDialogViewInteraction interaction)
        {
            var dialog = new FootballDialog<RefereeMatchSelectUpdateDialogContentView>(
                interaction.DialogTitle,
                new RefereeMatchSelectUpdateDialogContentView(Context, interaction),
                SSDialogWidth.Wide
            );

            dialog.Show();

            // Exit is wired after Show, so the view model can close the referee update dialog it
            // requested.
            interaction.Exit = () => dialog.Close();
            return;
        }
        else if (configuration is FootballDialogViewInteraction footballDialogViewInteraction && configuration.IsDirectInstanceOfType<FootballDialogViewInteraction>())
        {
            var footballDialogContentView = new FootballDialogContentTest(Context, footballDialogViewInteraction, 4);
            var dialog = new FootballDialog<FootballDialogContentTest>(footballDialogViewInteraction.DialogTitle, footballDialogContentView);
            dialog.Show();
            return;
        }
        else if (configuration is MessageCenterComposerViewInteraction messageCenterComposerViewInteraction)
        {
            new MessageCenterComposerFragment(messageCenterComposerViewInteraction).Present();
            return;
        }
        else if (configuration.IsDirectInstanceOfType<GenericViewEditPageViewInteractionBase>())
        {
            var config = (GenericViewEditPageViewInteractionBase)configuration;
            var container = new SSConstraintLayout(Context);

            var genFR = new GenericViewEditPageFragment<SSConstraintLayout>(container) 
            { 
                PageBackgroundColorInfo = config.PageBackgroundColorInfo,
                PageBackgroundImage = config.PageBackgroundImage
            };
            genFR.Present();

            configuration.IsHandled = true;
            return;
        }
        else if (configuration.IsDirectInstanceOfType<GenericFormControlStackEditPageViewInteraction>())
        {
            var config = (GenericFormControlStackEditPageViewInteraction)configuration;
            var fieldStack = new FormControlStackView(Context);
            // The form stack is built from the configuration's controls and pinned inside padding.
            // The page's Exit and ExitWithCallback are wired to dismiss it, so the view model can
            // close it with or without a result.
            fieldStack.AddInputs(config.Controls);

            var container = new SSConstraintLayout(Context);
            container.Add(fieldStack);
            new[]
            {
                fieldStack.ConstrainTop(StyleManager.Dimension.FormControlInnerPadding),
                fieldStack.ConstrainFillWidth(StyleManager.Dimension.FormControlInnerPadding),
                fieldStack.ConstrainHeightGreaterThanOrEqualTo(0),
            }.Activate();

            var genFR = new GenericViewEditPageFragment<SSConstraintLayout>(container, config.ViewTitle, config.ViewSubtitle)
            {
                RenderPageHeader = config.RenderPageHeader, 
                PageBackgroundColorInfo = config.PageBackgroundColorInfo,
                PageBackgroundImage = config.PageBackgroundImage
            };
            
            genFR.Present();
            config.Exit = () => genFR.Dismiss();
            config.ExitWithCallback = (x) => genFR.Dismiss(x);
            configuration.IsHandled = true;
        }
        base.BeginRxViewInteraction(configuration);
    }
    #endregion IViewFor Interactions

    /// <summary>
    /// Minimal yellow content view for dialog layout experiments.
    /// </summary>
    private class FootballDialogContentView1 : SSConstraintLayout
    {
        public FootballDialogContentView1(Android.Content.Context context) : base(context)
        {
            this.SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
        }
    }

    /// <summary>
    /// Reuses the image view found by its tag, so repeated picks replace the shown bitmap instead
    /// of stacking new views. Only the first call creates and constrains the 200.Px() view.
    /// </summary>
    void SetImageOnCanvas(Bitmap img)
    {
        var tag = "_picked_image_";
        var imageView = SafeView.FindViewWithTag(tag) as ImageView;

        if (imageView == null)
        {
            imageView = new ImageView(Context);
            imageView.Tag = tag;

            SafeView.Add(imageView);

            imageView.SetScaleType(ImageView.ScaleType.CenterInside);

            new[]
            {
                imageView.ConstrainLeft(20.Px()),
                imageView.ConstrainTop(100.Px()),
                imageView.ConstrainWidth(200.Px()),
                imageView.ConstrainHeight(200.Px()),
            }.Activate();
        }

        imageView.SetImageBitmap(img);
    }
}
