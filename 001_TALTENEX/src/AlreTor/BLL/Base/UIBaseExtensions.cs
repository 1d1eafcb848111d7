// Adds a child view to a view group (the maker's UIKit-style name for AddView).
using Android.Views;

namespace AlreTor.BLL.Base
{
    public static class UIBaseExtensions
    {
        public static void AddSubview(this ViewGroup parent, View child) => parent.AddView(child);
    }
}
