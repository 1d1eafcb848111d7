using API = AndroidX.RecyclerView.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class RecyclerViewExtensions
    {
        /// <summary>
        /// Scrolls to Specified Row
        /// </summary>
        /// <param name="index">index</param>
        public static void ScrollToRow(this API.RecyclerView recyclerView, int index)
        {
            recyclerView.ScrollToRow(index, false, 0);
        }

        /// <summary>
        /// Scrolls to Specified Row & bool animation
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="animated">animated</param>
        public static void ScrollToRow(this API.RecyclerView recyclerView, int index, bool animated)
        {
            recyclerView.ScrollToRow(index, animated, 0);
        }

        /// <summary>
        /// Scrolls to Specified Row & bool animation
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="animated">animated</param>
        public static void ScrollToRow(this API.RecyclerView recyclerView, int index, bool animated, int offset)
        {
            // Only LinearLayoutManager (and its subclasses) is handled; any other layout manager
            // makes this a no-op.
            API.RecyclerView.LayoutManager layoutManager = recyclerView.GetLayoutManager() as API.LinearLayoutManager;

            if (layoutManager != null)
            {
                if (animated)
                {
                    // An animated scroll ignores the offset and uses a new empty State, not the
                    // view's own state.
                    layoutManager.SmoothScrollToPosition(recyclerView, new API.RecyclerView.State(), index);
                    return;
                }

                (layoutManager as API.LinearLayoutManager).ScrollToPositionWithOffset(index, offset);
            }
        }

    }
}
