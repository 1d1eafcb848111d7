using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// A recycler view adapter over a list of items: one row per item. Row holders report taps
    /// and long presses through OnClick and OnLongPress, which raise ItemClick and ItemLongClick.
    /// </summary>
    public abstract class RecyclerViewAdapterBase<T> : RecyclerView.Adapter
    {
        protected RecyclerViewAdapterBase(List<T> items)
        {
            Items = items;
        }

        List<T> _items;

        /// <summary>The rows; a new list shows at once (the attached lists rebuild their rows).</summary>
        public List<T> Items
        {
            get => _items;
            set
            {
                _items = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>Tells this adapter's rows apart from other adapters' in logs.</summary>
        public string Identifier { get; set; } = Guid.NewGuid().ToString();

        public event EventHandler<int> ItemClick;

        public event EventHandler<int> ItemLongClick;

        public override int ItemCount => Items?.Count ?? 0;

        public virtual void OnClick(int position) => ItemClick?.Invoke(this, position);

        public virtual void OnLongPress(int position) => ItemLongClick?.Invoke(this, position);
    }
}
