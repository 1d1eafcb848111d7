using System.Collections.Generic;
using System.Linq;
using Android.Transitions;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>A view group's children as a sequence, and adding children the short way.</summary>
    public static class ViewGroupExtensions
    {
        /// <summary>The direct children, in order.</summary>
        public static List<View> Children(this ViewGroup group)
            => Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToList();

        /// <summary>The first view of type T below the group (children first, then their children), or null.</summary>
        public static T FindFirstSubview<T>(this ViewGroup group) where T : View
        {
            foreach (var child in group.Children())
            {
                if (child is T match)
                    return match;
            }
            foreach (var child in group.Children())
            {
                if (child is ViewGroup childGroup && childGroup.FindFirstSubview<T>() is T match)
                    return match;
            }
            return null;
        }

        /// <summary>Adds the view just below the sibling, so it is drawn under it (at the end when the sibling is not a child).</summary>
        public static void InsertSubviewBelow(this ViewGroup group, View view, View sibling)
        {
            var index = group.IndexOfChild(sibling);
            if (index < 0)
                group.AddView(view);
            else
                group.AddView(view, index);
        }

        /// <summary>Adds the child; a constraint layout gives it an id first, as its own Add does.</summary>
        public static void Add(this ViewGroup group, View child)
        {
            if (group is Views.SSConstraintLayout constraintLayout)
                constraintLayout.AddViewWithId(child);
            else
                group.AddView(child);
        }

        public static void Add(this ViewGroup group, View child, int index)
        {
            if (group is Views.SSConstraintLayout constraintLayout)
                constraintLayout.AddViewWithId(child, index);
            else
                group.AddView(child, index);
        }

        public static void InsertSubview(this ViewGroup group, View child, int atIndex) => group.AddView(child, atIndex);

        public static void AddViews(this ViewGroup group, params View[] children)
        {
            foreach (var child in children)
                group.AddView(child);
        }

        public static void AddViews(this ViewGroup group, List<View> children) => group.AddViews(children.ToArray());

        /// <summary>
        /// Animates the layout changes made right after the call over the given time, slowing
        /// down towards the end; ended runs when the transition is over.
        /// </summary>
        /// <summary>
        /// Animates the layout changes made right after the call over the given time, speeding
        /// up towards the end; ended runs when the transition is over.
        /// </summary>
        public static void BeginDelayedAcceleratedTransition(this ViewGroup group, long durationMillis, System.Action<Transition> ended = null)
        {
            var transition = new AutoTransition();
            transition.SetDuration(durationMillis);
            transition.SetInterpolator(new Android.Views.Animations.AccelerateInterpolator());
            if (ended != null)
                transition.AddListener(new TransitionEndListener(ended));
            TransitionManager.BeginDelayedTransition(group, transition);
        }

        public static void BeginDelayedDeceleratedTransition(this ViewGroup group, long durationMillis, System.Action<Transition> ended = null)
        {
            var transition = new AutoTransition();
            transition.SetDuration(durationMillis);
            transition.SetInterpolator(new Android.Views.Animations.DecelerateInterpolator());
            if (ended != null)
                transition.AddListener(new TransitionEndListener(ended));
            TransitionManager.BeginDelayedTransition(group, transition);
        }
    }

    /// <summary>A transition listener that runs an action when the transition ends.</summary>
    public class TransitionEndListener : Java.Lang.Object, Transition.ITransitionListener
    {
        readonly System.Action<Transition> ended;

        public TransitionEndListener(System.Action<Transition> ended) { this.ended = ended; }

        public void OnTransitionEnd(Transition transition) => ended?.Invoke(transition);
        public void OnTransitionStart(Transition transition) { }
        public void OnTransitionCancel(Transition transition) { }
        public void OnTransitionPause(Transition transition) { }
        public void OnTransitionResume(Transition transition) { }
    }
}
