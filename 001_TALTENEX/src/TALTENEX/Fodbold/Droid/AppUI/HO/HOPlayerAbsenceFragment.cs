/*
 * Lists a player's team absences in one of two modes. As a pager child, built from a team member,
 * it is a tab inside the player page and creates its recycler view directly in ViewDidLoad. As a
 * stand-alone page, built from a page request with a team, it runs as a flexible controller:
 * ViewDidLoad asks the view model for page headers, and the view is built only when
 * OnPageHeaderItemsWasSet fires, with a header fragment on top and a pager whose page holds the
 * list. In both modes a tapped row sets ViewModel.SelectedListIndexPath, and the absences are
 * fetched again on every resume.
 */
using System;
using System.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.PageRequests;
using ReactiveUI;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using Java.Lang;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;
using TALTENEX.Fodbold.BLL.Model;
using Java.Interop;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using static Android.Views.ViewGroup;

namespace TALTENEX.Fodbold.Droid.AppUI.HO {
        [AlreTor.BLL.UI.Page("HOPlayerAbsencePage")]
    public class HOPlayerAbsenceFragment : FragmentBase, ReactiveUI.IViewFor<HOPlayerAbsenceViewModel> {
        public new HOPlayerAbsenceViewModel ViewModel {
            get { return (HOPlayerAbsenceViewModel) base.BaseViewModel; }
            set { BaseViewModel = value; }
        }
        object ReactiveUI.IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (HOPlayerAbsenceViewModel) value;
        }


        public HOPlayerAbsenceFragment () : base () { }

        public HOPlayerAbsenceFragment (HOTeamMemberDTO hoTeamMember, Guid clubGuid, int teamId) : base () {
            // Pager-child mode uses a gray background and a flat list, and the person id comes
            // from the team member's Person.
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            AddUIFeature(UIFeature.FlatListView);

            ViewModel = new HOPlayerAbsenceViewModel(teamId, clubGuid, hoTeamMember.Person.ID) {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        public HOPlayerAbsenceFragment (HOPlayerAbsencePageRequest pageRequest) : base () {
            // Stand-alone mode uses a red top, gray bottom content, a top background image and a
            // floating menu. Its view model is built from the request's team instead of a person.
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new("ClubPage");
            AutoRevealPageTopBackgroundImage = true;

            AddUIFeature(UIFeature.FloatingMenu);
            AddUIFeature(UIFeature.FlatListView);

            ViewModel = new HOPlayerAbsenceViewModel(pageRequest.HOTeam) {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// In flexible-controller mode the header items must exist before the view can be built, so
        /// the view is built from this callback instead of from ViewDidLoad.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet() {
            base.OnPageHeaderItemsWasSet();
            InitView();
        }
        public override void ViewDidLoad () {
            base.ViewDidLoad();
            SetupRX();
            SetDefaultNavigationBarButtons();

            switch(Mode) {
                case PageMode.FlexibleController:
                    ViewModel.InitPageHeadersIfNeeded();
                    break;
                case PageMode.PagerChild:
                    InitView();
                    break;
            }
        }

        public override void OnResume () {
            base.OnResume();

            // Runs on every resume, not only the first, so the list is reloaded each time the page
            // returns to the foreground.
            ViewModel.GetHOTeamAbsences.Execute().Subscribe();
        }

        private void InitView() {
            switch(Mode) {
                case PageMode.FlexibleController:
                    InitFlexibleController(new FlexibleDataSource(this));
                    break;
                case PageMode.PagerChild:
                    // Row index n is handed to the view model as IndexPath.FromRow(n), and the
                    // view model handles the selection.
                    RecyclerView = RecyclerViewFactory.Add(SafeView, index => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index), UIFeatures);
                    break;
            }
        }

        private class FlexibleDataSource : FlexibleScrollDataSource {
            private readonly HOPlayerAbsenceFragment _fragment;

            public FlexibleDataSource (HOPlayerAbsenceFragment fragment) : base(false) {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader () {
                // Takes the first header item whose Extras is a PageHeaderConfiguration. The
                // non-header items go both to the header factory and to
                // HandleNonPageHeaderConfigurationItems.
                var headerConfiguration = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if(headerConfiguration != null) {
                    // If the factory returns null, the base header is used instead.
                    Header =  PageHeaderFactory.CreateHeaderFragment(headerConfiguration, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else {
                    Header = base.GetHeader();
                }
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the fragment's BottomContentBackgroundColor.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom () {
                // Kept on the fragment as PagerController and also returned as the bottom part.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : Base.FootballContentPagerFragment {
            private readonly HOPlayerAbsenceFragment _fragment;

            public PagerFragment (HOPlayerAbsenceFragment fragment) {
                _fragment = fragment;
            }

            public PagerFragment () : base () { }

            protected override AndroidX.Fragment.App.Fragment GetPage (int index) {
                // Each call builds a new list fragment and points the outer fragment's
                // RecyclerView at it, so RecyclerView refers to the most recently created page.
                // Taps write the index path directly to the view model.
                var fragment = Base.FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.UIFeatures, c => {
                    _fragment.ViewModel.SelectedListIndexPath = c;
                }, out var recyclerView);
                _fragment.RecyclerView = recyclerView;

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
