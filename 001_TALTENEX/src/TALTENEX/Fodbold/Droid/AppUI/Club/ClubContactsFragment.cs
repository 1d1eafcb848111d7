/*
 * Shows a club's contacts as a list inside a recycler view. The constructor sets page styling for
 * the given mode and creates the view model for the club id. ViewDidLoad builds the list and its
 * bindings, and the contacts are fetched on the first resume.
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

public class ClubContactsFragment : FragmentBase, IViewFor<ClubContactsViewModel>
{
    #region Properties

    public ClubContactsViewModel ViewModel
    {
        get => (ClubContactsViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (ClubContactsViewModel)value;
    }

    #endregion Properties

    #region Constructors

    public ClubContactsFragment(PageMode mode, int clubId)
    {
        Mode = mode;

        // Only Normal and PagerChild set styling here; any other mode keeps the base fragment's
        // defaults.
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

        ViewModel = new ClubContactsViewModel(clubId)
                    {
                        PageMode = Mode,
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    /// <summary>
    /// Sets neither a mode nor a view model.
    /// </summary>
    public ClubContactsFragment()
    {
    }

    #endregion Constructors

    #region Methods

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView();

        SetupRX();
    }

    protected override void OnFirstResume()
    {
        // Runs only on the first resume, so returning to the page does not fetch the contacts
        // again.
        ViewModel.GetClubContacts.Execute().Subscribe();
    }

    void InitView()
    {
        // A null callback is passed as the item action.
        RecyclerView = RecyclerViewFactory.Add(SafeView, (Action<int>)null, UIFeatures);
    }

    #endregion Methods
}
