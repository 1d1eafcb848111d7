/*
 * Displays passport conditions in a layout that depends on PageMode. In FlexibleController mode
 * nothing is built in ViewDidLoad. Each non-null PageHeaderItems value from the view model calls
 * InitView, which creates a flexible scroll controller. Its data source supplies a header, a
 * content header and a pager, and every page in that pager is a new PassportConditionFragment in
 * PagerChild mode. A PagerChild instance adds its recycler view directly in ViewDidLoad. Normal
 * mode only gets styling here, because neither ViewDidLoad nor InitView has a Normal case. When
 * allowModality is false, the page gets a floating menu and default navigation bar buttons. When
 * acceptButtonIsHidden is true, CanUpdate is turned off.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    [Page("PassportConditionPage")]
    public class PassportConditionFragment : FragmentBase, IViewFor<PassportConditionViewModel>
    {
        public new PassportConditionViewModel ViewModel
        {
            get => (PassportConditionViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PassportConditionViewModel) value;
        }

        /// <summary>
        /// Defaults to true; the parameterless constructor leaves it that way.
        /// </summary>
        private bool _allowModality = true;
        
        public PassportConditionFragment(PageMode mode, bool allowModality = true, bool acceptButtonIsHidden = false)
        {
            Mode = mode;
            _allowModality = allowModality;
            // Normal and FlexibleController share the red page, the light status bar, the gray
            // bottom content and the "Passport" header image. PagerChild only sets a gray page
            // background, and any other mode gets no styling.
            switch (Mode)
            {
                case PageMode.Normal:
                case PageMode.FlexibleController:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("Passport");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    break;
                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    break;
            }
            
            AddUIFeature(UIFeature.FlatListView);
            
            // This must run before the view model is created so that AssociatedUIFeatures includes
            // the floating menu.
            if(!_allowModality) AddUIFeature(UIFeature.FloatingMenu);
            
            // The mode is passed to the constructor and also assigned to PageMode.
            // AssociatedUIFeatures is given the feature list as it stands at this point.
            ViewModel = new PassportConditionViewModel(mode)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
            // Turning off CanUpdate here has the same effect that PassportFragment gets by setting
            // it after construction.
            if (acceptButtonIsHidden) ViewModel.CanUpdate = false;
        }
        
        /// <summary>
        /// Pages opened from a request always use FlexibleController mode with modality allowed, so
        /// they get no floating menu and no default bar buttons.
        /// </summary>
        public PassportConditionFragment(PassportConditionViewModel.PassportConditionPageRequest pageRequest) : this(PageMode.FlexibleController)
        {
            if(pageRequest is null) return;
            ViewModel.Conditions = pageRequest.Condition;
            ViewModel.ConditionMainText = pageRequest.ConditionText; 
        }

        /// <summary>
        /// Sets no mode, no styling and no view model.
        /// </summary>
        public PassportConditionFragment()
        {
        }

        #region Override
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            
            
            // ObserveOn uses the synchronization context captured when SetupRX runs, so InitView
            // is called on that context. Null header lists are filtered out.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                }));
        }
        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // PagerChild builds its list immediately. FlexibleController waits for PageHeaderItems
            // through the subscription above, and only adds default bar buttons when the page is
            // not modal.
            switch (Mode)
            {
                case PageMode.FlexibleController:
                    if(!_allowModality) SetDefaultNavigationBarButtons();
                    break;
                
                case PageMode.PagerChild:
                    InitView();
                    break;
            }

            SetupRX();
        }

        #endregion Override

        #region Private

        private void InitView()
        {
            switch (Mode)
            {
                case PageMode.FlexibleController:
                    InitFlexibleController(new FlexibleDataSource(this));
                    break;
                    
                case PageMode.PagerChild:
                    RecyclerView = RecyclerViewFactory.Add(SafeView, UIFeatures);
                    break;
            }
        }
        #endregion Private
        /// <summary>
        /// Builds the header from the first PageHeaderItems entry whose Extras is a
        /// PageHeaderConfiguration, and falls back to the base header when there is none.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly PassportConditionFragment _fragment;
            
            public FlexibleDataSource(PassportConditionFragment fragment) : base(false)
            {
                _fragment = fragment;
            }
            
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerConfiguration = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headerConfiguration != null)
                {
                    // If the factory returns null, the base header is used instead. The non-header
                    // items go both to the factory and to the fragment's
                    // HandleNonPageHeaderConfigurationItems.
                    Header = (BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(headerConfiguration, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
                }
                
                
                return Header;
            }
            
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                var header = new ContentViewHeader(_fragment.Activity);
                // A null color falls back to the fragment's BottomContentBackgroundColor.
                header.BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor;
                return header;
            }

            public override Fragment GetBottom()
            {
                // The pager is stored on the fragment as PagerController as well as being
                // returned.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly PassportConditionFragment _fragment;
            
            public PagerFragment(PassportConditionFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // The index is ignored: each page is a fresh PagerChild fragment with modality
                // allowed, and it builds its own view model instead of receiving this fragment's
                // conditions.
                return new PassportConditionFragment(PageMode.PagerChild, true);
            }
        }
    }
}
