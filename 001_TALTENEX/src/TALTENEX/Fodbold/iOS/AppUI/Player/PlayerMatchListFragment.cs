/*
 * Shows a player's match list as a pager child page, with its data from a PlayerMatchListViewModel
 * looked up by provider id. When the view model supplies a filter configuration, a rounded filter
 * form is pinned to the top of the page. The list is then added below that form. Tapping a row
 * does nothing here, and the view model is cleaned up when the page closes.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Player;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;


namespace TALTENEX.Fodbold.iOS.AppUI.Player
{

    public class PlayerMatchListFragment : FragmentBase, IViewFor<PlayerMatchListViewModel>
    {
        
        #region IViewFor<T> Members

        public new PlayerMatchListViewModel ViewModel
        {
            get { return (PlayerMatchListViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object ReactiveUI.IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (PlayerMatchListViewModel)value; } }
        #endregion

        /// <summary>
        /// Mode is set before ViewModel.PageMode copies it, so the view model receives PagerChild;
        /// swapping these steps would pass the earlier mode value.
        /// </summary>
        public PlayerMatchListFragment(string underlyingViewModelProviderId)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.SectionedListView };
            ViewModel = new PlayerMatchListViewModel(underlyingViewModelProviderId);
            ViewModel.PageMode = base.Mode;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

           
        }

        /// <summary>
        /// InitView must run before SetupRX so that the list and the form exist when bindings
        /// attach.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // Runs after the base close logic, so the view model is released last.
            ViewModel.CleanUp();
        }


        private void InitView()
        {
            var filterConfiguration = ViewModel.GetFilterConfiguration();
            // With no filter configuration no form is built, and the list is added with whatever
            // TopAlignedForm already holds.
            if (filterConfiguration != null)
            {
                TopAlignedForm = new FormListItemTileView(this.Context, filterConfiguration, false);
                // An explicit id lets Android relative layout rules place other views relative to
                // this form.
                TopAlignedForm.Id = int.MaxValue;
                TopAlignedForm.IsInList = false; 
                SafeView.AddView(TopAlignedForm);
                TopAlignedForm.SetRoundedBackground(BLL.Styling.StyleManager.AppColor.White.Color, BLL.Styling.StyleManager.CornerRadius.CardView);
                // Full width, height wrapped to content, horizontal margins of TileOuterPadding on
                // both sides, and anchored to the top of the parent.
                TopAlignedForm.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(BLL.Styling.StyleManager.Dimension.TileOuterPadding, 0, BLL.Styling.StyleManager.Dimension.TileOuterPadding, 0), new[] { new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentTop) });
            }
     

            // The list is attached with the top form and a 5 px value, and its row selection
            // callback is empty.
            RecyclerView = RecyclerViewFactory.Add(SafeView, TopAlignedForm, 5.Px(), (AlreTor.BLL.DataSet.IndexPath indexPath) =>
            {

            }, UIFeatures);
        }
    }
}
