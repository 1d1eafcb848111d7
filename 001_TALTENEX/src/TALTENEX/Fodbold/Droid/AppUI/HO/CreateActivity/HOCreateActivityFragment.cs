/*
 * Drives a three-step wizard for creating an activity for an HO team: an info form, an access page
 * and a tasks page, shown in a pager below a flexible header with a floating Cancel/Continue bar.
 * The page builds itself when the view model publishes non-null PageHeaderItems, and the data
 * source then supplies the header and creates the pager. NextPage and PreviousPage move
 * ViewModel.PageIndex, append each later step to the pager the first time it is reached, and
 * retitle the buttons and header. The last step executes InsertTeamActivity, and the page pops
 * when the view model sets ClosePage.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using System;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using System.Linq;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.Geometry;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.CreateActivity
{
    [Page("HOCreateActivityPage")]
    public class HOCreateActivityFragment : FragmentBase, IViewFor<HOCreateActivityViewModel>
    {
        /// <summary>
        /// These configs are kept so UpdateButtonTexts can retitle the two buttons. All three stay
        /// null if InitFloatingNavigation returns early.
        /// </summary>
        private ButtonGroupConfiguration _buttonGroupConfig;
        private ButtonConfiguration _previousButtonConfig;
        private ButtonConfiguration _nextButtonConfig;

        /// <summary>
        /// Set by FlexibleDataSource.GetHeader and read by UpdateHeaderText.
        /// </summary>
        FlexibleScrollHeaderFragment Header { get; set; }

        public HOCreateActivityViewModel ViewModel
        {
            get { return (HOCreateActivityViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }        

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (HOCreateActivityViewModel)value; }
        }


        /// <summary>
        /// Configures the page as a flexible controller with a floating area and builds the view
        /// model for the given team. The page mode and UI features are copied into the view model
        /// so both agree.
        /// </summary>
        public HOCreateActivityFragment(HOTeamDTO hoTeam)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;                        
            PageTopBackgroundImageReference = new PageHeaderImageReference("HOActivityPage");
            AutoRevealPageTopBackgroundImage = true;            
            UIFeatures = new[] { UIFeature.FloatingArea };
            
            ViewModel = new HOCreateActivityViewModel(hoTeam)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };

            BaseViewModel.AlwaysShowFloatingMenu = true;
        }


        public HOCreateActivityFragment(HOCreateActivityViewModel.HOCreateActivityPageRequest pageRequest) : this(pageRequest.HOTeam)
        {
            
        }



        /// <summary>
        /// Parameterless constructor, as Android needs when it recreates a fragment; it leaves
        /// ViewModel unset.
        /// </summary>
        public HOCreateActivityFragment()
        {

        }


        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Page is initialized when HeaderItems are changed
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // This runs on every non-null change of PageHeaderItems, not only the first.
                    // It is observed on the synchronization context that was current when the
                    // subscription was set up.
                    InitView();
                }));

            // Prior to pop page, check close flag
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ClosePage)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // Any non-null ClosePage value pops the page, and the value itself is ignored.
                    NavigationUtils.Pop(true);
                }));      
        }


        /// <summary>
        /// Hardware back makes the same CloseDialog call as Cancel on the first step, instead of
        /// moving to the previous step.
        /// </summary>
        public override bool OnBackNavigation()
        {            
            ViewModel.CloseDialog();
            return false;
        }


        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();

            SetupRX();
        }


        private void InitView()
        {
            // InitFlexibleController uses FlexibleDataSource, whose GetBottom assigns
            // PagerController. The next line writes into PagerController.SourceFragments
            // immediately, so it relies on that assignment having happened during this call.
            InitFlexibleController(new FlexibleDataSource(this));
            // Slot 0 holds the info step, which is built from this page's RuntimeID like the later
            // steps.
            PagerController.SourceFragments[0] = new HOCreateActivityInfoFragment(ViewModel.RuntimeID); 

            InitFloatingNavigation();
        }


        private void InitFloatingNavigation()
        {
            // Without a coordinator no floating bar is built, the button configs stay null, and
            // UpdateButtonTexts does nothing.
            if (FlexibleControllerPageCoordinator == null)
            {
                return;
            }

            RelativeLayout containerView = new(Context);
            FlexibleControllerPageCoordinator.Add(containerView);
            CoordinatorLayout.LayoutParams lp = new(LP.MatchParent, LP.WrapContent)
            {
                Gravity = (int)GravityFlags.Bottom
            };
            containerView.LayoutParameters = lp;

            FrameLayout background = new(Context);
            containerView.Add(background);
            background.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            background.Alpha = 0.85f;
            background.FillLayout();

            // Cancel and Continue are the first-step texts; NextPage and PreviousPage swap them as
            // the step changes.
            _previousButtonConfig = new ButtonConfiguration(TXT.Cancel, ButtonConfiguration.ColorStyle.BlackGhost, SizeCategory.Large,
                PreviousPage).SetIdentifier("previousButton");
            _nextButtonConfig = new ButtonConfiguration(TXT.Continue, ButtonConfiguration.ColorStyle.Primary, SizeCategory.Large,
               NextPage).SetIdentifier("nextButton");

            _buttonGroupConfig = new(
                ButtonGroupConfiguration.ButtonTypes.FDK,
                Orientation.Horizontal,
                new ButtonConfiguration[] 
                {
                    _previousButtonConfig,
                    _nextButtonConfig
                });

            ButtonGroupView buttonGroupView = ButtonGroupViewFactory.Create(Context, _buttonGroupConfig);

            containerView.AddView(buttonGroupView);
            int margin = 15.Px();
            buttonGroupView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(15.Px(), margin, 15.Px(), 0),
                new LayoutRuleInfo(LayoutRules.AlignParentTop), new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            buttonGroupView.Build();

            ViewModel.FloatingContainerHeight = _buttonGroupConfig.PreferredButtonHeight;

            CoordinatorLayout.LayoutParams lp2 = (CoordinatorLayout.LayoutParams)containerView.LayoutParameters;
            // The bar height is the button height plus the system navigation bar plus three
            // margins. With a 150 button height, a 63 navigation bar and a margin of 45, the bar
            // is 150 + 63 + 135 = 348 tall. One of those margins is used as the button group's top
            // margin.
            lp2.Height = ViewModel.FloatingContainerHeight + DisplayHelper.SharedInstance.SystemNavigationBarHeight + (margin * 3);
            lp2.Width = LP.MatchParent;
            lp2.BottomMargin = 0;
            containerView.LayoutParameters = lp2;
        }


        private void NextPage()
        {
            // Does nothing until the pager exists and shows a fragment.
            if (PagerController == null || PagerController.CurrentFragment == null)
            {
                return;
            }

            // Each step is recognized by the type of the current fragment, not by PageIndex.
            if (PagerController.CurrentFragment is HOCreateActivityInfoFragment)
            {
                // Validate form
                if (!ViewModel.ValidateForm())
                {
                    return;
                }

                // From the info step, PageIndex goes from 0 to 1. If the access fragment was
                // created on an earlier pass, the length is 2, which is greater than 1, so it is
                // shown again. Otherwise the length is 1 and AddPagerChild appends it.
                ViewModel.PageIndex += 1;

                if (PagerController.SourceFragments.Length > ViewModel.PageIndex)
                {
                    PagerController.ShowPage(ViewModel.PageIndex);
                }
                else
                {
                    AddPagerChild(new HOCreateActivityAccessFragment(ViewModel.RuntimeID));
                }

                UpdateHeaderText();
                UpdateButtonTexts(TXT.Back, TXT.Continue);
            }
            else if (PagerController.CurrentFragment is HOCreateActivityAccessFragment)
            {
                ViewModel.PageIndex += 1;

                if (PagerController.SourceFragments.Length > ViewModel.PageIndex)
                {
                    PagerController.ShowPage(ViewModel.PageIndex);
                }
                else
                {
                    AddPagerChild(new HOCreateActivityTasksFragment(ViewModel.RuntimeID));
                }

                UpdateHeaderText();
                UpdateButtonTexts(TXT.Back, TXT.Get("create", "activity"));

            }
            else if (PagerController.CurrentFragment is HOCreateActivityTasksFragment)
            {
                // The last step does not move PageIndex. It fires the view model's
                // InsertTeamActivity command and subscribes to start it.
                ViewModel.InsertTeamActivity.Execute().Subscribe();
            }
        }


        /// <summary>
        /// Adds a step to the pager. A lone null slot is filled in place; otherwise the array is
        /// copied to a list, extended and reassigned. It then shows ViewModel.PageIndex, so callers
        /// must advance the index first, and it tells the adapter that the last position was
        /// inserted.
        /// </summary>
        protected void AddPagerChild(FragmentBase fragment)
        {
            if (PagerController.SourceFragments.Length == 1 && PagerController.SourceFragments[0] == null)
            {
                PagerController.SourceFragments[0] = fragment;
            }
            else
            {
                List<AndroidX.Fragment.App.Fragment> fragments = PagerController.SourceFragments.ToList();
                fragments.Add(fragment);
                PagerController.SourceFragments = fragments.ToArray();
            }
            
            PagerController.ShowPage(ViewModel.PageIndex);
            PagerController.Pager.Adapter.NotifyItemInserted(PagerController.SourceFragments.Length - 1);
        }

        private void PreviousPage()
        {
            if (PagerController == null || PagerController.CurrentFragment == null)
            {
                return;
            }

            if (PagerController.CurrentFragment is HOCreateActivityInfoFragment)
            {
                // Cancel on the first step hands off to CloseDialog, the same path as hardware
                // back.
                ViewModel.CloseDialog();
            }
            else if (PagerController.CurrentFragment is HOCreateActivityAccessFragment)
            {

                // Steps back one index and reuses the fragment already in the pager. Nothing is
                // removed, so going forward again only shows that fragment.
                ViewModel.PageIndex -= 1;
                PagerController.ShowPage(ViewModel.PageIndex);

                UpdateButtonTexts(TXT.Cancel, TXT.Continue);
                UpdateHeaderText();
            }
            else if (PagerController.CurrentFragment is HOCreateActivityTasksFragment)
            {


                ViewModel.PageIndex -= 1;
                PagerController.ShowPage(ViewModel.PageIndex);

                UpdateButtonTexts(TXT.Back, TXT.Continue);
                UpdateHeaderText();
            }            
        }


        /// <summary>
        /// The new texts go into the configs, and UpdateButtons pushes them to the view. The null
        /// checks cover the case where the floating bar was never built.
        /// </summary>
        private void UpdateButtonTexts(string previousButtonText, string nextButtonText)
        {
            _previousButtonConfig?.SetText(previousButtonText);
            _nextButtonConfig?.SetText(nextButtonText);
            _buttonGroupConfig?.UpdateButtons?.Invoke(_buttonGroupConfig);
        }


        private void UpdateHeaderText()
        {
            // Only a DynamicHeaderFragment with a DynamicHeaderView can be retitled; other headers
            // keep their text.
            if (Header is DynamicHeaderFragment { HeaderView: DynamicHeaderView headerView })
            {
                headerView.UpdateTexts(ViewModel.PageTitle, ViewModel.PageSummary);
            }
        }


        /// <summary>
        /// Feeds InitFlexibleController with three parts: the header built from the view model's
        /// header items, a colored content header, and the pager that holds the steps.
        /// </summary>
        private class FlexibleDataSource(HOCreateActivityFragment fragment) : FlexibleScrollDataSource(false)
        {
            private HOCreateActivityFragment _fragment = fragment;


            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // The first header item whose Extras is a PageHeaderConfiguration becomes the page
                // header. If there is none, or the factory returns null, the base header is used.
                // The chosen header is also stored on the fragment for UpdateHeaderText.
                TileModel pageHeaderTileModel = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeaderTileModel != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderTileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems);
                    if (Header == null)
                    {
                        Header = base.GetHeader();
                    }

                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                _fragment.Header = Header;

                return Header;
            }


            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the page's BottomContentBackgroundColor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
                };
            }


            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }


        private class PagerFragment : FootballContentPagerFragment
        {
            private HOCreateActivityFragment _fragment;

            public PagerFragment(HOCreateActivityFragment fragment) : base(true)
            {
                _fragment = fragment;
            }


            /// <summary>
            /// Parameterless constructor for fragment recreation; it leaves _fragment null.
            /// </summary>
            public PagerFragment()
            {

            }
        }
    }
}
