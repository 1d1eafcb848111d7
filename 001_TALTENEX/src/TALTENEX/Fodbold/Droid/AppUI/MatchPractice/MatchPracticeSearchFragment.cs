/*
 * Shows a practice-match search screen: a slim header with a sectioned list below it, driven by a
 * MatchPracticeSearchMatchesViewModel that the constructor creates. ViewDidLoad builds the header
 * first and then the list anchored under it, then sets up bindings and asks the view model to
 * initialise its forms. Tapping a row stores its IndexPath on the view model, and the selection
 * handler ignores the first two sections and placeholder cells. ViewWillClose lets the view model
 * clean up.
 */
using ReactiveUI;
using System.Reactive.Disposables;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;
using Android.OS;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using Android.Content;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchPractice
{
    public class MatchPracticeSearchFragment : FragmentBase, IViewFor<MatchPracticeSearchMatchesViewModel>
    {
        private SlimPageHeaderView _headerView;

        /// <summary>
        /// Stored in BaseViewModel, so the base class and this typed property share one instance;
        /// the getter's cast throws InvalidCastException if BaseViewModel holds another type.
        /// </summary>
        new public MatchPracticeSearchMatchesViewModel ViewModel
        {
            get => (MatchPracticeSearchMatchesViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// The explicit interface version lets ReactiveUI get and set the view model as a plain
        /// object, casting through the typed property.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MatchPracticeSearchMatchesViewModel)value;
        }

        public MatchPracticeSearchFragment()
        {
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
            ViewModel = new MatchPracticeSearchMatchesViewModel();
            // Passed on to RecyclerViewFactory.Add in InitView.
            UIFeatures = new[] { UIFeature.SectionedListView };
        }
        

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            
            // InitHeader must run before InitView, because InitView anchors the list to
            // _headerView.
            InitHeader();
            InitView();
            SetupRX();
            ViewModel.InitForms();
        }


        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // The null-conditional call skips CleanUp when no view model is set.
            ViewModel?.CleanUp();
        }

        private void InitHeader()
        {
            _headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration
            {
                Title = "Søg træningskampe"
            });
            SafeView.Add(_headerView);
            
            // Pins the header to the top, spans the width with a 15px inset and lets its height
            // wrap the content.
            new ANLayoutConstraint[]
            {
                _headerView.ConstrainTop(),
                _headerView.ConstrainFillWidth(15.Px()),
                _headerView.ConstrainWrapHeight(),
            }.Activate();
        }
        private void InitView()
        {
            // The list is placed under _headerView with no offset; the tap callback turns the flat
            // row index into an IndexPath via FromRow before handing it to the view model.
            RecyclerView = RecyclerViewFactory.Add(SafeView, _headerView, 0, index =>
            {
                ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);

            }, UIFeatures);

            RecyclerView.SetBackgroundColor(PageBackgroundColor);
        }
        protected override void OnListIndexPathSelected(IndexPath indexPath)
        {
            var unifiedMatch = ViewModel.ListItemPayloadAt<UnifiedMatch>(indexPath);

            // Taps in sections 0 and 1 do nothing; for example, section 1 row 3 returns here.
            if (indexPath.Section == 0 || indexPath.Section == 1)
                return;
            
            // Placeholder cells are recognised by comparing CellIdentifier with the enum member's
            // name string.
            if (ViewModel.ListItemModelAt(indexPath)?.CellIdentifier == TileIdentifier.NoDataDescription.ToString())
                return;
            
            DialogUtils.ShowAlert(Context, "Kamp clicked", "");
        }
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            var unifiedMatch = ViewModel.ListItemPayloadAt<UnifiedMatch>(listItem.IndexPath);
            System.SSLogger.Log("");
        }
    }
}
