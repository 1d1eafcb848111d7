// The line-ups of a match: a home/away segmented control over the team formation view model's list.
using System;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.TeamFormation;

public class TeamFormationFragment : FragmentBase, IViewFor<TeamFormationViewModel>
{
    public TeamFormationViewModel ViewModel
    {
        get => (TeamFormationViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (TeamFormationViewModel)value;
    }

    /// <summary>
    /// The line-ups as the match info shows them: read only, loaded by the view model on the first resume.
    /// </summary>
    public TeamFormationFragment(PageMode mode, UnifiedMatch match)
    {
        Mode = mode;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

        UIFeatures = [UIFeature.SectionedListView];

        ViewModel = new TeamFormationViewModel(mode, null, match, TeamFormationViewModel.EntryPoint.MatchInfo)
                    {
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    public TeamFormationFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // Without both teams the view model makes no segmented control, and the list is at the top.
        if (ViewModel.AndroidSegmentedControlConfiguration != null)
        {
            SegmentedControl = SegmentedControlFactory.Add(SafeView, ViewModel.AndroidSegmentedControlConfiguration);
        }

        RecyclerView = RecyclerViewFactory.Add(SafeView, SegmentedControl, 10.Px(), (Action<int>)null, UIFeatures);

        SetupRX();
    }
}
