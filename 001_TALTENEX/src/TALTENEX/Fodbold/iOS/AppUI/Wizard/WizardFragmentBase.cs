/*
 * A host page for a multi-step wizard. It has a slim header with title, summary and close button,
 * a pager fragment in a container below the header, and a translucent footer pinned to the bottom
 * with Continue and, optionally, Cancel. ViewDidLoad only wires reactive subscriptions; the layout
 * itself is built when header items are set. ViewModel.PageIndex is the shared cursor. NextPage
 * validates and submits the current subpage, then either finishes or advances, reusing an existing
 * fragment or appending one from CreateNewContentPage. PreviousPage steps back, or starts
 * dismissal from the first page. Footer visibility follows FloatingNavigationVisible and the soft
 * keyboard.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.View;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using static AlreTor.BLL.CurrentPlatform.LP;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL.Extensions;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.ViewModels.Wizard;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using Fragment = AndroidX.Fragment.App.Fragment;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.iOS.AppUI.Wizard
{
    public abstract class WizardFragmentBase<TViewModel> : FragmentBase, IViewFor<TViewModel> where TViewModel : WizardViewModelBase
    {
        #region Properties
        /// <summary>
        /// Only read by UpdateHeaderText, which updates texts when this holds a
        /// PersonPageHeaderFragment whose view is a PersonPageHeaderView, and does nothing
        /// otherwise.
        /// </summary>
        FlexibleScrollHeaderFragment Header { get; set; }

        public new TViewModel ViewModel
        {
            get => (TViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor member used by ReactiveUI; assigning an object that is not a
        /// TViewModel throws InvalidCastException from the cast.
        /// </summary>
        object IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }
        #endregion

        #region Constructors
        protected WizardFragmentBase()
        {
            PageBackgroundColor = AppColor.BackgroundGray.Color;
            BottomContentBackgroundColor = AppColor.BackgroundGray.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
            // Keyboard observation feeds IsKeyboardVisible, which OnWindowInsetsChanged uses to
            // hide the footer.
            ObserveKeyboardVisibility = true;
            UIFeatures = new[] { UIFeature.FloatingArea };
        }
        #endregion
        #region RX
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // WhereNotNull skips unset values. True sets alpha to 0, shows the footer, restores
            // its stored height and fades in over 350 ms. False fades out, then marks the footer
            // Gone with zero height. Taps are blocked from the start of either fade, and
            // re-enabled only when a fade-in completes.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.FloatingNavigationVisible)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // The footer exists only after InitFloatingNavigation, which runs once header
                    // items are set, so earlier values are ignored.
                    if (_floatingContainer == null)
                        return;

                    _floatingContainer.Clickable = false;
                    if (x.IsTrue())
                    {
                        _floatingContainer.Alpha = 0;
                        _floatingContainer.Visible();
                        _floatingContainer.ConstrainHeight(_floatingContainerHeight).Activate();
                        _floatingContainer.FadeAlphaTo(1, 350, () => _floatingContainer.Clickable = true);
                    }
                    else if (x.IsFalse())
                    {
                        _floatingContainer.FadeAlphaTo(0, 350, () =>
                        {
                            _floatingContainer.Gone();
                            _floatingContainer.ConstrainHeight(0).Activate();
                        });
                    }
                }));
        }
        #endregion
        #region LifeCycle Methods
        public override void OnWindowInsetsChanged(WindowInsetsCompat insets)
        {
            base.OnWindowInsetsChanged(insets);
            // The footer is shown only while no keyboard is visible and is re-evaluated on every
            // inset change.
            _floatingContainer?.VisibleOrGone(!IsKeyboardVisible);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetupRX();
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            // Building here rather than in ViewDidLoad means header, pager and footer are created
            // only once the base reports header items set.
            InitView();
        }
        #endregion
        #region Methods
        /// <summary>
        /// The pager is added to SafeView before the footer, and the footer is later brought to
        /// front so it floats over the pages.
        /// </summary>
        void InitView()
        {
            InitPresentedPage();
            InitFloatingNavigation();
        }
        #region Presented Page
        void InitPresentedPage()
        {
            InitHeaderView();
            InitPager();
        }

        void InitHeaderView()
        {
            // The close accessory starts dismissal through the view model, the same call used by
            // back navigation and by PreviousPage on the first page.
            var backArrowButtonAction = ListItemAccessoryConfiguration.ImageButtonAccessory(new AlreTor.BLL.Media.ImageReference("ic_close_white_48pt", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, AppColor.FootballBlack.ColorInfo), ip =>
            {
                ViewModel.BeginDismiss();
            });
            backArrowButtonAction.ButtonConfiguration.SetIconSize(32.UIDimension());
            PageHeaderView = PageHeaderFactory.AddSlim(SafeView, new SlimPageHeaderConfiguration
            {
                Title = ViewModel.ViewTitle,
                TitleFontSize = 20,
                TitleLabelMinHeight = 0,
                SummaryFontSize = AppFont.BodyLarge.Size,
                SummaryFontWeight = AlreTor.BLL.SystemFontWeight.Medium,
                Summary = ViewModel.ViewSummary,
                Accessories = new[] {
                    backArrowButtonAction,
                }.ToList(),
                AccessoriesVerticalAlignment = AlreTor.BLL.Alignment.Top,
                TitleUpperCased = ViewModel.GetIsHeaderTitleUpperCased()
            });
            // Pinned to the top, filling the width with a 25.Px() inset, with height left to grow
            // with title and summary.
            PageHeaderView.Activate(
                PageHeaderView.ConstrainTop(),
                PageHeaderView.ConstrainFillWidth(25.Px()),
                PageHeaderView.ConstrainHeightGreaterThanOrEqualTo(0));
        }
        void InitPager()
        {
            var pagerContainer = new FrameLayout(Context);
            SafeView.Add(pagerContainer);
            (PageHeaderView == null ? 
                pagerContainer.ConstrainFillHeight() : 
                pagerContainer.ConstrainFillHeightBelow(PageHeaderView))
                .Activate(pagerContainer.ConstrainFillWidth());
            // The pager sits below the header, or fills the height if there is none. It is
            // attached as a child fragment into the container by its id under the tag
            // "WizardPager".
            PagerController = new PagerFragment(this)
            {
                PagerDelegate = new FlexibleScrollPagerDelegate()
            };

            FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
            transaction.Add(pagerContainer.Id, PagerController, "WizardPager");
            transaction.Commit();
        }
        #endregion
        /// <summary>
        /// Returns true when the view model says it can dismiss. Otherwise it starts dismissal and
        /// returns false.
        /// </summary>
        public override bool OnBackNavigation()
        {
            if (ViewModel.CanDismiss)
                return true;
            ViewModel.BeginDismiss();
            return false;
        }
        #region Footer
        RelativeLayout _floatingContainer;
        int _floatingContainerHeight;
        ButtonGroupConfiguration _buttonGroupConfig;
        ButtonConfiguration
            _previousButtonConfig,
            _nextButtonConfig;
        void InitFloatingNavigation()
        {
            #region Main Container
            _floatingContainer = new RelativeLayout(Context);
            SafeView.Add(_floatingContainer);

            var veil = new FrameLayout(Context);
            _floatingContainer.Add(veil);
            veil.SetBackgroundColor(AppColor.BackgroundGray.Color);
            veil.Alpha = .85f;
            veil.FillLayout();
            #endregion
            #region If available, button group action container
            // Cancel exists only when the view model allows going back, and its presence picks the
            // footer layout: a two-button group or a single wide Continue button.
            if (ViewModel.CanNavigateBack)
                _previousButtonConfig = new ButtonConfiguration(TXT.Cancel, ButtonConfiguration.ColorStyle.BlackGhost, AlreTor.BLL.SizeCategory.Large, PreviousPage).SetIdentifier("previousButton");
            _nextButtonConfig = new ButtonConfiguration(TXT.Continue, ButtonConfiguration.ColorStyle.Primary, AlreTor.BLL.SizeCategory.Large, NextPage).SetIdentifier("nextButton");
            if (_previousButtonConfig != null)
            {
                _buttonGroupConfig = new ButtonGroupConfiguration(
                    ButtonGroupConfiguration.ButtonTypes.FDK,
                    AlreTor.BLL.Orientation.Horizontal,
                    _previousButtonConfig,
                    _nextButtonConfig);
                var buttonGroupView = ButtonGroupViewFactory.Create(Context, _buttonGroupConfig);
                _floatingContainer.AddView(buttonGroupView);
                var margin = 15.Px();

                buttonGroupView.SetRelativeLayoutParameters(
                    MatchParent,
                    WrapContent,
                    new Margins(
                        15.Px(),
                        margin,
                        15.Px(),
                        0),
                    new LayoutRuleInfo(LayoutRules.AlignParentTop),
                    new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                buttonGroupView.Build();
                // Footer height is button height plus system navigation bar height plus 30.Px().
                // For example, 120 + 63 + 90 gives 273 if 30.Px() yields 90. The stored value is
                // reused whenever the footer is shown again.
                _floatingContainerHeight = _buttonGroupConfig.PreferredButtonHeight + 
                    DisplayHelper.SharedInstance.SystemNavigationBarHeight + 30.Px();
            }
            else {
                var footerButton = ButtonFactory.CreateLargeButton(Context, TXT.Continue, ButtonConfiguration.ColorStyle.Success, NextPage);
                _floatingContainer.AddSubview(footerButton);
                // The single button is centred, 60% of screen width, with a 15.Px() top margin;
                // height is computed with the same formula from its ActualHeight.
                footerButton.SetRelativeLayoutParameters(Screen.Width.Percent(60), footerButton.ActualHeight,
                    new Margins(0, 15.Px(), 0, 0),
                    new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                _floatingContainerHeight = footerButton.ActualHeight + DisplayHelper.SharedInstance.SystemNavigationBarHeight + 30.Px();
            }
            #endregion
            #region Position the container
            _floatingContainer.BringToFront();
            var initiallyHidden = FloatingNavigationInitiallyHidden();
            // A subclass can start the footer at zero height; it keeps its full height in
            // _floatingContainerHeight for a later show.
            _floatingContainer.Activate(
                _floatingContainer.ConstrainFillWidth(),
                _floatingContainer.ConstrainBottom(),
                _floatingContainer.ConstrainHeight(initiallyHidden ? 0 : _floatingContainerHeight));
            #endregion
        }

        protected virtual bool FloatingNavigationInitiallyHidden()
        {
            return false;
        }

        /// <summary>
        /// Order matters: synchronous validation first, then awaited submission, and either failing
        /// leaves the page and index untouched. On a last page only HandleLastPageNextTapped runs.
        /// Otherwise the index advances: with 3 fragments and the new index 2 the existing one is
        /// shown, while with 2 fragments it is appended from CreateNewContentPage. Header and
        /// button texts are then refreshed for the new current fragment.
        /// </summary>
        protected async void NextPage()
        {
            if (PagerController == null || PagerController.CurrentFragment == null)
                return;

            if(!ViewModel.ValidateForm(ViewModel.PageIndex))
                return;

            if(!await ViewModel.SubmitSubpage(ViewModel.PageIndex))
                return;

            var currentPage = (WizardContentFragmentBase)PagerController.CurrentFragment as WizardContentFragmentBase;
            if (currentPage == null)
            {
                ShowAlertDialog("Wizard subpage er NULL! Det er noget bras :$","[DEV INFO]", TXT.Ok);
                return;
            }
            if (currentPage.ViewModel == null)
            {
                ShowAlertDialog("Wizard subpage->ViewModel er NULL! Det er noget hø :$", "[DEV INFO]", TXT.Ok);
                return;
            }

            if (currentPage.ViewModel.IsLastPage)
                ViewModel.HandleLastPageNextTapped();
            else
            {
                // Incremented before AddPagerChild, because that method shows and notifies at
                // ViewModel.PageIndex.
                ViewModel.PageIndex++;
                if (PagerController.SourceFragments.Length > ViewModel.PageIndex)
                    PagerController.ShowPage(ViewModel.PageIndex);
                else
                    AddPagerChild(CreateNewContentPage(ViewModel.PageIndex));
                UpdateHeaderText();
                (var previousButtonText, var nextButtonText) = ViewModel.GetButtonTexts(ViewModel.PageIndex, isLastPage: ((WizardContentFragmentBase)PagerController.CurrentFragment).ViewModel.IsLastPage);
                UpdateButtonTexts(previousButtonText, nextButtonText);
            }
        }

        void PreviousPage()
        {
            if(PagerController?.CurrentFragment == null)
                return;

            // On the first page the Cancel/previous action becomes a dismissal; the header is
            // refreshed in both branches.
            if(ViewModel.PageIndex == 0)
                ViewModel.BeginDismiss();
            else {
                ViewModel.PageIndex--;
                PagerController.ShowPage(ViewModel.PageIndex);
                ViewModel.GetButtonTexts(ViewModel.PageIndex, isLastPage: false);
                // Going back always resets the buttons to the fixed Cancel and Continue texts.
                UpdateButtonTexts(TXT.Cancel, TXT.Continue);
            }
            UpdateHeaderText();
        }

        protected void AddPagerChild(WizardContentFragmentBase fragment)
        {
            // A pager holding one empty slot has it filled in place. Otherwise the array is copied
            // with the new fragment appended. The caller must have set PageIndex to the new
            // fragment's position, since it is shown and reported inserted there.
            if(PagerController.SourceFragments.Length == 1 && PagerController.SourceFragments[0] == null)
                PagerController.SourceFragments[0] = fragment;
            else
            {
                var pageFragments = PagerController.SourceFragments.ToList();
                pageFragments.Add(fragment);
                PagerController.SourceFragments = pageFragments.ToArray();
            }
            PagerController.ShowPage(ViewModel.PageIndex);
            PagerController.Pager.Adapter.NotifyItemInserted(ViewModel.PageIndex);
        }

        void UpdateButtonTexts(string previousButtonText, string nextButtonText)
        {
            // The previous and group configurations exist only for the two-button footer. Invoking
            // UpdateButtons pushes the new texts into the built group view.
            _previousButtonConfig?.SetText(previousButtonText);
            _nextButtonConfig?.SetText(nextButtonText);
            _buttonGroupConfig?.UpdateButtons?.Invoke(_buttonGroupConfig);
        }

        void UpdateHeaderText()
        {
            var header = Header as Droid.AppUI.PageHeaders.PersonPageHeaderFragment;
            if (header != null)
            {
                var headerView = header.HeaderView as Droid.AppUI.PageHeaders.PersonPageHeaderView;
                if (headerView != null)
                    headerView.UpdateTexts(ViewModel.PageTitle, ViewModel.PageSummary);
            }
        }

        /// <summary>
        /// Subclasses override this to build the page for an index; the base yields null.
        /// </summary>
        protected virtual WizardContentFragmentBase CreateNewContentPage(int forIndex)
        {
            return null;
        }
        #endregion
        class PagerFragment : FootballContentPagerFragment
        {
            private readonly WizardFragmentBase<TViewModel> _controller;

            public PagerFragment(WizardFragmentBase<TViewModel> controller) : base(true, controller.BottomContentBackgroundColor)
            {
                _controller = controller;
            }
            public PagerFragment()
            {
            }

            /// <summary>
            /// A cached page for the index is reused; otherwise the owning wizard creates one, and
            /// SetIndexedPage records it under that index.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                // Small generalisation to allow inherited classes to create new pages on the fly
                Fragment result = GetIndexedPage(index) ?? _controller.CreateNewContentPage(index);
                return SetIndexedPage(result, index);
            }
        }
        #endregion
    }
}
