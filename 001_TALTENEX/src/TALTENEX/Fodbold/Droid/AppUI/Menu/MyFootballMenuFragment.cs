/*
 * Shows the "Min fodbold" menu page. The constructor sets the page colours and header image and
 * creates the view model with a callback that opens the user account page, sending the user
 * through login first when they are not logged in. Once the view exists, SetupRX subscribes to the
 * view model's PageHeaderItems; every non-null value rebuilds the header and the list and asks the
 * view model to fill content. OnResume refills the content only once the list exists, and
 * OnDestroy calls CleanUp on the view model.
 */
using System;
using System.Threading;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using System.Reactive.Linq;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu
{
    /// <summary>
    /// "Min fodbold"-menuen
    /// </summary>
    public class MyFootballMenuFragment : FragmentBase, IViewFor<MyFootballMenuViewModel>
    {
        #region Properties
        /// <summary>
        /// A typed view of BaseViewModel; the getter casts, so a BaseViewModel of another type
        /// throws InvalidCastException.
        /// </summary>
        new public MyFootballMenuViewModel ViewModel
        {
            get => (MyFootballMenuViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            // A null value passes through the cast as null, while an object of another type throws
            // InvalidCastException.
            set => ViewModel = (MyFootballMenuViewModel)value!;
        }
        #endregion

        #region Lifecycle
        public MyFootballMenuFragment() 
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            UIFeatures = [UIFeature.FloatingMenu, UIFeature.FlatListView];

            // Logged in users go straight to the account page; otherwise the login presenter gets
            // a continuation that pushes the same page.
            ViewModel = new MyFootballMenuViewModel(() =>
            {
                if (AuthorizationUtils.IsUserLoggedIn())
                    new UserAccountFragment().Push();
                else
                    LoginPresenter.Present(Activity, () => new UserAccountFragment().Push());
            });
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // SynchronizationContext.Current is captured when SetupRX runs from OnViewCreated, so
            // InitView runs on the thread that created the view, not on the thread that changed
            // PageHeaderItems.
            valueObservables.Add
            (
                ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                     .Where(x => x != null)
                     .ObserveOn(SynchronizationContext.Current)
                     .Subscribe(_ => { InitView(); })
            );
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
        }

        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SetupRX();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Before the first header items arrive RecyclerView is still null; the first fill then
            // comes from InitView, which creates the list.
            if (RecyclerView != null) ViewModel?.FillContent();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.CleanUp();
        }
        #endregion

        #region Privates
        private void InitView()
        {
            FillHeaderItems(ViewModel.PageHeaderItems);
            // Each call creates a new list under the header container and replaces RecyclerView,
            // so every new PageHeaderItems value gives a fresh list.
            RecyclerView = RecyclerViewFactory.Add(SafeView, PageHeaderElementsContainer, 0, (System.Action<AlreTor.BLL.DataSet.IndexPath>)null, UIFeatures);
            RecyclerView.SetBackgroundColor(BottomContentBackgroundColor);
            ViewModel.FillContent();
        }
        #endregion

        #region Protecteds
        protected override void OnRecyclerViewRendered(bool firstRender)
        {
            base.OnRecyclerViewRendered(firstRender);
            // Header items are revealed only on the first render, so refills and rebuilt lists
            // don't run the reveal again.
            if (firstRender) RevealHeaderItems();
        }
        #endregion
    }
}
