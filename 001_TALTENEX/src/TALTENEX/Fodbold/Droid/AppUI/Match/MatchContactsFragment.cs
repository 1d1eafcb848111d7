/*
 * Shows a match's contacts in a sectioned recycler view. The full constructor picks page colours
 * and header from the page mode, then builds a MatchContactsViewModel from the match, pool, row,
 * team and stadium ids and passes it the same mode and feature list. When the view loads, the
 * fragment creates the recycler view, calls SetupRX, and then runs the view model's
 * GetMatchContacts command to load the data.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System;
using System.Reactive;

namespace TALTENEX.Fodbold.Droid.AppUI.Match
{
    public class MatchContactsFragment : FragmentBase, IViewFor<MatchContactsViewModel>
    {
        /// <summary>
        /// Typed view of the base class's BaseViewModel; the getter casts, so it throws if
        /// BaseViewModel holds some other view model type.
        /// </summary>
        public MatchContactsViewModel ViewModel
        {
            get => (MatchContactsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            // ReactiveUI assigns through this untyped property; a value of the wrong type fails
            // the cast.
            set => ViewModel = (MatchContactsViewModel)value!;
        }

        public MatchContactsFragment(PageMode mode, int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId, bool isRefMatch = false, bool openedFromTeamCard = false)
        {
            Mode = mode;

            ReactiveInteractionEnabled = false;

            // Page modes other than Normal and PagerChild keep the base class defaults for colours
            // and header.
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

            // Set before the view model is built because the view model receives this same array
            // as AssociatedUIFeatures, and InitView later passes it to the recycler view factory.
            UIFeatures = [UIFeature.SectionedListView];

            ViewModel = new MatchContactsViewModel(matchId, poolId, rowId, homeTeamId, awayTeamId, stadiumId, isRefMatch, openedFromTeamCard)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Sets no mode, view model or features.
        /// </summary>
        public MatchContactsFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // InitView runs first so RecyclerView is assigned before SetupRX and before the
            // contacts load.
            InitView();
            SetupRX();

            // ReactiveUI's Execute returns an observable that does nothing until subscribed, so
            // the empty Subscribe is what starts the load.
            ViewModel.GetMatchContacts.Execute().Subscribe();
        }

        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView!, UIFeatures);
        }
    }
}
