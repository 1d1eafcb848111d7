/*
 * Shows the info tab of a club activity and runs its sign-up payment in a web page. The
 * constructor builds a ClubActivityViewModel flagged as info, and ViewDidLoad creates the list,
 * binds it through SetupRX and asks the view model to fill its info tiles. When the view model
 * publishes a non-null BeginPaymentRequest, BeginPayment opens the activity's SignupUrl in a
 * FootballWebPageFragment. That fragment watches navigation for a completion marker. On completion
 * the view model's HandlePaymentCompleted callback shows an alert or queues a pop of two
 * navigation levels, depending on whether the app is in the foreground.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;

using Android.OS;
using Android.Views;

using AndroidX.Fragment.App;

using AlreTor.BLL.Application;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.ViewModels;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.ClubActivities;

using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;

using Android.Text;

using ReactiveUI;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.WebPage;
using System.Reactive.Subjects;


namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.ClubActivitiesItem
{
    public class ClubActivitiesInfoFragment : FragmentBase, IViewFor<ClubActivityViewModel>
    {
        private FootballWebPageFragment? _paymentFragment;

        public ClubActivityViewModel ViewModel
        {
            get => (ClubActivityViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubActivityViewModel)value;
        }

        /// <summary>
        /// Builds the view model directly from the activity DTO; the second argument true differs
        /// from the orders tab, which passes false.
        /// </summary>
        public ClubActivitiesInfoFragment(ClubActivityDTO activity)
        {
            Mode = PageMode.PagerChild;

            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.FlatListView };

            ViewModel = new ClubActivityViewModel(activity, true)
            {
                IsInfo = true,
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Leaves ViewModel unset; only the DTO constructor creates one.
        /// </summary>
        public ClubActivitiesInfoFragment()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Nullable<bool> is important to bind to - so that false values is taken into account

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.BeginPaymentRequest)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    BeginPayment();
                }));

        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // OBJECTS IS CREATED HERE:
            InitView();
            // InitView runs first, so the RecyclerView already exists when the bindings are set up
            // and ShowInfoTiles fills the view model.
            SetupRX();

            ViewModel.ShowInfoTiles();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // The null-conditional call skips cleanup when no view model was assigned.
            ViewModel?.CleanUp(); 
        }

        private void InitView()
        {
            // The null action gives this list no row-tap handler, unlike the orders tab, which
            // records the tapped index path.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (Action<int>?)null, UIFeatures);
        }



        /// <summary>
        /// A new payment page is created on each request, and it replaces the one held in
        /// _paymentFragment.
        /// </summary>
        void BeginPayment()
        {
            _paymentFragment = new FootballWebPageFragment(ViewModel.ClubActivity.SignupUrl, "Tilmelding klubaktivitet");
            _paymentFragment.HandleMobilePay = true;
            _paymentFragment.NavigationMonitoringOptions = new WebViewNavigationMonitoringOptions[]{
                new WebViewNavigationMonitoringOptions
                {
                    // When a navigation URL contains this substring, the navigation is cancelled,
                    // the web view is hidden and OnTriggered runs.
                    MonitorUrlSubstring = "&iscompleted=1",
                    CancelNavigation = true,
                    HideWebView = true,
                    OnTriggered = () =>
                    {
                        // The lambdas read the _paymentFragment field when they run, not a copy
                        // taken when the options were built.
                        _paymentFragment.RouteNavigationToWebView = false;

                        // The callback runs only when the view model calls it. If the app is in
                        // the background, the two-level pop is queued instead of being done behind
                        // a dialog the user cannot see.
                        ViewModel.HandlePaymentCompleted(false, () =>
                        {
                            SSLogger.Log("########################### PAYMENT COMPLETE ###########################");
                            _paymentFragment.PaymentComplete = true;

                            // SHOW POP UP IF APP IS DISPLAYED:
                            if (AppFocusManager.Instance.IsAppInForeground)
                                TALTENEX.Fodbold.Droid.AppUI.Controls.FootballDialog.ShowAlert(
                                    SSApplication.CurrentActivity, "Ordren blev fuldført!",
                                    TXT.Info, () =>
                                    {
                                        NavigationUtils.PopLevels(2, true);
                                    });
                            else
                                NavigationUtils.QueuePendingPop(2, true);

                        });

                    }
                }
            };


           FragmentHostActivity.Start(_paymentFragment);
        }


    }
}
