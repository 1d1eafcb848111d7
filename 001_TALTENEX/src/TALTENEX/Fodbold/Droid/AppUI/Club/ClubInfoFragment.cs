/*
 * Shows a club's information as a list in a recycler view, styled by page mode and backed by a
 * view model created for the club id. ViewDidLoad builds the list, sets up bindings and then
 * starts the fetch of club info.
 */
using System;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Club;

public class ClubInfoFragment : FragmentBase, IViewFor<ClubInfoViewModel>
{
    #region Properties

    public ClubInfoViewModel ViewModel
    {
        get => (ClubInfoViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (ClubInfoViewModel)value;
    }

    #endregion Properties

    #region Constructors

    public ClubInfoFragment(PageMode mode, int clubId)
    {
        Mode = mode;

        // Only Normal and PagerChild are styled; other modes keep the base defaults.
        switch (Mode)
        {
            case PageMode.Normal:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                break;
            case PageMode.PagerChild:
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                break;
        }

        UIFeatures = [UIFeature.FlatListView];

        ViewModel = new ClubInfoViewModel(clubId)
                    {
                        PageMode = Mode,
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    /// <summary>
    /// Sets neither a mode nor a view model.
    /// </summary>
    public ClubInfoFragment()
    {
    }

    #endregion Constructors

    #region Methods

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView();

        SetupRX();

        // The fetch starts after SetupRX, and it runs every time ViewDidLoad runs rather than only
        // once.
        ViewModel.GetClubInfo.Execute().Subscribe();
    }

    void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, (Action<int>)null, UIFeatures);
    }

    #endregion Methods
}
