/*
 * Base class for edit-style fragments. ViewDidLoad builds an optional slim page header, then an
 * optional content header under it, and then one body picked from UIFeatures: a scroll view, a
 * recycler list or a ViewPager2 of child fragments. The scroll view and the list attach below the
 * last header that was built. Pager pages live in PagerSourceFragments: AddPagerChild grows that
 * array and the nested adapter reads it by index, so AddPagerChild relies on ViewDidLoad having
 * created the pager first. Tapping the header's close button calls OnCloseButtonTouched, which
 * subclasses may override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Google.Android.Material.AppBar;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
	/// <summary>
	/// Subclasses set the properties below before ViewDidLoad runs, because that method reads them
	/// once to build the header and body views.
	/// </summary>
	public abstract class EditPageFragmentBase : FragmentBase
	{
		#region Variables
		/// <summary>The layout sizes by their Android names, for the form pages that lay out by hand.</summary>
		protected static int match_parent => LP.MatchParent;
		protected static int wrap_content => LP.WrapContent;
		/// <summary>
		/// These header styles are copied into the header configuration in ViewDidLoad. The summary
		/// weight is always Medium there and has no property here.
		/// </summary>
		public float SummaryFontSize { get; set; } = (float)StyleManager.AppFont.H4.Size;
		public float TitleFontSize { get; set; } = (float)StyleManager.AppFont.H2.Size;
		public SystemFontWeight TitleFontWeight { get; set; } = SystemFontWeight.Bold;
		public int PageHeaderTitleLabelVerticalPadding { get; set; } = 0;
		/// <summary>
		/// When true, ViewDidLoad adds a content header strip under the page header, and the scroll
		/// view or list is then placed below that strip instead.
		/// </summary>
		protected bool RenderContentHeader { get; set; } = false;
        protected bool StretchPageHeaderTitleLabelFullWidth { get; set; } = false;
        /// <summary>
        /// This hides the close button even on presented pages. Because it makes the close-button
        /// condition false, the default-navigation branch can then run in its place.
        /// </summary>
        protected bool OmitCloseButton { get; set; } = false;
        public string CloseButtonText { get; set; }
        public bool ShowCloseButtonAsPresentedPage { get; set; } = false;
        /// <summary>
        /// Submit shows a green check icon, and any other mode shows a red close icon. In both
        /// cases a tap calls OnCloseButtonTouched.
        /// </summary>
        public PresentedPageCloseButtonMode CloseButtonMode {get;set;} = PresentedPageCloseButtonMode.Close;
        public bool RenderPageHeader { get; set; } = true;
        public SlimPageHeaderView PageHeader => _pageHeaderView;
        /// <summary>
        /// This is the left inset of the page header. The top (10.Px()) and right (15.Px()) insets
        /// are fixed in ViewDidLoad.
        /// </summary>
        protected int PageHeaderLeftMargin { get; set; } = 15.Px();
		string _title, _subtitle;
		public ListItemAccessoryConfiguration RightSideButton2 { get; set; }
        public ListItemAccessoryConfiguration RightSideButton3 { get; set; }
		SlimPageHeaderView _pageHeaderView;
		AndroidX.ViewPager2.Widget.ViewPager2 _viewPager;
		protected AndroidX.ViewPager2.Widget.ViewPager2 Pager => _viewPager;
		/// <summary>
		/// When true in list mode, FloatingMenu is appended to the feature array passed to
		/// RecyclerViewFactory. UIFeatures itself is left unchanged.
		/// </summary>
		protected bool FakeAdditionalBottomMargin { get; set; } = false;
        public bool SlimPageHeaderLayoutIsCenteredLabel { get; set; } = false;
        #endregion
        #region Init
        public EditPageFragmentBase(string title)
		{
			this._title = title;
		}

		public EditPageFragmentBase(string title, string subtitle)
		{
			this._title = title;
			this._subtitle = subtitle;
		}

        #region CSharpening
        /// <summary>
        /// This is the only constructor that turns on _showDefaultNavigation. ViewDidLoad uses it
        /// only when no close button is added.
        /// </summary>
        public EditPageFragmentBase(string title, bool showDefaultNavigation)
        {
            this._title = title;
            this._showDefaultNavigation = showDefaultNavigation;
        }

        /// <summary>
        /// Leaves both title and subtitle null, so the header is built with no text unless
        /// SetPageTitlesIfNedded runs before ViewDidLoad.
        /// </summary>
        public EditPageFragmentBase() {}
        #endregion

        bool _showDefaultNavigation = false;
        #endregion
        #region Layout
        public override void ViewDidLoad()
		{
			base.ViewDidLoad();

            // Tracks the lowest header built so far: the content header if there is one, else the
            // page header, else null. The scroll view and list are attached below it.
            ViewGroup pageHeader = null;

            if (RenderPageHeader)
            {
                var rightSideButtons = new List<ListItemAccessoryConfiguration>();

                ListItemAccessoryConfiguration closeButtonListItemAccessory = null;
                // The close button needs a presented page or the override flag, and
                // OmitCloseButton must be false.
                if ((IsPresented || ShowCloseButtonAsPresentedPage) && !OmitCloseButton)
                {
                    closeButtonListItemAccessory = ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference((CloseButtonMode == PresentedPageCloseButtonMode.Submit) ? "ic_check_circle_white_48pt" : "ic_close_white_48pt", ImageReference.ReferenceType.EmbeddedResource, (CloseButtonMode == PresentedPageCloseButtonMode.Submit) ? StyleManager.AppColor.GrassGreen.ColorInfo : StyleManager.AppColor.CtaRed.ColorInfo), IndexPath.Zero, (ip) => { this.OnCloseButtonTouched(); });
                    closeButtonListItemAccessory.ButtonConfiguration.SetIconSize(32.Px());
                    closeButtonListItemAccessory.ButtonConfiguration.Role = ButtonConfiguration.ButtonRole.Cancel;
                    rightSideButtons.Add(closeButtonListItemAccessory);
                }
                else if (this._showDefaultNavigation)
                {
                    SetDefaultNavigationBarButtons();
                }

                // Both extras are inserted at the front, so with a close button and both extras
                // the list becomes [RightSideButton3, RightSideButton2, close]. The button added
                // last ends up first.
                if (this.RightSideButton2 != null) rightSideButtons.Insert(0, this.RightSideButton2);
                if (this.RightSideButton3 != null) rightSideButtons.Insert(0, this.RightSideButton3);

                _pageHeaderView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration()
                {
                    Title = this._title,
                    TitleFontSize = this.TitleFontSize,
                    TitleFontWeight = this.TitleFontWeight,
                    Summary = this._subtitle,
                    SummaryFontSize = this.SummaryFontSize,
                    SummaryFontWeight = SystemFontWeight.Medium,
                    Accessories = rightSideButtons,
                    AccessoriesVerticalAlignment = Alignment.Top,
                    Layout = SlimPageHeaderLayoutIsCenteredLabel ? SlimPageHeaderConfiguration.LayoutStyle.CenteredLabel : SlimPageHeaderConfiguration.LayoutStyle.Default
                });

                _pageHeaderView.StretchTitleLabelFullWidth = StretchPageHeaderTitleLabelFullWidth;
                _pageHeaderView.TitleLabelVerticalPadding = PageHeaderTitleLabelVerticalPadding;

                SafeView.Add(_pageHeaderView);

                // The header is pinned to the top and both sides, and its height wraps its
                // content.
                ANLayoutConstraints.Activate(
                                                _pageHeaderView.ConstrainTop(10.Px()),
                                                _pageHeaderView.ConstrainLeft(PageHeaderLeftMargin),
                                                _pageHeaderView.ConstrainRight(15.Px()),
                                                _pageHeaderView.ConstrainWrapHeight()
                                            );
                pageHeader = _pageHeaderView;
            }

			if (RenderContentHeader)
            {
                ContentHeaderView = ContentViewHeaderFactory.Create(Context, this.BottomContentBackgroundColor);
                SafeView.Add(ContentHeaderView);

                if (_pageHeaderView != null)
                {
                    // How the strip is placed depends on the container type. A SafeView that is
                    // neither type gets no placement rule here.
                    if (SafeView is SSConstraintLayout)
                    {
						ANLayoutConstraints.Activate(
						                        ContentHeaderView.Constrain(ConstraintAnchor.Top, _pageHeaderView, ConstraintAnchor.Bottom),
					                            ContentHeaderView.ConstrainFillWidth(),
												ContentHeaderView.ConstrainHeight(25.Px())
					                            );
                    }
                    else if (SafeView is RelativeLayout)
                    {
                        // RelativeLayout rules point at views by id, so the page header is given
                        // one before the Below rule refers to it.
                        _pageHeaderView.Id = NextControlId();
                        ContentHeaderView.SetRelativeLayoutParameters(LP.MatchParent, 25.Px(), new LayoutRuleInfo(LayoutRules.Below, _pageHeaderView));
                    }
                }
                else
                {
                    if (SafeView is SSConstraintLayout)
                    {
						ANLayoutConstraints.Activate(
					                           ContentHeaderView.ConstrainTop(),
					                           ContentHeaderView.ConstrainFillWidth(),
											    ContentHeaderView.ConstrainHeight(25.Px())
					                           );
                    }
                    else if (SafeView is RelativeLayout)
                    {
                        ContentHeaderView.SetRelativeLayoutParameters(LP.MatchParent, 25.Px(), new LayoutRuleInfo(LayoutRules.AlignParentTop));
                    }
                }

                // Starts fully transparent, so the strip takes up layout space without being seen.
                ContentHeaderView.Alpha = 0f;
				// An Id of -1 means none was set. One is assigned so that id-based layout rules
				// can refer to this strip.
				if (ContentHeaderView.Id == -1)  ContentHeaderView.Id = NextControlId();
              pageHeader = ContentHeaderView;
            }

            var usesListView = this.UIFeatures.NotNullAndContains(UIFeature.FlatListView);
            var usesSectionedListView = this.UIFeatures.NotNullAndContains(UIFeature.SectionedListView);

            // A null UIFeatures defaults to a scroll view. ScrollView also wins over list and
            // pager features when several are present.
            if (this.UIFeatures == null || UIFeatures.Contains(UIFeature.ScrollView))
            {
                if (pageHeader != null)
                {
                    ScrollView = ScrollViewFactory.AddBelow(SafeView, pageHeader);
                }
                else
                {
                    ScrollView = ScrollViewFactory.Add(SafeView);
                }
            }
            else if (usesListView || usesSectionedListView)
            {
                // Example: features [FlatListView] with the flag set become [FlatListView,
                // FloatingMenu]. With the flag clear, the original features are copied into a new
                // array unchanged.
                var uiFeatures = (this.FakeAdditionalBottomMargin ? UIFeatures.Concat(new[] { UIFeature.FloatingMenu }) : this.UIFeatures).ToArray();
                RecyclerView = RecyclerViewFactory.Add(SafeView, pageHeader, 0, (indexPath) => { this.OnListIndexPathSelected(indexPath); }, uiFeatures);
                RecyclerView.SetBackgroundColor(this.BottomContentBackgroundColor);
            }
            else if (this.UIFeatures.NotNullAndContains(UIFeature.PagerControl))
            {
                _viewPager = new AndroidX.ViewPager2.Widget.ViewPager2(Context);
                SafeView.Add(_viewPager);
                // The adapter reads PagerSourceFragments from this fragment on every call, so
                // later changes to the array appear once the adapter is notified.
                var adapter = new PagerAdapter(this, Activity.SupportFragmentManager, this.Lifecycle);
                _viewPager.Adapter = adapter;
                // The pager is placed below the page header itself, even when a content header was
                // also built.
                if (_pageHeaderView != null)
                {
                    ANLayoutConstraints.Activate(_viewPager.ConstrainFillWidth(),
                                                _viewPager.ConstrainFillHeightBelow(_pageHeaderView));
                }
                else
                {
                    ANLayoutConstraints.Activate(_viewPager.ConstrainFillWidth(),
                                                _viewPager.ConstrainFillHeight());
                }
            }
        }
        #endregion
        #region ViewLifecycle
        public override void OnPause()
        {
            base.OnPause();
            if (_viewPager != null)
            {
                // Only children that are FragmentBase are unregistered. Any other fragment in the
                // array, or a null slot, is skipped.
                PagerSourceFragments?.ForEach(f => { if (f is FragmentBase fragment) fragment.UnregisterInteractions(); });
            }
        }

        #endregion

        #region PublicMethods
        public void SetCloseNavigationBarButton(Action closeAction)
        {
            this.NavigationBar?.SetCloseNavigationBarButton(closeAction);
        }
        #endregion
        #region ProtectedMethods
        protected virtual void OnCloseButtonTouched()
        {
            // A presented page dismisses itself, while any other page finishes its whole hosting
            // activity.
            if (this.IsPresented)
            {
                this.Dismiss();
            }
            else
            {
                this.Activity.Finish();
            }
        }

        /// <summary>
        /// This only updates the stored strings. The header built in ViewDidLoad took copies
        /// through its configuration, so this has to run before ViewDidLoad for the header to show
        /// the new values.
        /// </summary>
        protected void SetPageTitlesIfNedded(string title, string subtitle)
        {
            if (this._title != title) this._title = title;
            if (this._subtitle != subtitle) this._subtitle = subtitle;
        }

		protected void AddPagerChild(FragmentBase fragment)
		{
			// Example: the initial [null] plus A becomes [A], which announces a change at index 0
			// and shows page 0. Adding B next copies to [A, B], which announces an insertion at
			// index 1 and scrolls to page 1.
			if (PagerSourceFragments.Length == 1 && PagerSourceFragments[0] == null)
			{
				PagerSourceFragments[0] = fragment;
			}
			else
			{
				var list = this.PagerSourceFragments.ToList();
				list.Add(fragment);
				this.PagerSourceFragments = list.ToArray();
			}

			// Filling the initial slot reuses an existing item, so it is reported as a change
			// rather than an insertion. Either way the pager then scrolls smoothly to the newest
			// page.
			if (PagerSourceFragments.Length == 1) _viewPager.Adapter.NotifyItemChanged(0);
			else _viewPager.Adapter.NotifyItemInserted(PagerSourceFragments.Length - 1);
			_viewPager.SetCurrentItem(PagerSourceFragments.Length - 1, true);
        }

        /// <summary>
        /// Starts as a single empty slot, so the adapter reports one item before any child is
        /// added.
        /// </summary>
        public AndroidX.Fragment.App.Fragment[] PagerSourceFragments { get; set; } = new AndroidX.Fragment.App.Fragment[1];

        protected virtual AndroidX.Fragment.App.Fragment GetPagerChild(int index)
        {
            // Returns null when the array is null or the index is past its end.
            if (PagerSourceFragments == null) return null;
            if (index >= PagerSourceFragments.Length) return null;
            return PagerSourceFragments[index];
        }

		/// <summary>
		/// Subclasses can override this hook to receive a page index; the base version does
		/// nothing.
		/// </summary>
		protected virtual void PagerDidChange(int pageIndex) { } // Subclass can override. 
        #endregion
        #region Adapter
        /// <summary>
        /// Pages are taken from the owning fragment's array rather than held here. ItemCount is the
        /// current array length, and CreateFragment defers to GetPagerChild so that subclasses can
        /// override which fragment is returned.
        /// </summary>
        class PagerAdapter : FragmentStateAdapter
        {
			EditPageFragmentBase _fragment;

			public override int ItemCount
			{
				get { return _fragment.PagerSourceFragments.Length; }
			}

			public PagerAdapter(EditPageFragmentBase fragment, AndroidX.Fragment.App.FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle) : base(fragmentManager, lifecycle)
			{
				this._fragment = fragment;
            }

			public override AndroidX.Fragment.App.Fragment CreateFragment(int p0)
			{
				return _fragment.GetPagerChild(p0);
			}
		}
        #endregion
    }
}
