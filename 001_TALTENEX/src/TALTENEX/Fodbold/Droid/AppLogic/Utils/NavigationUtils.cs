/*
 * Routes navigation requests from menus and other screens to the right page, checking first
 * whether a login is needed. The login rules come from AuthorizationUtils. NavigateOrLogIn wraps
 * Navigate in GrantNavigationOrLogin, so a logged-out user sees a login prompt and the navigation
 * continues once login completes. Navigate turns each identifier into a fragment push, a browser
 * launch or an in-app action, reads extra arguments from a string-keyed dictionary, and falls back
 * to looking up a page type by name. Back navigation finishes activities one at a time, and a
 * single static slot lets a pop be queued now and run later through PopPending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using Square.Picasso;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppUI.About;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Exercise;
using TALTENEX.Fodbold.Droid.AppUI.KlubOffice;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using TALTENEX.Fodbold.Droid.AppUI.Passport;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Net;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities;
using TALTENEX.Fodbold.Droid.AppUI.ClubCMS;
using TALTENEX.Fodbold.Droid.AppUI.Course;
using TALTENEX.Fodbold.Droid.AppUI.Favorites;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;
using TALTENEX.Fodbold.Droid.AppUI.HO;
using TALTENEX.Fodbold.Droid.AppUI.LawsOfTheGame;
using TALTENEX.Fodbold.Droid.AppUI.MatchEvent;
using TALTENEX.Fodbold.Droid.AppUI.MatchResult;
using TALTENEX.Fodbold.Droid.AppUI.MatchSelect;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using TALTENEX.Fodbold.Droid.AppUI.News;
using TALTENEX.Fodbold.Droid.AppUI.NationalTeam;
using TALTENEX.Fodbold.Droid.AppUI.Player;
using TALTENEX.Fodbold.Droid.AppUI.Referee;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.Search;
using TALTENEX.Fodbold.Droid.AppUI.Settings;
using TALTENEX.Fodbold.Droid.AppUI.Statistics;
using TALTENEX.Fodbold.Droid.AppUI.Unions;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
  public static class NavigationUtils
  {
    /// <summary>
    /// Holds at most one queued pop, and null means nothing is queued. A new QueuePendingPop
    /// overwrites the previous entry, and PopPending clears the slot whether or not it popped
    /// anything.
    /// </summary>
    static (int levels, bool animated)? PendingPopInfo;

    /// <summary>
    /// The rationale is handed back so callers can show it in the login prompt; the login rule
    /// itself is decided in AuthorizationUtils.
    /// </summary>
    public static bool RequiresLogin(NavigationIdentifier identifier, out string requirementRationale)
    {
      return AuthorizationUtils.NavigationRequiresLogin(identifier, out requirementRationale);
    }

    public static bool RequiresLogin(NavigationIdentifier identifier)
    {
      return AuthorizationUtils.NavigationRequiresLogin(identifier, out var _);
    }

    /// <summary>
    /// Exactly one of the two callbacks runs, synchronously. denied runs only when the identifier
    /// needs a login and the user is not logged in; in every other case granted runs.
    /// </summary>
    public static void GrantNavigation(NavigationIdentifier identifier, Action granted, Action denied)
    {
      if (RequiresLogin(identifier)) {
        if (AuthorizationUtils.IsUserLoggedIn()) granted();
        else denied();
      } else granted();
    }

    /// <summary>
    /// Unlike GrantNavigation, a logged-out user gets the login presenter on the current activity
    /// with the rationale text. granted then runs from the presenter's completion callback rather
    /// than immediately. A null granted is tolerated on every path through ?.Invoke.
    /// </summary>
    public static void GrantNavigationOrLogin(NavigationIdentifier identifier, Action granted)
    {
      if (RequiresLogin(identifier, out var rationale)) {
        if (AuthorizationUtils.IsUserLoggedIn()) granted?.Invoke();
        else LoginPresenter.Present(CurrentPlatform.SSApplication.CurrentActivity, rationale, () => granted?.Invoke());
      } else granted?.Invoke();
    }

    /// <summary>
    /// fromMainMenu is passed on to most Push calls. p may be null for most identifiers, but the
    /// MatchTeamCard, MatchEventReport and MatchResultReport cases index it directly, so it must be
    /// present and hold the keys they read, cast to the exact types.
    /// </summary>
    public static void Navigate(NavigationIdentifier identifier, bool fromMainMenu, Dictionary<string, object> p = null)
    {
      switch (identifier)
      {
        case NavigationIdentifier.MyFootball:
          // Pushed without fromMainMenu or an animation argument, like the name-based fallback at
          // the end of the switch.
          new MyFootballMenuFragment().Push();
          break;

        case NavigationIdentifier.RefereeAccessibility:
          new RefereeAccesibilityFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.RefereeAbsence:
          new RefereeAbsenceFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.RefereeMatchProgram:
          new RefereeMatchProgramFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.RefereeMatchSelect:
          new RefereeMatchSelectFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.RefereeStats:
          new TeamStatisticsFragment(isRef: UserType.HasTypeID(5)).Push(fromMainMenu, animated: true);
          break;

        // Tournament search has no search context of its own and opens the same club search page.
        case NavigationIdentifier.TournamentSearch:
        case NavigationIdentifier.ClubSearch:
          new SearchFragment(SearchViewModel.SearchContext.Club).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.RowSearch:
          new SearchFragment(SearchViewModel.SearchContext.Row).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.LiveMatchSearch:
          new SearchFragment(SearchViewModel.SearchContext.LiveMatch).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.MatchSearch:
          new SearchFragment(SearchViewModel.SearchContext.Match).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.StadiumSearch:
          new SearchFragment(SearchViewModel.SearchContext.Stadium).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.ClubActivities:
          new ClubActivitiesListFragment(PageMode.FlexibleController).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.PassportPage:
          new PassportFragment(null).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.ProfilePage:
          new UserAccountFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.Notifications:
          new UserNotificationSettingsFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.Wallet:
          new CardWalletFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.FavoritsPage:
          new FavoritesFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.MyStatistik:
          new TeamStatisticsFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.PlayerMatch:
          new PlayerMatchFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.CourseList:
          new CourseListFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.BecomeReferee:
          new BecomeRefereeFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.LawsOfTheGameFootball:
          new LawsOfTheGameListFragment(LawsOfTheGameViewModel.LawsContext.football).Push(fromMainMenu, animated: true);
          break;
        case NavigationIdentifier.LawsOfTheGameFutsal:
          new LawsOfTheGameListFragment(LawsOfTheGameViewModel.LawsContext.futsal).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.NewsList:
          new NewsListFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.ClubCMSNews:
          new ClubCMSClubListFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.NewsSettings:
          new NewsSettingsFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.NationalTeamSearch:
          new NTeamSearchFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.NationalTeamSearchMale:
          new NTeamFragment(Gender.Male).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.NationalTeamSearchFemale:
          new NTeamFragment(Gender.Female).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.ExerciseSearch:
          new ExerciseSearchFragment(ExerciseSearchViewModel.ExerciseContext.Exercise, ExerciseSearchViewModel.ExerciseType.Football).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.ExerciseFutsal:
          new ExerciseSearchFragment(ExerciseSearchViewModel.ExerciseContext.Exercise, ExerciseSearchViewModel.ExerciseType.Futsal).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.MatchSelect_MatchResult:
        case NavigationIdentifier.MatchSelect_MatchTeamCard:
        case NavigationIdentifier.MatchSelect_Livescore:
          // The search context comes from the identifier's name: the text after the last
          // underscore is converted to the enum, with true passed to ToEnum. For example,
          // MatchSelect_Livescore splits into "Livescore", which must match a SearchContext member
          // name, so the two enums have to stay in step.
          new MatchSelectFragment(identifier.ToString().Split('_').Last().ToEnum<MatchSelectViewModel.SearchContext>(true)).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.MatchTeamCard:
          // Opens the team card on the page that is current instead of pushing a new page; nothing
          // happens when there is no current page fragment.
          App.CurrentPageFragment?.BeginOpenTeamCard(((UnifiedMatch)p["match"]));
          break;

        case NavigationIdentifier.MatchEventReport:
          // The presence of "playerAccessTeamId" decides which constructor is used.
          // OpenMatchFactsEventReport always supplies it together with "match" and "reportType";
          // callers that leave it out get the overload that is passed false.
          if (p.ContainsKey("playerAccessTeamId")) {
            var match = (UnifiedMatch)p["match"];
            var reportAccess = (MatchEventReportType)p["reportType"];
            new MatchEventReportFragment(match, (int)p["playerAccessTeamId"], reportAccess).Push(fromMainMenu, animated: true);
          } else {
            new MatchEventReportFragment((UnifiedMatch)p["match"], (MatchEventReportType)p["reportType"], false).Push(fromMainMenu, animated: true);
          }
          break;

        case NavigationIdentifier.PrivatPolicy:
          // Modality is always off when the page is opened from the main menu. Otherwise an
          // "allow_modality" entry decides, and it stays true when p is null or lacks the key.
          var allowModality = true;
          if (fromMainMenu) allowModality = false;
          else if (p != null && p.ContainsKey("allow_modality")) allowModality = (bool)p["allow_modality"];
          new PassportConditionFragment(PageMode.FlexibleController, allowModality).Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.AppVersion:
          new VersionViewFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.Feedback:
          new FeedbackMenuFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.UnionList:
          new UnionListFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.MatchResultReport:
          // "score" must be a boxed tuple of four ints ordered home, away, home penalties, away
          // penalties, as the two-argument OpenMatchResultReport builds it; any other shape makes
          // the cast throw. This push relies on Push's default for animation, while the branch
          // without a score passes animated: true.
          if (p.ContainsKey("score")) {
            var (home, away, homePenalties, awayPenalties) = ((int, int, int, int))p["score"];
            new MatchResultReportFragment((UnifiedMatch)p["match"], new MatchScore(home, away).SetPenaltyShootout(homePenalties, awayPenalties)).Push(fromMainMenu);
          } else {
            new MatchResultReportFragment((UnifiedMatch)p["match"], null).Push(fromMainMenu, animated: true);
          }
          break;

        case NavigationIdentifier.HO:
          // HO and message center settings go through helpers that run their own checks before
          // anything is pushed.
          OpenHO(fromMainMenu);
          break;

        case NavigationIdentifier.MessageCenterSettings:
          OpenMessageCenterSettings(fromMainMenu);
          break;

        case NavigationIdentifier.KlubOfficeMenu:
          new KlubOfficeMenuFragment().Push(fromMainMenu);
          break;
        case NavigationIdentifier.RefereeDialogs:
          new RefereeDialogListFragment().Push(fromMainMenu, animated: true);
          break;

        case NavigationIdentifier.DeveloperTools:
          // Android has no developer tools page, so an alert is shown instead.
          Command.ShowAlertDialog("No droid, sorry");
          break;

        case NavigationIdentifier.CookiePage:
          // Shows the consent preferences screen instead of pushing a fragment.
          DidomiUtils.ShowPreferences();
          break;

        case NavigationIdentifier.AppHelpPage:
          // This and the social entries below leave the app by opening a fixed link in the
          // browser.
          BrowserUtils.LaunchBrowser("https://clubservice.example/app-help/");
          break;

        case NavigationIdentifier.Social_ITK:
          BrowserUtils.LaunchBrowser("https://www.facebook.com/example-it-club-package/");
          break;

        case NavigationIdentifier.Social_FA:
          BrowserUtils.LaunchBrowser("https://www.facebook.com/groups/example-app-group/");
          break;

        case NavigationIdentifier.Social_KK:
          BrowserUtils.LaunchBrowser("https://www.facebook.com/groups/example-matchready-group/");
          break;

        case NavigationIdentifier.Social_KO:
          BrowserUtils.LaunchBrowser("https://www.facebook.com/groups/example-office-group/");
          break;

        case NavigationIdentifier.Social_KCMS:
          BrowserUtils.LaunchBrowser("https://www.facebook.com/groups/example-cms-group/");
          break;

        default:
          // Looks up a page type by name, first with a "Page" suffix and then the bare identifier
          // name; an identifier X tries "XPage" and then "X". When neither name resolves, nothing
          // happens. A resolved type needs a parameterless constructor and must derive from
          // FragmentBase, or creating or casting it throws.
          var pageType = AppPageManager.SharedInstance.GetPageType($"{identifier}Page") ??
                         AppPageManager.SharedInstance.GetPageType(identifier.ToString());

          if (pageType != null) {
            var fragment = (FragmentBase)Activator.CreateInstance(pageType);
            fragment?.Push();
          }
          break;
      }
    }

    public static void Navigate(NavigationIdentifier identifier, Dictionary<string, object> p = null)
    {
      // Treats the call as not coming from the main menu.
      Navigate(identifier, fromMainMenu: false, p);
    }

    public static void NavigateOrLogIn(NavigationIdentifier identifier, Dictionary<string, object> p = null)
    {
      NavigateOrLogIn(identifier, fromMainMenu: false, p);
    }

    public static void NavigateOrLogIn(NavigationIdentifier identifier, bool fromMainMenu, Dictionary<string, object> p = null)
    {
      // The login check runs first. Navigate runs only once access is granted, which may be after
      // a login completes, so the closure holds on to p until then.
      GrantNavigationOrLogin(identifier, () => { Navigate(identifier, fromMainMenu, p); });
    }

    public static void Pop()
    {
      Pop(animated: true);
    }

    /// <summary>
    /// Each pop finishes the current activity, so it removes exactly one activity. For a pop
    /// without animation the current page is told first, and the backward transition is then
    /// applied with the same animated flag.
    /// </summary>
    public static void Pop(bool animated)
    {
      if (!animated)
        App.CurrentPageFragment?.OnPopWithoutAnimation();

      var activity = CurrentPlatform.SSApplication.CurrentActivity;
      activity.Finish();
      App.SetActivityTransitions(activity, NavigationDirection.Backward, animated);
    }

    static void PopToRoot(Context context, bool clearStack)
    {
      // Starts the main feed host activity. With clearStack the ClearTop flag is set, so if the
      // host is already in the task, the activities above it are finished and it comes to the
      // front.
      var intent = new Intent(context, typeof(MainFeedFragmentHostActivity));
      if (clearStack) intent.SetFlags(ActivityFlags.ClearTop);
      context.StartActivity(intent);

      // The backward transition can only be applied when the context is an Activity; any other
      // context just starts the intent.
      if (context is Activity activity)
        App.SetActivityTransitions(activity, NavigationDirection.Backward, animated: true);
    }

    public static void PopToRoot(Context context)
    {
      PopToRoot(context, clearStack: true);
    }

    /// <summary>
    /// Returns before the pops are done, because the async void helper keeps running across its
    /// awaits.
    /// </summary>
    public static void PopLevels(int levels, bool animated = true)
    {
      PopLevelsAsync(levels, animated);
    }

    /// <summary>
    /// Pops levels - 1 activities without animation, waiting between them so each finish can take
    /// effect, then pops the last one with the requested animation. Example: levels 3 does two
    /// unanimated pops with 100 ms waits and then a final pop; levels 2 waits 50 ms once. A levels
    /// of 1, 0 or a negative value skips the loop and still pops once.
    /// </summary>
    static async void PopLevelsAsync(int levels, bool animated)
    {
      for (var i = levels; i > 1; i--) {
        Pop(animated: false);
        await Task.Delay(levels > 2 ? 100 : 50);
      }
      Pop(animated);
    }

    public static void QueuePendingPop(int levels, bool animated)
    {
      // Stores the pop for later, replacing any pop already queued; it runs only when PopPending
      // is called.
      PendingPopInfo = (levels, animated);
    }

    public static bool HasPendingPop()
    {
      return PendingPopInfo is not null;
    }

    public static void PopPending()
    {
       PopPending(delayed: false);
    }

    /// <summary>
    /// async void, so the caller continues at the first await. With delayed set, the pop waits 500
    /// ms, and HasPendingPop still returns true during that wait because the slot is cleared only
    /// at the end. A queued levels of 0 or less pops nothing but is cleared.
    /// </summary>
    public static async void PopPending(bool delayed)
    {
      if (PendingPopInfo is (var levels, var animated)) {
        if (delayed) await Task.Delay(millisecondsDelay: 500);
        if (levels == 1) Pop(animated);
        else if (levels > 1) PopLevels(levels, animated);
      }
      PendingPopInfo = null;
    }

    public static void ShowAppHelp(string identifier)
    {
      // Shows the help content named by the identifier in a full-screen overlay on the current
      // activity. Both the negative button and a tap on the overlay close it.
      FullScreenOverlayView.Create(CurrentPlatform.SSApplication.CurrentActivity).With(o => {
        o.SetContentType(FullScreenOverlayView.ContentType.HelpContentHtml);
        o.SetSource(identifier);
        o.SetLayout(FullScreenOverlayView.Layout.Default);
        o.NegativeButtonClick += (sender, e) => o.Close();
        o.Click += (sender, e) => o.Close();
        o.Show();
      });
    }

    public static void OpenMessageCenter()
    {
      GrantNavigationOrLogin(NavigationIdentifier.MessageCenter, () => {
        new MessageCenterFragment().Push();
      });
    }

    public static void OpenMessageCenterSettings(bool fromMainMenu)
    {
      GrantNavigationOrLogin(NavigationIdentifier.MessageCenterSettings, () => {
        new SettingsFragment().Push(fromMainMenu, animated: true);
      });
    }

    /// <summary>
    /// async void, so callers get neither completion nor errors. The two access queries run one
    /// after the other behind a spinner, which is dismissed before any decision. The report opens
    /// only when the match allows live score and the user has person or checkpoint access; every
    /// other combination shows the same help page.
    /// </summary>
    public static async void OpenMatchFactsEventReport((UnifiedMatch match, MatchFactsEventReportContext context) args)
    {
      DialogUtils.Hud.ShowSpinner(CurrentPlatform.SSApplication.CurrentActivity);
      var (hasPlayerAccessForReport, playerAccessTeamId) = await AccessUtils.MatchFacts.GetPlayerAccess(args.match);
      var (hasPersonAccessForReport, hasCheckpointAccess, errorMessage) = await AccessUtils.LiveScore.GetLiveScoreAccess(args.match);
      DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);

      var hasPlayerReportAccess = hasPlayerAccessForReport;
      var hasPersonReportAccess = hasPersonAccessForReport;
      var allowMatchLiveScore = args.match.AllowMatchLiveScore;
      // Player access alone passes this check but never opens the report below. Its team id is
      // still passed along and selects the player-access constructor in Navigate.
      if (!hasPlayerReportAccess && !hasPersonReportAccess && !allowMatchLiveScore) {
        ShowAppHelp("AppMatchFactsAccessInfo");
        return;
      }

      if (args.match.AllowMatchLiveScore) {
        // Checkpoint access is enough on its own, even when person access is false.
        if (hasPersonAccessForReport || hasCheckpointAccess) {
          NavigateOrLogIn(NavigationIdentifier.MatchEventReport, p: new Dictionary<string, object> {
            {"match", args.match},
            {"reportType", MatchEventReportType.MatchFact},
            {"playerAccessTeamId", playerAccessTeamId}
          });
        } else {
          ShowAppHelp("AppMatchFactsAccessInfo");
        }
      } else {
        ShowAppHelp("AppMatchFactsAccessInfo");
      }
    }

    public static void OpenMatchResultReport(UnifiedMatch match)
    {
      // A presented fragment is dismissed first, and navigation runs in its dismissal callback, so
      // the report is not pushed underneath it. A null match still dismisses the presented
      // fragment but then opens nothing.
      if (AppGlobal.Instance.PresentedFragment != null) {
        AppGlobal.Instance.PresentedFragment.Dismiss(() => {
          if (match != null) NavigateOrLogIn(NavigationIdentifier.MatchResultReport, new Dictionary<string, object> {{"match", match}});
        });
      } else {
        if (match != null) NavigateOrLogIn(NavigationIdentifier.MatchResultReport, new Dictionary<string, object> {{"match", match}});
      }
    }

    public static void OpenMatchResultReport(UnifiedMatch match, (int homeScore, int awayScore, int homePenaltyScore, int awayPenaltyScore) score)
    {
      // Adds the score tuple under "score", which Navigate unpacks into a MatchScore with a
      // penalty shootout. Unlike the single-argument overload, this one does not dismiss a
      // presented fragment first.
      if (match != null) NavigateOrLogIn(NavigationIdentifier.MatchResultReport, new Dictionary<string, object> {{"match", match}, {"score", score}});
    }

    #region Standalone page navigation methods

    public static void OpenHO(bool fromMainMenu)
    {
      // Shows a spinner while the user's teams load. Both callbacks move to the main thread before
      // touching the UI, and each dismisses the spinner first.
      DialogUtils.Hud.ShowSpinner(CurrentPlatform.SSApplication.CurrentActivity);
      var viewModel = new HOViewModel();

      viewModel.GetTeams(completeAction: () => {
        MainThread.BeginInvokeOnMainThread(() => {
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          // No teams shows the access help page, one team opens that team's page directly, and
          // more than one opens the team list.
          if (viewModel.Teams.NullOrEmpty()) {
            ShowAppHelp(AccessUtils.HO.GetAccessInfoHelpPageID());
          } else if (viewModel.Teams.Count == 1) {
            // With one team, Team, TeamId and TeamRole all come from that single entry, with the
            // role cast to BLL.TeamRole; only Team is passed on to the pushed page.
            viewModel.Team = viewModel.Teams.First();
            viewModel.TeamId = viewModel.Teams.First().Id;
            viewModel.TeamRole = (BLL.TeamRole)viewModel.Teams.First().Role;
            new HOTeamFragment(viewModel.Team).Push(fromMainMenu, animated: true);
          } else {
            new HOTeamsFragment().Push(fromMainMenu, animated: true);
          }
        });
      }, failureAction: (ex, description) => {
        MainThread.BeginInvokeOnMainThread(() => {
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          // The exception and description are not shown; the user always sees the same fixed
          // message.
          DialogUtils.ShowAlert(CurrentPlatform.SSApplication.CurrentActivity,
            "Data kunne ikke hentes",
            "Info");
        });
      });
    }

    /// <summary>
    /// Each handled case dismisses the spinner before acting. Options not listed do nothing and
    /// leave any spinner showing.
    /// </summary>
    public static async void EvaluateMatchCheck((MatchCheckResult option, string message) matchCheck, UnifiedMatch matchWithPerson)
    {
      switch (matchCheck.option) {
        case MatchCheckResult.MatchNotValidForReport:
        case MatchCheckResult.MatchNotExisting:
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          DialogUtils.ShowAlert(CurrentPlatform.SSApplication.CurrentActivity, matchCheck.message, TXT.Info);
          break;

        case MatchCheckResult.Ok:
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          OpenMatchResultReport(matchWithPerson);
          break;

        case MatchCheckResult.MatchValidForFacts:
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          // Asks for confirmation and, on the positive button, starts the match facts flow for the
          // match with its list context; cancelling does nothing.
          DialogUtils.ShowConfirmation(CurrentPlatform.SSApplication.CurrentActivity, "",
            matchCheck.message, TXT.Get("report_matchfacts"), TXT.Cancel,
            dialog => OpenMatchFactsEventReport((matchWithPerson, MatchFactsEventReportContext.MatchList)),
            dialog => {});
          break;

        case MatchCheckResult.ProceedWithConfirmation:
          DialogUtils.Hud.Dismiss(CurrentPlatform.SSApplication.CurrentActivity);
          // Waits for the confirmation dialog and opens the result report only when the answer is
          // positive.
          if ((await Command.AwaitConfirmationDialog(matchCheck.message, "",
            Command.ConfirmOption(TXT.Get("proceed")), Command.CancelOption())).IsPositive()) OpenMatchResultReport(matchWithPerson);
          break;
      }
    }
    
    #endregion
  }
}
