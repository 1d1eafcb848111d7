// Create-account page for one chosen role: help text, e-mail field and send button.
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

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    public class CreateTALTENEXAccountFragment : FragmentBase, IViewFor<CreateTALTENEXAccountViewModel>
    {
        public CreateTALTENEXAccountViewModel ViewModel { get => (CreateTALTENEXAccountViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (CreateTALTENEXAccountViewModel)value; }

        /// <summary>
        /// The chosen role is passed to the view model, and the page title is fixed.
        /// </summary>
        public CreateTALTENEXAccountFragment(CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType type)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.Normal;
            UIFeatures = new[] { UIFeature.SlimPageHeader, UIFeature.SectionedListView };

            ViewModel = new CreateTALTENEXAccountViewModel(type) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
            ViewModel.ViewTitle = "OPRET TALTENEX PROFIL";
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Every non-null PageHeaderItems value calls InitView, which fills the headers and
            // adds a new recycler view each time. The SynchronizationContext.Current is the one
            // captured when the subscription is made.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(x =>
            {
                InitView();
            }));
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            SetDefaultNavigationBarButtons();
            // SetupRX runs before the headers are initialised, so the subscription already exists
            // when PageHeaderItems is set.
            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
            // The form is built once the role's help text has arrived.
            ViewModel.GetHelpAndContinue();
        }

        private void InitView()
        {
            FillHeaderItems(ViewModel.PageHeaderItems, true);
            // The list sits directly under the header container with no gap. Each tapped row index
            // becomes an IndexPath through FromRow.
            RecyclerView = RecyclerViewFactory.Add(SafeView, PageHeaderElementsContainer, 0, index => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index), UIFeatures);
            RecyclerView.SetBackgroundColor(PageBackgroundColor);
        }
    }
}
