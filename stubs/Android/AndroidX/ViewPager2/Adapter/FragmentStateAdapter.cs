// Plain stand-in (stubs/) for AndroidX: pages that are fragments. Each page is a frame; its
// fragment is made by CreateFragment and added into that frame through the fragment manager.
using System.Collections.Generic;

namespace AndroidX.ViewPager2.Adapter
{
    public abstract partial class FragmentStateAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        readonly AndroidX.Fragment.App.FragmentManager fragmentManager;
        readonly Dictionary<long, AndroidX.Fragment.App.Fragment> fragments = new Dictionary<long, AndroidX.Fragment.App.Fragment>();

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
            // The item's fragment is kept while it is added: its view moves to the new frame.
            if (fragments.TryGetValue(id, out var old) && old.IsAdded)
            {
                if (old.View != null)
                {
                    (old.View.Parent as Android.Views.ViewGroup)?.RemoveView(old.View);
                    ((Android.Views.ViewGroup)holder.ItemView).AddView(old.View);
                }
                return;
            }
            var fragment = CreateFragment(position);
            fragments[id] = fragment;
            fragmentManager.BeginTransaction().Add(holder.ItemView.Id, fragment, "f" + id).CommitAllowingStateLoss();
        }

        public sealed partial class FragmentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public FragmentViewHolder(Android.Widget.FrameLayout container) : base(container) { }
        }
    }
}
