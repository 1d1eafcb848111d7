// Adds a child view to a view group, for files that import AlreTor.BLL.
using Android.Views;

namespace AlreTor.BLL
{
    public static class ViewGroupSubviewExtensions
    {
        public static void AddSubview(this ViewGroup parent, View child) => Base.UIBaseExtensions.AddSubview(parent, child);
    }
}
