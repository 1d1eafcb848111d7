// Plain stand-in (stubs/) for AndroidX: pages that are fragments. Each page is a frame; its
// fragment is made by CreateFragment and added into that frame through the fragment manager.
// Each page is resumed when made (nothing swipes here, so every page shows its data); once a page is
// selected, only it stays resumed and the others pause (as ViewPager2's max-lifecycle enforcer does).
using System.Collections.Generic;

namespace AndroidX.ViewPager2.Adapter
{
    public abstract partial class FragmentStateAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        readonly AndroidX.Fragment.App.FragmentManager fragmentManager;
        readonly Dictionary<long, AndroidX.Fragment.App.Fragment> fragments = new Dictionary<long, AndroidX.Fragment.App.Fragment>();
        readonly Dictionary<long, int> containers = new Dictionary<long, int>();
        readonly Dictionary<long, Android.Widget.FrameLayout> frames = new Dictionary<long, Android.Widget.FrameLayout>();

        /// <summary>The pager's selected page: it alone stays resumed.</summary>
        internal void SetPrimary(int position)
        {
            foreach (var (id, f) in fragments)
            {
                if (f.FragmentManager == null)
                    continue; // a page not added yet is resumed when made
                f.MaxState = id == GetItemId(position) ? AndroidX.Fragment.App.FragmentManager.State.Resumed : AndroidX.Fragment.App.FragmentManager.State.Started;
                f.FragmentManager?.MoveTo(f, f.FragmentManager.HostState);
            }
        }

        protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
        {
            this.fragmentManager = fragmentManager;
        }

        protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentActivity fragmentActivity) : this(fragmentActivity.SupportFragmentManager, null) { }

        protected FragmentStateAdapter(AndroidX.Fragment.App.Fragment fragment) : this(fragment.ChildFragmentManager, fragment.Lifecycle) { }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

        public override long GetItemId(int position) => position;

        public virtual bool ContainsItem(long itemId) => itemId >= 0 && itemId < ItemCount;

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
            => new FragmentViewHolder(new Android.Widget.FrameLayout(parent.Context) { Id = Android.Views.View.GenerateViewId() });

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var id = GetItemId(position);
            frames[id] = (Android.Widget.FrameLayout)holder.ItemView;
            // A page bound again (its rows re-laid) keeps its fragment, as Android does: the
            // fragment's view moves into the new frame, or its pending add goes to it.
            if (fragments.TryGetValue(id, out var kept) && (kept.IsAdded || !kept.IsRemoving))
            {
                var frame = (Android.Widget.FrameLayout)holder.ItemView;
                if (kept.View != null)
                {
                    if (kept.View.Parent != frame)
                    {
                        (kept.View.Parent as Android.Views.ViewGroup)?.RemoveView(kept.View);
                        frame.AddView(kept.View);
                    }
                }
                else
                    frame.Id = kept.Id != 0 ? kept.Id : containers[id];
                return;
            }
            var fragment = CreateFragment(position);
            // The stand-in binds as soon as the adapter is set (the device waits for its first
            // layout): a page whose fragment is not made yet stays empty until bound again.
            if (fragment == null)
                return;
            fragments[id] = fragment;
            containers[id] = holder.ItemView.Id;
            fragmentManager.BeginTransaction().Add(holder.ItemView.Id, fragment, "f" + id).CommitAllowingStateLoss();
            // As ViewPager2 does, the page's view goes into its frame once made, also where the
            // manager cannot find the frame (a pager in a dialog, with the activity's manager).
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                if (fragment.View != null && fragment.View.Parent == null)
                    frames[id].AddView(fragment.View);
            }, 0);
        }

        public sealed partial class FragmentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public FragmentViewHolder(Android.Widget.FrameLayout container) : base(container) { }
        }
    }
}
