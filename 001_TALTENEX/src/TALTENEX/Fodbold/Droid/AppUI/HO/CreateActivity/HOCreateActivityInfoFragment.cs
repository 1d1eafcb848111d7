/*
 * Shows the first wizard step, the activity info form, as a pager child with a nested scroll view
 * and a floating area. Its view model is built from the provider id the parent passes, which is
 * the parent's RuntimeID. The form is initialized only once the scroll view is in place, and the
 * view model is cleaned up when the view closes.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.CreateActivity
{
    public class HOCreateActivityInfoFragment : FragmentBase, IViewFor<HOCreateActivityInfoViewModel>
    {       
        public HOCreateActivityInfoViewModel ViewModel
        {
            get { return (HOCreateActivityInfoViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (HOCreateActivityInfoViewModel)value; }
        }


        public HOCreateActivityInfoFragment(string underlyingViewModelProviderId)
        {
            Mode = BLL.PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            UnsubscribeValueObservablesOnDisappear = false;

            UIFeatures = new[]
            {               
                BLL.UIFeature.ScrollView,
                BLL.UIFeature.FloatingArea
            };

            ViewModel = new (underlyingViewModelProviderId)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };          
        }


        /// <summary>
        /// Parameterless constructor, as Android needs when it recreates a fragment; it leaves
        /// ViewModel unset.
        /// </summary>
        public HOCreateActivityInfoFragment()
        {

        }


        public override void ViewDidLoad()
        {
            base.ViewDidLoad();           

            InitView();            

            SetupRX();
        }


        protected override void OnScrollViewSet()
        {
            base.OnScrollViewSet();

            // InitForm runs here, after InitView has assigned ScrollView during ViewDidLoad,
            // rather than in the constructor.
            ViewModel.InitForm();
        }
        
        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            ViewModel.CleanUp();
        }

        private void InitView()
        {
            // SafeView is asserted non-null with the ! operator. The nested scroll view is built
            // for this page's UI features and given form spacing and full opacity.
            ScrollView = ScrollViewFactory.AddNested(SafeView!, UIFeatures);
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;
            ScrollView.Alpha = 1f;
        }
    }
}
