/*
 * Shows a player's national match list as a pager child page, with its data from a
 * PlayerMatchNationalListViewModel looked up by provider id. It works like the club match list
 * page. An optional filter form is pinned to the top when the view model supplies a configuration.
 * Row taps do nothing, and the view model is cleaned up on close.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels.Player;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.iOS.AppUI.Player
{
    public class PlayerMatchNationalListFragment : FragmentBase, IViewFor<PlayerMatchNationalListViewModel>
    {

        #region IViewFor<T> Members

        public new PlayerMatchNationalListViewModel ViewModel
        {
            get { return (PlayerMatchNationalListViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object ReactiveUI.IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (PlayerMatchNationalListViewModel)value; } }
        #endregion

        /// <summary>
        /// Mode is assigned first, so the value copied into ViewModel.PageMode is PagerChild.
        /// </summary>
        public PlayerMatchNationalListFragment(string underlyingViewModelProviderId)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.SectionedListView };
            ViewModel = new PlayerMatchNationalListViewModel(underlyingViewModelProviderId);
            ViewModel.PageMode = base.Mode;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();


        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Builds the form and list before SetupRX so that the bindings find them.
            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // Cleanup follows the base close handling.
            ViewModel.CleanUp();
        }


        private void InitView()
        {
            var filterConfiguration = ViewModel.GetFilterConfiguration();
            // The form is only created when a filter configuration exists; otherwise the list is
            // added without a newly built form.
            if (filterConfiguration != null)
            {
                TopAlignedForm = new FormListItemTileView(this.Context, filterConfiguration, false);
                // Gives the form an id that relative layout rules can refer to.
                TopAlignedForm.Id = int.MaxValue;
                TopAlignedForm.IsInList = false;
                SafeView.AddView(TopAlignedForm);
                TopAlignedForm.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
                // Stretches the form across the parent with TileOuterPadding on the left and
                // right, wraps its height, and aligns it to the parent's top.
                TopAlignedForm.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0), new[] { new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentTop) });
            }


            // The list is attached with the top form and a 5 px value, and its selection callback
            // is intentionally empty.
            RecyclerView = RecyclerViewFactory.Add(SafeView, TopAlignedForm, 5.Px(), (AlreTor.BLL.DataSet.IndexPath indexPath) =>
            {

            }, UIFeatures);
        }
    }
}
