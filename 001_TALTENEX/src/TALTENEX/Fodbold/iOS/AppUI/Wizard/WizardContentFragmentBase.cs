/*
 * A wizard page shown as a pager child. It builds either a scroll view or a list inside SafeView
 * and paints both with the colour given at construction. It asks its view model to load content
 * only once that container exists. The list-kind argument decides the container: ScrollView is
 * checked first, then FlatListView or SectionedListView. Any other kind builds neither, so
 * InitContent is never triggered. Assigning a view model stamps it with the parent provider id.
 * Closing the page runs the view model's CleanUp.
 */
using System;
using System.Linq;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels.Wizard;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.ViewModels;
using static AlreTor.BLL.CurrentPlatform.LP;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.iOS.AppUI.Wizard
{
    public class WizardContentFragmentBase : FragmentBase
    {
        private string _parentViewModelProviderId;
        private Color _backgroundColor;

        public new WizardContentViewModelBase ViewModel
        {
            get => (WizardContentViewModelBase)BaseViewModel;
            // The field is filled by the constructor, so a subclass that assigns ViewModel in its
            // own constructor body sees the id already set, because the base constructor runs
            // first.
            set
            {
                BaseViewModel = value;
                value.ParentViewModelProviderId = _parentViewModelProviderId;
            }
        }

        #region Constructors
        /// <summary>
        /// listKind is stored as the second UI feature next to FloatingArea, and InitView reads it
        /// back from UIFeatures. The page background stays transparent, while the real colour is
        /// applied later to SafeView, the container and the root view.
        /// </summary>
        public WizardContentFragmentBase(UIFeature listKind, string parentViewModelProviderId, Color backgroundColor)
        {
            _parentViewModelProviderId = parentViewModelProviderId;
            _backgroundColor = backgroundColor;
            PageBackgroundColor = AppColor.Transparent.Color;

            Mode = PageMode.PagerChild;
            UIFeatures = new[] { UIFeature.FloatingArea, listKind };
        }

        public WizardContentFragmentBase(string parentViewModelProviderId, Color backgroundColor) : this(UIFeature.ScrollView, parentViewModelProviderId, backgroundColor) { }
        #endregion
        #region LifeCycle Methods
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
        }

        protected override void OnScrollViewSet()
        {
            base.OnScrollViewSet();
            // This runs after the base has set the scroll view. The null check covers a page whose
            // view model has not been assigned yet, in which case content is not initialised here.
            ViewModel?.InitContent();
        }

        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            ViewModel?.InitContent();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            ViewModel.CleanUp();
        }
        #endregion
        #region View Setup
        private void InitView()
        {
            if (UIFeatures.Contains(UIFeature.ScrollView))
            {
                InitScrollView();
            }
            else if (UIFeatures.Contains(UIFeature.FlatListView) || UIFeatures.Contains(UIFeature.SectionedListView))
            {
                InitListView();
            }
        }

        private void InitScrollView()
        {
            ScrollView = ScrollViewFactory.Add(SafeView, UIFeatures);
            ScrollView.StackViewSpacing = Dimension.FormControlStackViewSpacing;
            ScrollView.Alpha = 1;
            SafeView.SetBackgroundColor(_backgroundColor);
            ScrollView.SetBackgroundColor(_backgroundColor);
            this.View.SetBackgroundColor(_backgroundColor);
            // The scroll view listens for its scroll direction. Only a scroll that starts downward
            // hides the on-screen keyboard, found through the focus inside the scroll view; upward
            // scrolls leave it open.
            SetSoftInputAdjustNothing();
            ScrollView.ScrollStartedInDirection = delegate (AlreTor.BLL.Direction x)
            {
                if (x == AlreTor.BLL.Direction.Down)
                    AlreTor.BLL.CurrentPlatform.Utilities.KeyboardUtils.OnScreenKeyboard.FindFocusAndHide((Android.Views.View)ScrollView);
            };
        }

        private void InitListView()
        {
            // The list variant sets the same three backgrounds but adds no stack spacing and no
            // keyboard handling.
            RecyclerView = RecyclerViewFactory.Add(SafeView, UIFeatures);
            RecyclerView.Alpha = 1;
            SafeView.SetBackgroundColor(_backgroundColor);
            RecyclerView.SetBackgroundColor(_backgroundColor);
            this.View.SetBackgroundColor(_backgroundColor);
        }
        #endregion
    }
}
