using System;
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// A linear layout manager that reports each completed layout pass through LayoutCompleted,
    /// with true for the first pass that had rows.
    /// </summary>
    public class LinearLayoutManagerExtended : LinearLayoutManager
    {
        private bool _didRenderRows;

        public Action<RecyclerView.State, bool> LayoutCompleted { get; set; }

        public LinearLayoutManagerExtended(Context context) : base(context)
        {
        }

        public LinearLayoutManagerExtended(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        /// <summary>Called when the list has laid its rows out.</summary>
        public virtual void OnLayoutCompleted(RecyclerView.State state)
        {
            var firstRender = !_didRenderRows && ItemCount > 0;
            if (firstRender)
            {
                _didRenderRows = true;
            }
            LayoutCompleted?.Invoke(state, firstRender);
        }
    }
}
