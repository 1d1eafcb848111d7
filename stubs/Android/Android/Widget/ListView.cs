// Plain Android stand-in (stubs/): adapter-backed lists ask their adapter for all of their rows
// and hold the row views as children; a change notice rebuilds them.
using System;
using System.Collections.Generic;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        protected AdapterView(Android.Content.Context context) : base(context) { }

        IAdapter adapter;

        public IAdapter Adapter
        {
            get => adapter;
            set
            {
                // Adapters that are not BaseAdapter never report changes here, so such a list
                // shows the rows it had when the adapter was set until Adapter is set again.
                if (adapter is BaseAdapter oldBase)
                    oldBase.Changed -= Rebuild;
                adapter = value;
                if (adapter is BaseAdapter newBase)
                    newBase.Changed += Rebuild;
                Rebuild();
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public int Count => adapter?.Count ?? 0;

        /// <summary>Every row is a child from the first on, so the first one shown is row 0.</summary>
        public int FirstVisiblePosition => 0;

        void Rebuild()
        {
            RemoveAllViews();
            if (adapter == null)
                return;
            for (int position = 0; position < adapter.Count; position++)
            {
                // Every row is asked for with a null convertView, so an adapter never gets a view
                // to reuse, unlike Android's ListView, which recycles rows scrolled out of sight.
                var row = adapter.GetView(position, null, this);
                if (row == null)
                    continue;
                var p = position;
                row.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, p, adapter.GetItemId(p)));
                AddView(row);
            }
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public Android.Views.View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    public partial class ListView : AdapterView
    {
        public ListView(Android.Content.Context context) : base(context) { }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }

        public int DividerHeight { get; set; }
    }

    public partial interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent);
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent);

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => null;
    }
}
