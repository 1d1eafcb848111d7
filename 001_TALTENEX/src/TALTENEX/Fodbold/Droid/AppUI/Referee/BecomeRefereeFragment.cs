/*
 * Shows a full-page web view that loads BecomeRefereeUrl below a gray content header, inside a
 * fragment bound to a BecomeRefereeViewModel. ViewDidLoad sets up the reactive subscriptions and
 * builds the views, and the view model is cleaned up when the view closes.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Localization;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Object = Java.Lang.Object;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    public class BecomeRefereeFragment : FragmentBase, IViewFor<BecomeRefereeViewModel>
    {
        ContentViewHeader _contentViewHeader;

        SSWebView _contentWebView;

        /// <summary>
        /// Public field, so it can be changed before the view loads; it is read only when InitView
        /// runs.
        /// </summary>
        public string BecomeRefereeUrl = "https://www.football-union.example/uddannelse/dommeruddannelse?stripped=true";

        public BecomeRefereeViewModel ViewModel
        {
            // Hard cast: if BaseViewModel holds another type, an InvalidCastException is thrown.
            get => (BecomeRefereeViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// ReactiveUI's non-generic access goes through the typed property, so assigning a value of
        /// the wrong type throws on the cast.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (BecomeRefereeViewModel)value; }

        public BecomeRefereeFragment()
        {
            Mode = PageMode.Normal;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            AdjustUIOnListViewScrolledSensitivity = 1.16f;
            UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView };

            // Mode and UIFeatures are set first because this initializer reads them; the view
            // model gets the same array instance.
            ViewModel = new BecomeRefereeViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();

            InitView();

        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Null header items are filtered out, and ObserveOn posts the callback to the
            // synchronization context captured when subscribing, where the views can be touched.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                // The header and web view are only built when they do not exist yet, so SafeView
                // never holds more than one of each.
                if (_contentViewHeader == null)
                    InitView();
            }));
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // The ?. lets closing go through when no view model is set.
            ViewModel?.CleanUp();
        }

        void InitView()
        {
            _contentViewHeader = ContentViewHeaderFactory.Create(Context, StyleManager.AppColor.BackgroundGray.Color);
            SafeView.Add(_contentViewHeader);

            _contentWebView = new SSWebView(Context);
            SafeView.Add(_contentWebView);

            // The header spans the full width at its own content height, and the web view fills
            // the space beneath it.
            ANLayoutConstraints.Activate(new ANLayoutConstraint[] {
                _contentViewHeader.ConstrainFillWidth(),
                _contentViewHeader.ConstrainWrapHeight(),

                _contentWebView.ConstrainFilledBelow(_contentViewHeader)
            });

            // Loading starts only after the web view is in the hierarchy and constrained.
            _contentWebView.LoadUrl(BecomeRefereeUrl);
        }
    }

}
