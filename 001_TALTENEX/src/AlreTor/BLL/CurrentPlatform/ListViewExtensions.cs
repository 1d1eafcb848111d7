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

            // Only checks the top edge of the first visible child; a list scrolled down by whole
            // rows with a child at Top 0 also returns true.
            return listView.GetChildAt(0).Top == 0;
        }
    }
}
