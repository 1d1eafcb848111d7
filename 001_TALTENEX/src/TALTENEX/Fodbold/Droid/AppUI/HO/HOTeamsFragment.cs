/*
 * Shows the teams overview as a flexible-controller page with a header and a two-page pager: team
 * roles and all activities. Header items from the view model control when the page is built. Once
 * PageHeaderItems is non-null, InitView hands a FlexibleDataSource to the flexible controller,
 * which asks it for the header, the content header and the pager. Tab selections switch pager
 * pages and update the content header's sponsor for that index.
 */
using System;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Square.Picasso;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI;
using static Android.Views.View;
using Android.Provider;
using AlreTor.BLL.Media;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Java.Lang;
using AlreTor.BLL.UI;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.PageRequests;
using static TALTENEX.Fodbold.BLL.UIFeature;
using static Android.Resource;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.Droid.AppUI.TemplateViews;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    /// <summary>
    /// Teams overview page. Unlike HOTeamFragment, its parameterless constructor does the full
    /// setup.
    /// </summary>
    [AlreTor.BLL.UI.Page("HOTeamsPage")]
    public class HOTeamsFragment : FragmentBase, IViewFor<HOTeamsViewModel>
    {
        new public HOTeamsViewModel ViewModel
        {
            get { return (HOTeamsViewModel)base.BaseViewModel; }
            set { base.BaseViewModel = value; }
        }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamsViewModel)value; }

        public HOTeamsFragment()
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new BLL.Media.PageHeaderImageReference("HOTeamsPage");
            AutoRevealPageTopBackgroundImage = true;
            // FloatingMenu is the only UI feature added; it also reaches the view model through
            // AssociatedUIFeatures.
            AddUIFeature(UIFeature.FloatingMenu);
            // Created after Mode and UIFeatures so that both values are copied into it.
            ViewModel = new HOTeamsViewModel()
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }
        /// <summary>
        /// Delegates all setup to the parameterless constructor.
        /// </summary>
        public HOTeamsFragment(HOTeamsPageRequest pageRequest) : this()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Builds the page once header items exist. GetHeader calls FirstOrDefault on
            // PageHeaderItems, and that throws on a null list.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// A tab tap before the pager exists only updates the sponsor. For example, index 1 shows
        /// the all-activities page once the pager exists, and the sponsor info for index 1 is
        /// applied either way.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            if (PagerController != null)
            {
                PagerController.ShowPage(index);
            }
            
            SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private HOTeamsFragment _fragment;

            public FlexibleDataSource(HOTeamsFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// The first PageHeaderConfiguration item yields the factory header, with the base
            /// header used when the factory returns null. The remaining configuration items are
            /// processed only in that case.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
                if (headerItem != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    return Header;
                }
                Header = base.GetHeader();
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to BottomContentBackgroundColor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // The new pager replaces PagerController, which OnTabBarIndexSelected uses to
                // switch pages.
                _fragment.PagerController = new PagerFragment(_fragment);

                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private HOTeamsFragment _fragment;

            /// <summary>
            /// The 2 given to the base matches the two indexed cases in GetPage.
            /// </summary>
            public PagerFragment(HOTeamsFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }
            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // A page returned by GetIndexedPage is reused. Otherwise index 0 builds the roles
                // list and index 1 the all-activities list, and any other index yields null, which
                // SetIndexedPage then receives.
                var indexedFragment = GetIndexedPage(index);
                Fragment fragment = indexedFragment ?? (index switch
                {
                    0 => new HOTeamRolesFragment(),
                    1 => new HOAllActivitiesFragment(),
                    _ => null
                });

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
