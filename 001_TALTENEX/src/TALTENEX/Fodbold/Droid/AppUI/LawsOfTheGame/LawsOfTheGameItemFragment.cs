/*
 * Shows one law as a web page under a white content header, in a normal page without the flexible
 * scroll layout. The constructor builds the view model from the law and its context. ViewDidLoad
 * sets up reactive bindings and then builds the view directly. The PageHeaderItems subscription
 * can also build it, but skips the build once the header field is set, so the view is built once.
 * InitView places the header and a web view in SafeView, pins the web view below the header and
 * loads the law's page.
 */
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using static TALTENEX.Fodbold.BLL.ViewModels.LawsOfTheGameViewModel;

namespace TALTENEX.Fodbold.Droid.AppUI.LawsOfTheGame;

public class LawsOfTheGameItemFragment : FragmentBase, IViewFor<LawsOfTheGameViewModel> {
    #region Fields

    /// <summary>
    /// Holding the header lets the PageHeaderItems subscription tell whether InitView has already
    /// run.
    /// </summary>
    ContentViewHeader? _contentViewHeader;
    SSWebView? _contentWebView;

    #endregion

    #region Ctor

    public LawsOfTheGameItemFragment(LawsOfTheGameItemDTO law, LawsContext lawsContext) {
        Mode = PageMode.Normal;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.SectionedListView];
        ViewModel = new LawsOfTheGameViewModel(law, lawsContext);
    }

    /// <summary>
    /// Leaves the view model unset; SetupRXValueObservables and InitView then fail on their
    /// null-forgiving ViewModel accesses.
    /// </summary>
    public LawsOfTheGameItemFragment() { }

    #endregion

    #region ReactiveUI

    public new LawsOfTheGameViewModel? ViewModel {
        get => (LawsOfTheGameViewModel)BaseViewModel!;
        set => BaseViewModel = value;
    }

    object? IViewFor.ViewModel {
        get => ViewModel;
        set => ViewModel = (LawsOfTheGameViewModel?)value;
    }

    protected override void SetupRXValueObservables() {
        base.SetupRXValueObservables();

        // A non-null PageHeaderItems value runs InitView only when the view has not been built yet,
        // so no second header or web view is added to SafeView.
        valueObservables.Add(ViewModel!.WhenAnyValue(vm => vm.PageHeaderItems)
           .Where(x => x != null)
           .ObserveOn(SynchronizationContext.Current!)
           .Subscribe(x => {
               if (_contentViewHeader == null)
                   InitView();
           }));
    }

    #endregion

    #region Events

    /// <summary>
    /// SetupRX runs before InitView, so the subscription is live. Its posted callback finds
    /// _contentViewHeader already set and skips a second build.
    /// </summary>
    public override void ViewDidLoad() {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
        InitView();
    }

    #endregion

    #region Public / Internal

    #endregion

    #region Private

    /// <summary>
    /// Needs Context and SafeView, so it may only run once the view has loaded.
    /// </summary>
    void InitView() {
        _contentViewHeader = ContentViewHeaderFactory.Create(Context!, StyleManager.AppColor.White.Color);
        SafeView!.Add(_contentViewHeader);
        _contentWebView = new SSWebView(Context!);
        SafeView!.Add(_contentWebView);

        // The header fills the width at its own height, and the web view takes the space below it.
        ANLayoutConstraints.Activate(
            _contentViewHeader.ConstrainFillWidth(),
            _contentViewHeader.ConstrainWrapHeight(),
            _contentWebView.ConstrainFilledBelow(_contentViewHeader));

        // Appends the Stripped=true query parameter to the law's Url. A null view model or
        // SelectedLawsOfTheGame throws here.
        _contentWebView.LoadUrl($"{ViewModel!.SelectedLawsOfTheGame!.Url}?Stripped=true");
    }

    #endregion
}
