/*
 * Shows a list page for use as a pager child, backed by a TemplateFlexibleBottomViewModel that the
 * constructor creates along with the page colour and the FlatListView feature. When the view
 * exists, OnViewCreated paints the root, builds the list inside SafeView and then sets up reactive
 * bindings. OnDestroy lets the view model clean up.
 */
using Android.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.TemplateViews
{
    public class TemplateFlexibleBottomFragment : FragmentBase, IViewFor<TemplateFlexibleBottomViewModel>
    {
        /// <summary>
        /// Typed view of the base class's BaseViewModel; the getter casts, so it throws
        /// InvalidCastException if BaseViewModel holds another view model type.
        /// </summary>
        public new TemplateFlexibleBottomViewModel ViewModel
        {
            get => (TemplateFlexibleBottomViewModel) base.BaseViewModel;
            set => base.BaseViewModel = value;
        }

        /// <summary>
        /// ReactiveUI's untyped property routes through the typed one, so assigning a non-matching
        /// object fails on the cast.
        /// </summary>
        object ReactiveUI.IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TemplateFlexibleBottomViewModel)value;
        }

        public TemplateFlexibleBottomFragment() : base(PageMode.PagerChild)
        {
            Mode = PageMode.PagerChild;

            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            AddUIFeatures(UIFeature.FlatListView);

            // Created eagerly, so the view model exists before any lifecycle callback runs.
            ViewModel = new TemplateFlexibleBottomViewModel();
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            view.SetBackgroundColor(PageBackgroundColor);

            // InitView runs before SetupRX, so RecyclerView is already assigned when the bindings
            // are set up.
            InitView();

            SetupRX();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Null-conditional, so a cleared ViewModel skips cleanup instead of throwing.
            ViewModel?.CleanUp();
            
        }

        private void InitView()
        {
            // SafeView gets SkyBlue, which differs from the BackgroundGray applied to the root
            // view in OnViewCreated.
            SafeView.SetBackgroundColor(StyleManager.AppColor.SkyBlue.Color);

            // The factory uses the UIFeatures gathered in the constructor (FlatListView) and the
            // result is stored in RecyclerView.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (AlreTor.BLL.DataSet.IndexPath indexPath) =>
            {
                
            }, UIFeatures);
            
        }
    }
}
