using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>A view group's children as a sequence, and adding children the short way.</summary>
    public static class ViewGroupExtensions
    {
        /// <summary>The direct children, in order.</summary>
        public static IEnumerable<View> Children(this ViewGroup group)
            => Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToList();

        public static void Add(this ViewGroup group, View child) => group.AddView(child);

        public static void AddViews(this ViewGroup group, params View[] children)
        {
            foreach (var child in children)
                group.AddView(child);
        }

        public static void AddViews(this ViewGroup group, List<View> children) => group.AddViews(children.ToArray());
    }
}
