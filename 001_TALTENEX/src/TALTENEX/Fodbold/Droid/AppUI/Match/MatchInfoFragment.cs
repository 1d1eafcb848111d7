// The match page's info tab: the match info view model's sectioned list (time, place, result, videos; a referee's match info).
using System;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.Match;

public class MatchInfoFragment : FragmentBase, IViewFor<MatchInfoViewModel>
{
    public MatchInfoViewModel ViewModel
    {
        get => (MatchInfoViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (MatchInfoViewModel)value;
    }

    public MatchInfoFragment(UnifiedMatch match, int? teamId)
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

        UIFeatures = [UIFeature.SectionedListView];

        ViewModel = new MatchInfoViewModel(match, teamId)
                    {
                        PageMode = Mode,
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    public MatchInfoFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        RecyclerView = RecyclerViewFactory.Add(SafeView, (Action<int>)null, UIFeatures);

        SetupRX();
    }

    /// <summary>
    /// The list is shown at once (a referee's match waits for its match info, which its stadium tile
    /// reads) and built again when the videos (and a referee's match info) are in.
    /// </summary>
    protected override void OnFirstResume()
    {
        if (ViewModel.GetRefMatchInfo == null) ViewModel.InitTileModels();

        ViewModel.GetMatchVideoList.Execute().Subscribe(_ => ViewModel.InitTileModels());

        ViewModel.GetRefMatchInfo?.Execute().Subscribe(_ => ViewModel.InitTileModels());
    }
}
