using API = Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class ListViewExtensions
    {
        /// <summary>
        /// Check whether the ListView is at the top or not
        /// </summary>
        /// <param name="listView">ListView</param>
        /// <returns>Whether ListView is at top</returns>
        public static bool IsAtTop(this API.ListView listView)
        {
            // An empty list counts as being at the top.
            if (listView.ChildCount == 0)
            {
                return true;
            }

            // The first row must be visible and its top edge must sit at the top of the list.
            return listView.FirstVisiblePosition == 0 && listView.GetChildAt(0).Top == 0;
        }
    }
}
