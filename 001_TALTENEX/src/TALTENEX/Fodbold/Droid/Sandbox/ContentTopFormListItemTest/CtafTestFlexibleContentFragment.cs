/*
 * Shows one pager page: an optional form pinned to the top of the page and a list below it. The
 * constructor fixes the page mode, grey background and flat-list feature, and creates the view
 * model itself. OnViewCreated builds the views and then sets up the reactive bindings. OnDestroy
 * asks the view model to clean up.
 */
using AndroidX.Fragment.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Sandbox.ContentTopFormListItemTest;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.Sandbox.ContentTopFormListItemTest;

public class CtafTestFlexibleContentFragment : FragmentBase, IViewFor<CtafTestFlexibleContentViewModel>
{
    public CtafTestFlexibleContentViewModel ViewModel
    {
        get { return (CtafTestFlexibleContentViewModel) BaseViewModel; }
        set { BaseViewModel = value; }
    }
    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        set { ViewModel = (CtafTestFlexibleContentViewModel) value; }
    }

    public CtafTestFlexibleContentFragment() : base(PageMode.PagerChild)
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = AppColor.BackgroundGray.Color;
        AddUIFeatures(
            UIFeature.FlatListView
            );

        // The view model must exist before OnViewCreated, because InitView reads its form
        // configuration.
        ViewModel = new();
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);
        view.SetBackgroundColor(PageBackgroundColor);
        // The form and list are built before SetupRX is called.
        InitView();
        SetupRX();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The null-conditional call skips the cleanup when no view model is set, and it runs after
        // the base teardown.
        ViewModel?.CleanUp();
    }

    private void InitView()
    {
        var listFilterConfiguration = ViewModel.GetListFilterControlConfiguration();
        // With no configuration, no form is created, and TopAlignedForm keeps its previous value
        // when it is handed to the list factory.
        if (listFilterConfiguration != null)
        {
            TopAlignedForm = new FormListItemTileView(Context, listFilterConfiguration);
            TopAlignedForm.Id = int.MaxValue;
            TopAlignedForm.IsInList = false;
            // The form is added to SafeView itself, not as a list row.
            SafeView.AddView(TopAlignedForm);
            TopAlignedForm.SetRoundedBackground(AppColor.White.Color, StyleManager.CornerRadius.ListCell);
            // Fills the width minus TileOuterPadding on the left and right, wraps its content's
            // height and stays pinned to the parent's top.
            TopAlignedForm.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(Dimension.TileOuterPadding, 0, Dimension.TileOuterPadding, 0), new LayoutRuleInfo(LayoutRules.AlignParentTop));
        }

        // The list is placed in relation to TopAlignedForm, and its row-tap delegate is empty, so
        // selecting a row does nothing.
        RecyclerView = RecyclerViewFactory.Add(SafeView, TopAlignedForm, 5.Px(), delegate (int indexPath)
        {
        }, UIFeatures);
    }
}
