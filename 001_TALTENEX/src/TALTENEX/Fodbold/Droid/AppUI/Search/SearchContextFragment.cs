/*
 * Shows the search results for one search context as a list page and turns the view model's
 * selection flags into navigation. The constructor sets the colours and header for the page mode,
 * picks a sectioned or flat list, and creates a SearchContextViewModel. The list view writes each
 * tapped index path into that view model. SetupRXValueObservables watches the view model's
 * selection properties and pushes a pool, club or match page. It also forwards each updated search
 * result text to the callback given at construction. ViewDidLoad builds the list, wires the
 * observables and then asks the view model to build its forms, and ViewWillClose lets the view
 * model clean up.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.Pool;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Media = TALTENEX.Fodbold.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Search
{
    public class SearchContextFragment : FragmentBase, IViewFor<SearchContextViewModel>
    {
        public SearchContextViewModel ViewModel
        {
            get => (SearchContextViewModel)BaseViewModel;
            set { BaseViewModel = value;  }
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (SearchContextViewModel)value;
        }

        /// <summary>
        /// Receives each non-null SearchResultUpdated value; it may be null, and then those updates
        /// are dropped.
        /// </summary>
        private Action<String> _onSearcResultUpdated;

        /// <summary>
        /// The switch sets the header image, light status bar and scroll sensitivity only for
        /// Normal. PagerChild gets only a white background, and any other mode keeps the base
        /// defaults. The multidimensional flag decides both the list feature and how the view model
        /// is built.
        /// </summary>
        public SearchContextFragment(PageMode mode, SearchViewModel.SearchContext searchContext, bool multidimensional, Action<string> onSearcResultUpdated) : base()
        {
            Mode = mode;
            BottomGapFillerViewColor = StyleManager.AppColor.White.Color;

            switch (Mode)
            {
                case PageMode.Normal:

                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
                    PageTopBackgroundImageReference = new Media.PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;

                    break;

                case PageMode.PagerChild:

                    PageBackgroundColor = StyleManager.AppColor.White.Color;

                    break;
            }

            
            if(multidimensional)
            {
                AddUIFeature(UIFeature.SectionedListView);
            } else
            {
                AddUIFeature(UIFeature.FlatListView);
            }
            AddUIFeatures(UIFeature.ContentViewHeaderBottomFiller,UIFeature.RecyclerViewPaddingBottomFiller);

            _onSearcResultUpdated = onSearcResultUpdated;

            ViewModel = new SearchContextViewModel(searchContext, multidimensional);
        }

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor. This one sets no
        /// mode, features, callback or ViewModel, so ViewModel stays null until it is assigned.
        /// </summary>
        public SearchContextFragment() : base()
        {            
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // WhenAnyValue emits the current value first and then each change. The Where keeps
            // only true flags, so a null or false flag never navigates. ObserveOn uses the context
            // captured when this method runs, so the pushes happen on that thread.
            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.DidSelectRowPool)
               .Where(x => (x.HasValue && x.GetValueOrDefault()))
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
                                    // SelectedRowPool is read when the flag fires, so it has to be
                                    // set before DidSelectRowPool turns true.
                                    new PoolFragment(TALTENEX.Fodbold.BLL.Model.RowPoolTeamModel.FromRowPoolModel(ViewModel.SelectedRowPool), PoolViewModel.PageNodeFlag.None).Push();       
                 }));

            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.DidSelectClub)
               .Where(x => (x.HasValue && x.GetValueOrDefault()))
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
                   new ClubFragment(ViewModel.SelectedClubID).Push();
               }));

            // Match selections are objects rather than flags, so only null is filtered out, and
            // each non-null value opens that match and its pool.
            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.DidSelectMatch)
               .WhereNotNull()
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
                    var fragment = new MatchFragment(x.MatchId, x.PoolId);
                    fragment.Push();
               }));

            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.DidSelectLiveMatch)
               .WhereNotNull()
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
                   // Same as a normal match selection, but it also passes a null third argument
                   // and "MatchFact".
                   var fragment = new MatchFragment(x.MatchId, x.PoolId, null, "MatchFact");
                   fragment.Push();
               }));

            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.DidSelectStadium)
               .Where(x => (x.HasValue && x.GetValueOrDefault()))
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
               }));

            valueObservables.Add(
               ViewModel.WhenAnyValue(vm => vm.SearchResultUpdated)
               .WhereNotNull()
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x => {
                   _onSearcResultUpdated?.Invoke(x);
               }));
        }

        /// <summary>
        /// The list view is created first, then the reactive wiring runs, and only after that does
        /// the view model build its forms.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
                                   
            BusyActivitySpinnerBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Black;
            BusyActivitySpinnerColor = StyleManager.AppColor.White.ColorInfo;

            InitView();
            SetupRX();
            ViewModel.InitForms();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // The null-conditional call covers the parameterless constructor, which leaves
            // ViewModel unset.
            ViewModel?.CleanUp();
        }

        void InitView()
        {
            // Each list selection stores its index path in the view model. Append returns a new
            // sequence, so FloatingMenu is added for this list only and UIFeatures itself is
            // unchanged.
            RecyclerView = RecyclerViewFactory.Add(SafeView, x => { ViewModel.SelectedListIndexPath = x; }, UIFeatures.Append(UIFeature.FloatingMenu).ToArray<UIFeature>());
            RecyclerView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        }
    }
}
