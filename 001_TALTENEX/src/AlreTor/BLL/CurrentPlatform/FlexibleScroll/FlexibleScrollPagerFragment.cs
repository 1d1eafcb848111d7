/*
 * Hosts a ViewPager2 whose pages are the fragments in SourceFragments, and relays page selection,
 * drag start and scroll settle to PagerDelegate. The pager is built in OnCreateView; a ShowPage
 * request made before then is held in _pendingViewPagerIndex and applied once the adapter exists.
 * Subclasses size the slots with SetPageCount and fill them with SetIndexedPage, and
 * GetPageIndexAsync maps a deep link ID to a slot. PageDraggingCallbacksEnabled is shared:
 * ShowPage clears it and the private scroll callback sets it again when scrolling settles.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Utilities;
using System.Runtime.CompilerServices;
using DynamicData;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform.FlexibleScroll
{
    public class FlexibleScrollPagerFragment : Fragment
    {
        /// <summary>
        /// Stays false until the first SetViewPagerIndex, so the first positioning jumps to its
        /// page without animating.
        /// </summary>
        private bool _didSetViewPagerIndex;

        private View _pagerBackgroundView;
        private OnPageChangeCallback _onPageChangeCallback;
		public ViewPager2 Pager { get; set; }
        public virtual FlexibleScrollPagerDelegate PagerDelegate { get; set; }
        public virtual Fragment CurrentFragment { get; set; }
        public virtual int PagerTabHeight { get; set; }
        /// <summary>
        /// Only SetViewPagerIndex updates this value. Page changes from swipes reach PagerDelegate
        /// through the callback instead.
        /// </summary>
        public int CurrentPageIndex { get; private set; } = -1;
        public int InitialPageIndex { get; set; } = 0;
        public string InitialPageDeepLinkID { get; set; } = null;
        public string[] PageDeepLinkIDs { get; set; } = null;

        public Action OnDidLoad { get; set; }
        public bool HidePagerOnLoad { get; set; }
        public int InitialOffscreenPageLimit { get; set; } = 0;
        protected Color? PagerBackgroundColor { get; set; }
        /// <summary>
        /// Starts with one null slot. SetPageCount grows the array, and the adapter reports its
        /// length as the page count.
        /// </summary>
        public Fragment[] SourceFragments { get; set; } = new Fragment[1];

        /// <summary>
        /// ShowPage clears this so a move made in code does not report PageDidBeginDragging. The
        /// callback sets it again once the scroll settles.
        /// </summary>
        private bool PageDraggingCallbacksEnabled { get; set; } = true;
        public FlexibleScrollPagerFragment()
        {

        }

        /// <summary>
        /// Holds a page index requested before the pager exists; -1 means none is waiting.
        /// </summary>
        private int _pendingViewPagerIndex = -1;
        private bool _userInputEnabled = true;

        /// <summary>
        /// Passing true turns off swiping, which leaves ShowPage as the way to change pages.
        /// </summary>
        public FlexibleScrollPagerFragment(bool disableUserInput)
        {
            _userInputEnabled = !disableUserInput;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Pager = inflater.Inflate(SSLib.AppResources.GetLayoutResource("ViewPagerLayout"), container, false) as ViewPager2;
            Pager.UserInputEnabled = _userInputEnabled;

            // The background view goes in at index 0 of the container so it draws behind the
            // pager. With HidePagerOnLoad it starts hidden too, and ShowPager brings both back.
            if (PagerBackgroundColor != null)
            {
                _pagerBackgroundView = new View(Context);
                container.AddView(_pagerBackgroundView, 0);
                _pagerBackgroundView.FillLayout();

                if (HidePagerOnLoad)
                {
                    _pagerBackgroundView.Alpha = 0;
                }

                _pagerBackgroundView.SetBackgroundColor(PagerBackgroundColor.Value);
            }

            if (HidePagerOnLoad)
            {
                Pager.Alpha = 0;
            }

            // Using ChildFragmentManager and this fragment's Lifecycle ties the page fragments to
            // this fragment's lifetime.
            var adapter = new PagerAdapter(this, ChildFragmentManager, Lifecycle);

            Pager.Adapter = adapter;
            // Without a positive limit, every slot counts as offscreen, so all pages stay alive;
            // five source fragments give a limit of 5.
            if (InitialOffscreenPageLimit > 0)
            {
                Pager.OffscreenPageLimit = InitialOffscreenPageLimit;
            }
            else
            {
                Pager.OffscreenPageLimit = SourceFragments.Length;
            }

            // The callback is kept in a field so OnDestroy can clean it up and unregister it.
            Pager.RegisterOnPageChangeCallback(_onPageChangeCallback = new OnPageChangeCallback(this, (index) =>
            {
                SSLogger.Log($"PageChangeCallback :: pageSelected: {index}");

                // ElementAtOrDefault yields null rather than throwing when the index falls outside
                // SourceFragments.
                PagerDelegate?.PageDidChange(SourceFragments.ElementAtOrDefault(index), index);
            }, (index) =>
            {
                SSLogger.Log($"PageChangeCallback :: didBeginDraggingFromPosition: {index}");

                PagerDelegate?.PageDidBeginDragging(index);
            }, (index) =>
            {
                SSLogger.Log($"PageChangeCallback :: didFinishAnimatingAtPosition: {index}");

                PagerDelegate?.PageDidFinishAnimating(index);
            }));

            // This runs after the adapter is set so SetCurrentItem has items to select. It
            // animates only if an earlier SetViewPagerIndex has already run.
            if (_pendingViewPagerIndex != -1)
            {
                SetViewPagerIndex(_pendingViewPagerIndex);
                _pendingViewPagerIndex = -1;
            }

            return Pager;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // OnDidLoad runs after the view exists, so handlers can use Pager.
            OnDidLoad?.Invoke();

            //attempt to fix new openers nested scrollview issue with openers follow component
            for (int i = 0; i < Pager.ChildCount; i++)
            {
                // ViewPager2 hosts its pages in a RecyclerView child. Turning off that child's
                // nested scrolling keeps it out of a parent's nested scroll handling.
                if (Pager.GetChildAt(i) is RecyclerView recycler)
                {
                    recycler.NestedScrollingEnabled = false;
                }
            }
        }

        public override void OnDestroy()
        {
            // Any failure here is logged and swallowed so base.OnDestroy still runs.
            try
            {
                SSLogger.Log($"FlexibleScrollPagerFragment ## OnDestroy");
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'Pager.UnregisterOnPageChangeCallback(ViewPager2.OnPageChangeCallback)' is unsupported on: 'android' 23.0 and later
                if (_onPageChangeCallback != null)
                {
                    // CleanUp drops the callback's reference to this fragment. Later scroll events
                    // then fire neither the settle action nor the begin action, and leave
                    // PageDraggingCallbacksEnabled alone.
                    _onPageChangeCallback.CleanUp();
                    Pager?.UnregisterOnPageChangeCallback(_onPageChangeCallback);
                }
#pragma warning restore CA1416
            }
            catch(Exception e)
            {
                SSLogger.Log($"FlexibleScrollPagerFragment ## OnDestroy Exception: " + e.Message);
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Only the pager fades; the background view keeps its alpha. In dev builds a null pager
        /// shows a toast.
        /// </summary>
        public void HidePager(bool animated)
        {
            if (Pager != null) 
            {
                if (animated)
                {
                    Pager.FadeAlphaTo(0);
                }
                else
                {
                    Pager.Alpha = 0;
                }
            }
            else if (Global.IsDev)
            {
                DialogUtils.Toast.Show("Pager i " + GetType().Name + " er null.");
            }
        }

        /// <summary>
        /// Unlike HidePager, this also restores the background view, which may have started at
        /// alpha 0 because of HidePagerOnLoad.
        /// </summary>
        public void ShowPager(bool animated)
        {
            if (Pager != null)
            {
                if (animated)
                {
                    Pager.FadeAlphaTo(1);

                    if (_pagerBackgroundView != null)
                    {
                        _pagerBackgroundView.FadeAlphaTo(1);
                    }
                }
                else
                {
                    Pager.Alpha = 1;

                    if (_pagerBackgroundView != null)
                    {
                        _pagerBackgroundView.Alpha = 1;
                    }
                }
            }
            else if(Global.IsDev)
            {
                DialogUtils.Toast.Show("Pager i " + GetType().Name + " er null.");
            }
        }
        public void ShowPage(int atIndex)
        {
            ShowPage(atIndex, true);
        }

        /// <summary>
        /// For example, with CurrentPageIndex 0, ShowPage(2) first calls PageWillChange(this, 2, 0)
        /// and then moves the pager. If the view is not created yet, 2 is stored and applied in
        /// OnCreateView.
        /// </summary>
        public void ShowPage(int atIndex, bool animated)
        {
            PageDraggingCallbacksEnabled = false;

            if (atIndex == CurrentPageIndex)
                return;

            if (PagerDelegate == null)
                return;

            PagerDelegate.PageWillChange(this, atIndex, CurrentPageIndex);

            if (Pager == null)
            {
                _pendingViewPagerIndex = atIndex;
            }
            else
            {
                SetViewPagerIndex(atIndex, animated);
            }
        }

        void SetViewPagerIndex(int index)
        {
            SetViewPagerIndex(index, true);
        }

        /// <summary>
        /// Animation happens only when it is asked for and an index has been set before, so the
        /// first placement jumps straight to its page.
        /// </summary>
        void SetViewPagerIndex(int index, bool animated)
        {
            var animate = animated && _didSetViewPagerIndex;
            Pager.SetCurrentItem(index, animate);
            CurrentPageIndex = index;

            _didSetViewPagerIndex = true;
        }

		protected virtual void SetPageCount(int count)
		{
            // The array grows only from the single default slot. A count of 4 appends three null
            // slots for a length of 4, while a count of 0 or 1, or a later call, leaves it
            // unchanged.
            if(SourceFragments.Length == 1 && count > 1)
            {
                var newFragments = new Fragment[count-1];
                SourceFragments = SourceFragments.Concat(newFragments).ToArray();
            }
		}
		/// <summary>
		/// Returns null without storing anything when the index is past the end. The starting
		/// CurrentPageIndex of -1 is clamped to 0, so before any page is set CurrentFragment refers
		/// to the first slot.
		/// </summary>
		protected virtual Fragment SetIndexedPage(Fragment page, int index)
		{
			if (SourceFragments == null)
				return null;
            
			if (index >= SourceFragments.Length)
				return null;
            
			SourceFragments[index] = page;

			if(page is ReactiveFragmentBase rb)
			{
				rb.ChildIndex = index;
			}

            CurrentFragment = SourceFragments.ElementAtOrDefault(CurrentPageIndex.Clamp(0, int.MaxValue));
            
			return page;
		}

		/// <summary>
		/// Reads the slot and stores the same fragment back through SetIndexedPage. The adapter's
		/// request therefore also refreshes ChildIndex and CurrentFragment.
		/// </summary>
		protected virtual Fragment GetPage(int index)
		{
			return SetIndexedPage(GetIndexedPage(index), index);
		}


		/// <summary>
		/// Checks up to five times, 100 ms apart (about half a second in all), for every slot to be
		/// filled, then searches whatever is there.
		/// </summary>
		protected async Task<int> GetPageIndexAsync(string deepLinkId)
		{
			for (int i = 0; i < 5; i++)
			{
				if (SourceFragments.Any(x => x == null) == false)
					break;

				await Task.Delay(100);
			}

			// The lookup order is a ReactiveFragmentBase whose DeepLinkID matches, then the ID's
			// position in PageDeepLinkIDs, and otherwise page 0, so an unknown ID opens the first
			// page.
			for (int i = 0; i < SourceFragments.Length; i++)
			{
				var source = SourceFragments[i];
				if (source is ReactiveFragmentBase dlSource && dlSource.DeepLinkID == deepLinkId)
				{
					return i;
				}
			}

            if(PageDeepLinkIDs.NotNullAndContains(deepLinkId))
            {
                return PageDeepLinkIDs.IndexOf(deepLinkId);
            }

            return 0;
		}

		protected Fragment GetIndexedPage( int index)
		{
			if (SourceFragments == null)
				return null;

			if (index >= SourceFragments.Length)
				return null;

			return SourceFragments[index];
		}

        /// <summary>
        /// Turns ViewPager2's scroll stream into begin and finish events. The first OnPageScrolled
        /// while idle counts as a start, and a zero offset while scrolling counts as the finish.
        /// </summary>
        private class OnPageChangeCallback : ViewPager2.OnPageChangeCallback
        {
            private Action<int> _pageSelected;
            private Action<int> _didBeginDraggingFromPosition;
            private Action<int> _didFinishAnimatingAtPosition;

            private bool _isScrolling = false;
            private FlexibleScrollPagerFragment _controller;

            /// <summary>
            /// Holds the last selected position, which is reported as the drag's starting page
            /// instead of the position passed to OnPageScrolled.
            /// </summary>
            int _selectedIndex = 0;

            /// <summary>
            /// This constructor leaves _controller null, so only the page-selected action can run.
            /// </summary>
            public OnPageChangeCallback(Action<int> pageSelected)
            {
                _pageSelected = pageSelected;
            }
            public OnPageChangeCallback(FlexibleScrollPagerFragment controller, Action<int> pageSelected, Action<int> didBeginDraggingFromPosition, Action<int> didFinishAnimatingAtPosition)
            {
                _pageSelected = pageSelected;
                _didBeginDraggingFromPosition = didBeginDraggingFromPosition;
                _didFinishAnimatingAtPosition = didFinishAnimatingAtPosition;
                _controller = controller;
            }
            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);
                _pageSelected?.Invoke(position);

                _selectedIndex = position;
            }

            public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                base.OnPageScrolled(position, positionOffset, positionOffsetPixels);

                // handle events
                if (_isScrolling &&
                    positionOffset == 0 &&
                    positionOffsetPixels == 0)
                {
                    // Finished user dragging
                    if (_controller != null)
                    {
                        _didFinishAnimatingAtPosition?.Invoke(position);

                        // Settling turns back on the drag-begin reporting that ShowPage cleared.
                        _controller.PageDraggingCallbacksEnabled = true;
                    }
                    _isScrolling = false;
                }
                else if (!_isScrolling)
                {
                    // begin user dragging

                    if (_controller != null && _controller.PageDraggingCallbacksEnabled == true)
                    {
                        // This is skipped while drag callbacks are off, but _isScrolling is still
                        // set so the finish is detected.
                        _didBeginDraggingFromPosition?.Invoke(_selectedIndex);
                    }

                    _isScrolling = true;
                }
            }

            public void CleanUp()
            {
                _controller = null;
            }
        }

        private class PagerAdapter : FragmentStateAdapter
        {
            /// <summary>
            /// Because the count follows the SourceFragments length, slots added by SetPageCount
            /// become pages.
            /// </summary>
            public override int ItemCount => _fragment.SourceFragments.Length;

            private FlexibleScrollPagerFragment _fragment;
            public PagerAdapter(FlexibleScrollPagerFragment fragment, FragmentManager fragmentManager, Lifecycle lifecycle) : base(fragmentManager, lifecycle)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Returns the fragment a subclass stored in this slot rather than building a new one.
            /// </summary>
            public override Fragment CreateFragment(int p0)
            {
                return _fragment.GetPage(p0);
            }
        }
	}
}
