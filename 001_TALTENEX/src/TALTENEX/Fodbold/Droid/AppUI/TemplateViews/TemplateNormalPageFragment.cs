/*
 * Shows a red-backed page with a light status bar, a header image and the floating-menu and
 * flat-list features, driven by a TemplateNormalPageViewModel created in the constructor. Once the
 * view exists, SetupRX is called, and every non-null PageHeaderItems value from the view model
 * runs InitView, which fills the header and adds a recycler view. The view model is cleaned up
 * when the fragment is destroyed.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.TemplateViews
{
    public class TemplateNormalPageFragment : FragmentBase, IViewFor<TemplateNormalPageViewModel>
    {
        /// <summary>
        /// Casts BaseViewModel, so a model of another type set through the non-generic IViewFor
        /// property throws InvalidCastException.
        /// </summary>
        public TemplateNormalPageViewModel ViewModel { get => (TemplateNormalPageViewModel)BaseViewModel; set => BaseViewModel = value; }

        object ReactiveUI.IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TemplateNormalPageViewModel)value; }

        public TemplateNormalPageFragment()
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("TemplatePage");
            UIFeatures = new UIFeature[]
            {
                UIFeature.FloatingMenu,
                UIFeature.FlatListView
            };

            // Set here so the view model exists before OnViewCreated subscribes to it.
            ViewModel = new TemplateNormalPageViewModel();
        }


        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();


            // Null values are skipped; ObserveOn captures the synchronization context of the
            // thread calling this method, and InitView runs there.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                 .WhereNotNull().ObserveOn(SynchronizationContext.Current)
                 .Subscribe(x =>
                 {
                     InitView();
                 }));

        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            SetupRX();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.CleanUp();
        }

        private void InitView()
        {
            FillHeaderItems(ViewModel.PageHeaderItems, true);

            // The empty handler means tapping a row does nothing.
            RecyclerView = RecyclerViewFactory.Add(this.SafeView, (AlreTor.BLL.DataSet.IndexPath _) =>
            {

            }, UIFeatures);
            RecyclerView.SetBackgroundColor(PageBackgroundColor);
            
        }
    }
}
