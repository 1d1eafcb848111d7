/*
 * Builds an Android page that shows passport memberships in a sectioned recycler view. The
 * constructor's mode sets the background color. In Normal mode it also sets the status bar style,
 * the header image and the scroll sensitivity. The constructor then creates the view model, whose
 * termination request presents a resignation page for the chosen membership. When the view loads,
 * the recycler view is added first, and each selected index path is written into the view model
 * before SetupRX runs.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport;

public class PassportMembershipFragment : FragmentBase, IViewFor<PassportMembershipViewModel>
{
    /// <summary>
    /// Typed view of BaseViewModel: the getter casts, so a BaseViewModel of another type throws
    /// InvalidCastException, while null passes through.
    /// </summary>
    public new PassportMembershipViewModel ViewModel
    {
        get => (PassportMembershipViewModel) BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (PassportMembershipViewModel) value;
    }

    public PassportMembershipFragment(PageMode mode)
    {
        Mode = mode;
        switch (Mode)
        {
            case PageMode.Normal:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                break;

            case PageMode.PagerChild:
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                break;
        }

        // Assigned before the view model is built, so the same array reaches it as
        // AssociatedUIFeatures and later reaches RecyclerViewFactory.Add.
        UIFeatures = new UIFeature[] {UIFeature.SectionedListView};

        ViewModel = new PassportMembershipViewModel
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures,

            RequestMembershipTermination = (membership) => { new AppUI.Club.ClubMemberResignRequestFragment(membership).Present(); }
        };
    }

    public PassportMembershipFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // InitView runs before SetupRX, so RecyclerView is already assigned when SetupRX is
        // called.
        InitView();
        SetupRX();
    }

    private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath => { ViewModel.SelectedListIndexPath = indexPath; }, UIFeatures);
    }
}
