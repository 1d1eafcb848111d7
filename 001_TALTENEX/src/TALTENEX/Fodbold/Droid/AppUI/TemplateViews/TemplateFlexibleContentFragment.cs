/*
 * Shows a list page for use as a pager child, owning a TemplateFlexibleContentViewModel built in
 * the constructor with the page colour and FlatListView feature. OnViewCreated colours the root,
 * adds the list to SafeView, then sets up reactive bindings. OnDestroy has the view model clean
 * up.
 */
using Android.OS;
using Android.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.TemplateViews
{
    public class TemplateFlexibleContentFragment : FragmentBase, IViewFor<TemplateFlexibleContentViewModel>
    {
        /// <summary>
        /// Typed access to BaseViewModel; the getter's cast throws InvalidCastException when
        /// another view model type was stored there.
        /// </summary>
        public new TemplateFlexibleContentViewModel ViewModel
        {
            get => (TemplateFlexibleContentViewModel)base.BaseViewModel;
            set => base.BaseViewModel = value;
        }

        /// <summary>
        /// ReactiveUI's untyped property forwards to the typed one, so a wrong object type fails on
        /// the cast.
        /// </summary>
        object ReactiveUI.IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TemplateFlexibleContentViewModel)value;
        }

        public TemplateFlexibleContentFragment() : base(PageMode.PagerChild)
        {
            Mode = PageMode.PagerChild;

            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            AddUIFeatures(UIFeature.FlatListView);

            // Built here, so a view model is present before OnViewCreated runs.
            ViewModel = new TemplateFlexibleContentViewModel();
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            view.SetBackgroundColor(PageBackgroundColor);

            // The list is built before SetupRX, so RecyclerView is set when the bindings start.
            InitView();

            SetupRX();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // The null-conditional call skips cleanup instead of throwing if ViewModel was
            // cleared.
            ViewModel?.CleanUp();

        }

        private void InitView()
        {
            // SkyBlue on SafeView sits over the BackgroundGray root set in OnViewCreated.
            SafeView.SetBackgroundColor(StyleManager.AppColor.SkyBlue.Color);

            // Uses the constructor's UIFeatures (FlatListView) and keeps the created list in
            // RecyclerView.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (AlreTor.BLL.DataSet.IndexPath indexPath) =>
            {

            }, UIFeatures);
        }
    }
}
