/*
 * Shows a menu page of account-creation choices as a list. The constructor sets colours and header
 * style and creates a fresh view model. On first start the page wires its reactive subscriptions,
 * and the list is built once the view model publishes header items. Selecting a list item opens
 * the account-creation page for the type named by that item's navigation identifier.
 */
using System;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using StringExtensions = AlreTor.BLL.StringExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    /// <summary>
    /// Registers this fragment under the page name "CreateTALTENEXAccountMenuPage" so it can be
    /// resolved by that name.
    /// </summary>
    [Page("CreateTALTENEXAccountMenuPage")]
    public class CreateTALTENEXAccountMenuFragment : FragmentBase, IViewFor<CreateTALTENEXAccountMenuViewModel>
    {
        /// <summary>
        /// The typed property reads and writes BaseViewModel, so base-class code and the IViewFor
        /// interface share one instance.
        /// </summary>
        public CreateTALTENEXAccountMenuViewModel ViewModel { get => (CreateTALTENEXAccountMenuViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (CreateTALTENEXAccountMenuViewModel)value; }

        public CreateTALTENEXAccountMenuFragment()
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.Normal;
            AutoRevealPageTopBackgroundImage = false;
            UIFeatures = new[] { UIFeature.SlimPageHeader, UIFeature.FlatListView };

            // Mode and UIFeatures must be assigned before this line, because the view model copies
            // them here.
            ViewModel = new CreateTALTENEXAccountMenuViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
            ViewModel.ViewTitle = "OPRET TALTENEX PROFIL";
        }

        /// <summary>
        /// The page request is ignored, so this builds the same page as the parameterless
        /// constructor.
        /// </summary>
        public CreateTALTENEXAccountMenuFragment(DynamicData.PageRequest pageRequest) : this()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // WhereNotNull skips null values, and each non-null header list rebuilds the view on
            // the current synchronization context.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(x =>
            {
                InitView();
            }));
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        private void InitView()
        {
            FillHeaderItems(ViewModel.PageHeaderItems, true);
            // Each tapped row index becomes an IndexPath row; for example, index 2 yields
            // IndexPath.FromRow(2).
            RecyclerView = RecyclerViewFactory.Add(SafeView, PageHeaderElementsContainer, 0, index => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index), UIFeatures);
            RecyclerView.SetBackgroundColor(PageBackgroundColor);
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // The identifier string is converted to a CreateTALTENEXAccountType, and the new page
            // is pushed onto navigation.
            new CreateTALTENEXAccountFragment(StringExtensions.ToEnum<CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType>(listItem.NavigationIdentifier, true)).Push();
        }
    }
}
