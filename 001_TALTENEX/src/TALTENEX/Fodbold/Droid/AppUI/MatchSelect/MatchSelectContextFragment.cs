/*
 * Shows a list of matches to pick from and reacts when one is chosen. The constructor sets
 * colours, header image and list features from the page mode, then creates the view model from the
 * search context, segment and co-op flag. Once the view loads, a recycler view is built whose taps
 * write the index path into the view model. A chosen match is routed by the view model's search
 * context to a match report, team card or livescore page. Setting TargetTeamCardMatch on the view
 * model also opens the team card.
 */
using Android.OS;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchSelect;

public class MatchSelectContextFragment : FragmentBase, IViewFor<MatchSelectContextViewModel>
{
    #region Properties

    /// <summary>
    /// Typed view of BaseViewModel; the getter casts, so a BaseViewModel of another type throws and
    /// a null one returns null.
    /// </summary>
    public new MatchSelectContextViewModel ViewModel { get { return (MatchSelectContextViewModel)BaseViewModel; } set { BaseViewModel = value; } }
    /// <summary>
    /// Explicit IViewFor implementation for ReactiveUI; assigning an object that is not a
    /// MatchSelectContextViewModel throws on the cast.
    /// </summary>
    object IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (MatchSelectContextViewModel)value; } }

    #endregion

    #region Init

    public MatchSelectContextFragment(PageMode mode, MatchSelectViewModel.SearchContext searchContext, MatchSelectViewModel.SearchSegment searchSegment, bool includeCoopTeams)
    {
        Mode = mode;

        // Modes other than Normal and PagerChild skip styling and keep the base defaults.
        switch (Mode)
        {
            case PageMode.Normal:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                AddUIFeatures([UIFeature.SectionedListView, UIFeature.FloatingMenu]);
                break;
            case PageMode.PagerChild:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                AddUIFeatures([UIFeature.SectionedListView]);
                break;
        }

        // The view model is created last, so every mode gets one whatever styling branch ran.
        ViewModel = new MatchSelectContextViewModel(searchContext, searchSegment, includeCoopTeams);
    }

    /// <summary>
    /// Android needs a public no-argument constructor to re-create fragments; this one sets neither
    /// mode nor view model.
    /// </summary>
    public MatchSelectContextFragment()
    {
    }

    #endregion

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // WhereNotNull drops the null value, so navigation only fires when a match is actually
        // set; ObserveOn the context captured here runs the navigation on the subscribing thread.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TargetTeamCardMatch).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            var parameters = new Dictionary<string, object>
            {
                { "match", x }
            };

            NavigationUtils.NavigateOrLogIn(NavigationIdentifier.MatchTeamCard, parameters);
        }));
    }

    #region Events

    // This method is called after the activity has been created and the view is ready
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // InitView runs before SetupRX, so the recycler view exists when the reactive wiring
        // starts.
        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        // Null-conditional because the no-argument constructor leaves the view model unset.
        ViewModel?.CleanUp();
    }
    #endregion

    #region Init

    private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, (indexPath) =>
        {
            // A tap only records the index path; the view model decides what the selection means.
            ViewModel.SelectedListIndexPath = indexPath;
        }, UIFeatures);

        RecyclerView.SetBackgroundColor(PageBackgroundColor);
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        var match = ViewModel.ListItemPayloadAt<UnifiedMatch>(listItem.IndexPath);

        // Rows without a UnifiedMatch payload are ignored.
        if (match == null) return;

        // For example, in the MatchResult context the view model opens the report by MatchId,
        // while Livescore navigates itself and adds a report type; any other context does nothing.
        switch (ViewModel.SearchPageContext)
        {
            case MatchSelectViewModel.SearchContext.MatchResult:
                {
                    ViewModel.BeginOpenMatchReport(match.MatchId);

                    break;
                }
            case MatchSelectViewModel.SearchContext.MatchTeamCard:
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "match", match }
                    };

                    NavigationUtils.NavigateOrLogIn(NavigationIdentifier.MatchTeamCard, parameters);

                    break;
                }
            case MatchSelectViewModel.SearchContext.Livescore:
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "match", match },
                        { "reportType", MatchEventReportType.Livescore }
                    };

                    NavigationUtils.NavigateOrLogIn(NavigationIdentifier.MatchEventReport, parameters);
                    break;
                }

            default: break;
        }
    }

    #endregion
}
