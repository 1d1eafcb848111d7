/*
 * Builds a vertical stack for page headers and offers chainable calls that add tab bars, segmented
 * controls, button groups and spacing to it. When the view is created, the stack is made and put
 * in the root layout, with full width and a height that wraps its content. Then the subclass hook
 * InitView adds the header itself, and OnDidLoad runs. Selections in the tab bar and the segmented
 * control are passed out through the two index events, with the control as sender.
 */
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using System;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using Android.Views;
using Android.OS;
using Android;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public abstract class PageHeaderFragment : FlexibleScrollHeaderFragment
    {
        /// <summary>
        /// Holds each button group view created by AddButtonGroup, in the order the groups were
        /// added.
        /// </summary>
        List<ButtonGroupView> _buttonGroupViews = new List<ButtonGroupView>();

        #region Public Properties
        private SSMenuControl _tabBar;
        public SSMenuControl TabBar
        {
            get { return _tabBar; }
        }

        private SSMenuControl _segmentedControl;
        public SSMenuControl SegmentedControl
        {
            get { return _segmentedControl; }
        }

        public ModuleView HeaderView { get; set; }

        private ContentViewHeader _contentViewHeader;
        public ContentViewHeader ContentViewHeader
        {
            get { return _contentViewHeader; }
            set { _contentViewHeader = value; }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Stays null until OnViewCreated runs, so InitView and every Add method need the view to
        /// exist first.
        /// </summary>
        protected LinearLayout StackView { get; private set; }
        #endregion

        #region Callbacks
        public Action OnDidLoad { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised with the tab bar as sender and the clicked item's Index as the argument.
        /// </summary>
        public event EventHandler<int> OnTabBarIndexSelected;

        public event EventHandler<int> OnSegmentedControlIndexSelected;
        #endregion

        #region Fragment Callbacks
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            StackView = new LinearLayout(Activity);
            StackView.Orientation = Android.Widget.Orientation.Vertical;
            StackView.SetGravity(Android.Views.GravityFlags.Center);
            // The stack goes into the root before its frame parameters are set. Width follows the
            // parent, and height wraps whatever headers and controls are added.
            RootLayout.Add(StackView);
            StackView.SetFrameLayoutParameters(LP.MatchParent, LP.WrapContent);
            // InitView runs only after the stack exists, so subclasses can add to it. OnDidLoad
            // comes last, so its callers see the finished header.
            InitView();
            OnDidLoad?.Invoke();
        }
        #endregion

        #region Public Methods
        public PageHeaderFragment AddTabBar(TabBarConfiguration configuration)
        {
            return AddTabBar(configuration, 0);
        }

        public PageHeaderFragment AddTabBar(TabBarConfiguration configuration, int trailingSpace)
        {
            _tabBar = TabBarFactory.Add(StackView, configuration);
            // The click handler is stored on the configuration and forwards the item's Index as
            // the event argument.
            configuration.ItemClicked = (menuItem) =>
            {
                OnTabBarIndexSelected?.Invoke(_tabBar, menuItem.Index);
            };

            // A trailing space of zero or less adds no spacer. The one-argument overload passes 0,
            // so it never adds one.
            if (trailingSpace > 0)
            {
                StackView.AddSpacerView(trailingSpace);
            }
            return this;
        }

        public PageHeaderFragment AddSegmentedControl(SegmentedControlConfiguration configuration)
        {
            _segmentedControl = SegmentedControlFactory.Add(StackView, configuration);
            configuration.IndexClicked = (index) =>
            {
                OnSegmentedControlIndexSelected?.Invoke(_segmentedControl, index);
            };
            return this;
        }

        public PageHeaderFragment AddButtonGroup(ButtonGroupConfiguration configuration)
        {
            _buttonGroupViews.Add(ButtonGroupViewFactory.Add(StackView, configuration));
            return this;
        }

        public PageHeaderFragment AddVerticalSpace(int space)
        {
            StackView.AddSpacerView(space);
            return this;
        }
        #endregion

        #region Protected Methods
        protected virtual void InitView()
        { }
        #endregion
    }
}
