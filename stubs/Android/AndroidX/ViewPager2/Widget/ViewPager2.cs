// Plain stand-in (stubs/) for AndroidX: a pager of pages. Its pages come from its adapter through
// an inner recycler view (every page is made); the current page is kept and the page-change
// callbacks are told when it changes (and of the first page on the first layout, as ViewPager2 does).
// Nothing swipes or draws.
using System.Collections.Generic;

namespace AndroidX.ViewPager2.Widget
{
    public sealed partial class ViewPager2 : Android.Views.ViewGroup
    {
        public const int OrientationHorizontal = 0;
        public const int OrientationVertical = 1;
        public const int OffscreenPageLimitDefault = -1;
        public const int ScrollStateIdle = 0;

        readonly AndroidX.RecyclerView.Widget.RecyclerView recyclerView;
        readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();

        public ViewPager2(Android.Content.Context context) : base(context)
        {
            recyclerView = new AndroidX.RecyclerView.Widget.RecyclerView(context) { Id = GenerateViewId(), LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent) };
            recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(context, AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal, false));
            AddView(recyclerView);
        }

        public AndroidX.RecyclerView.Widget.RecyclerView.Adapter Adapter
        {
            get => recyclerView.GetAdapter();
            set
            {
                recyclerView.SetAdapter(value);
                PostFirstSelected();
            }
        }

        bool selectedDispatched;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            PostFirstSelected();
        }

        // The first layout with pages selects the current page: the callbacks hear of it once.
        void PostFirstSelected() => Post(() =>
        {
            if (selectedDispatched || !IsAttachedToWindow || (Adapter?.ItemCount ?? 0) == 0)
                return;
            selectedDispatched = true;
            foreach (var c in callbacks.ToArray())
                c.OnPageSelected(CurrentItem);
        });

        public int CurrentItem { get; private set; }

        public int OffscreenPageLimit { get; set; } = OffscreenPageLimitDefault;

        public bool UserInputEnabled { get; set; } = true;

        public int Orientation { get; set; } = OrientationHorizontal;

        public int ScrollState => ScrollStateIdle;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = Adapter?.ItemCount ?? 0;
            if (count == 0)
                return;
            item = System.Math.Max(0, System.Math.Min(item, count - 1));
            if (item == CurrentItem)
                return;
            CurrentItem = item;
            (Adapter as AndroidX.ViewPager2.Adapter.FragmentStateAdapter)?.SetPrimary(item);
            selectedDispatched = true;
            foreach (var c in callbacks.ToArray())
            {
                c.OnPageScrolled(item, 0f, 0);
                c.OnPageSelected(item);
            }
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Add(callback);

        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Remove(callback);

        public abstract partial class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageScrollStateChanged(int state) { }

            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

            public virtual void OnPageSelected(int position) { }
        }
    }
}
