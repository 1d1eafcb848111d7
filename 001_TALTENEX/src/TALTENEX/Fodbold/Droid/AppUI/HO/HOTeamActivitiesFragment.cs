/*
 * Shows a team's activities in a sectioned list beneath a filter button, as a child page of a
 * pager. The constructor builds the view model from the team DTO. ViewDidLoad builds the button
 * and list in InitView, then calls SetupRX. A subscription to the view model's FilterIsActive
 * redraws the button's icon and label whenever the filter state changes. Tapping an activity opens
 * HOActivityFragment, and closing the page calls the view model's CleanUp.
 */
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using System;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.HO;

public class HOTeamActivitiesFragment : FragmentBase, IViewFor<HOTeamActivitiesViewModel>
{
    public new HOTeamActivitiesViewModel? ViewModel { get => (HOTeamActivitiesViewModel?) BaseViewModel; set => BaseViewModel = value; }
    object? IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamActivitiesViewModel?) value; }
    /// <summary>
    /// Created in InitView. The FilterIsActive subscription dereferences it with '!', so it must
    /// exist before that subscription first fires. ViewDidLoad guarantees this by calling InitView
    /// before SetupRX.
    /// </summary>
    private FDKButton? _filterButton;

    public HOTeamActivitiesFragment(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO hoTeam)
    {
        Mode   = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        // This replaces UIFeatures with a single-entry collection instead of adding to the
        // existing set.
        UIFeatures = [UIFeature.SectionedListView];

        ViewModel = new HOTeamActivitiesViewModel(hoTeam)
        {
            PageMode   = Mode,
            AssociatedUIFeatures     = UIFeatures
        };
    }
    public HOTeamActivitiesFragment() { }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // WhereNotNull drops null values, so the button keeps its current look until the state is
        // known. ObserveOn posts every update to the SynchronizationContext that was current when
        // this was set up. That context must not be null, because the label and icon are view
        // objects.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.FilterIsActive)
                                         .WhereNotNull()
                                         .ObserveOn(SynchronizationContext.Current!)
                                         .Subscribe(x =>
        {
            // When a filter is active, the filled icon is shown and the label reads " Filters: "
            // followed by the view model's FilterNames. The word "Filters" is semibold and the
            // names are light, all in CtaRed. When inactive, the outline icon and " Filters" alone
            // are shown.
            if (x.IsTrue())
            {
                _filterButton!.AccessoryIcon!.SetImageReference(new AlreTor.BLL.Media.ImageReference("Filter_Filled_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo));
                _filterButton!.Label.ResetAll();
                _filterButton.Label.AddAttributedText(" " + TXT.Filters,StyleManager.AppFont.SemiBold(),StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                _filterButton.Label.AddAttributedText( ": " + ViewModel!.FilterNames ,StyleManager.AppFont.Light(),StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                _filterButton.Label.RenderAttributedText();
            }
            else if (x.IsFalse())
            {
                _filterButton!.AccessoryIcon!.SetImageReference(new AlreTor.BLL.Media.ImageReference("Filter_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo));
                _filterButton!.Label.ResetAll();
                _filterButton.Label.AddAttributedText( " " + TXT.Filters,StyleManager.AppFont.SemiBold(),StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                _filterButton.Label.RenderAttributedText();
            }
        }));
    }
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        // The '?.' covers the parameterless constructor, which leaves ViewModel null.
        ViewModel?.CleanUp();
    }

    private void InitView()
    {
        // The button's action opens the filter picker. The same conf is passed to
        // GetButtonColorStyle below, so the initial label colours match the button's White style.
        ButtonConfiguration conf = new ButtonConfiguration()
            .SetText(TXT.Filters)
            .SetIconBundleResource("Filter_80")
            .SetIconIconAlignment(Alignment.Left | Alignment.HCenter | Alignment.VCenter)
            .SetIconSize(16.Px())
            .SetAction(ViewModel!.OpenFilterPicker)
            .SetStyle(ButtonConfiguration.ColorStyle.White)
            .SetSize(SizeCategory.Normal)
            .SetAlignment(Alignment.HCenter)
            .SetSideMargin(20.Px());
        
        _filterButton = ButtonFactory.CreateButton(Context!, conf);
        // The id is needed because the RecyclerView's Below rule refers to this button.
        _filterButton.Id = NextControlId();

        // The button fills the width less 20px on each side, sits 5px below the parent's top, and
        // uses the list-top filter-button height.
        _filterButton.SetRelativeLayoutParameters(LP.MatchParent,StyleManager.Dimension.FilterButtonHeight.ListTopAligned, new Margins(20.Px(),5.Px(),20.Px(),0), new LayoutRuleInfo(LayoutRules.AlignParentTop));

        var (backgroundColor, textColor, _, _) = ButtonFactory.GetButtonColorStyle(conf);

        // The initial label uses the body font in the style's text colour. The first non-null
        // FilterIsActive value then redraws it in CtaRed.
        _filterButton!.Label.ResetAll();
        _filterButton.Label.AddAttributedText(TXT.Filters + " ",StyleManager.AppFont.Body.Font,StyleManager.AppFont.Body.Size, textColor);
        _filterButton.Label.RenderAttributedText();

        _filterButton.SetRoundedBackground(backgroundColor, StyleManager.CornerRadius.CardView);
        RecyclerView = RecyclerViewFactory.Create(Context!,(ip) => ViewModel.SelectedListIndexPath = ip,UIFeatures);
        RecyclerView.Id = NextControlId();
        // The list fills the rest of the page, with a 5px gap below the filter button.
        RecyclerView.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(0,5.Px(),0,0), new LayoutRuleInfo(LayoutRules.Below, _filterButton));

        SafeView.AddViews(_filterButton!, RecyclerView);

    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        if (listItem.CellIdentifier == TileIdentifier.HOActivityListItem.ToString())
        {
            // The Data of an activity cell is expected to be a TeamActivityListModel. This direct
            // cast throws InvalidCastException for any other type.
            var activity = (TeamActivityListModel)listItem.Data!;
            // Role is passed on as an int, 1 for Coach and 0 for any other role.
            var isCoach = 0;
            if (ViewModel!.HOTeam.Role == HOTeamDTO.TeamRole.Coach) { isCoach = 1; }
            new HOActivityFragment(activity.Id,ViewModel.HOTeam,isCoach).Push();
        }
    }
}
