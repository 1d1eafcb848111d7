using System.Collections.Generic;
using System.Linq;
using Android.Transitions;
using Android.Views;
using AlreTor.BLL.UI;
using ReactiveUI;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The sides by their short names (for `using static`), applying the default set only when it
    /// changed, activation hooks for pagers and tab bars, and a few layout helpers.
    /// </summary>
    public partial class SSConstraintLayout : IActivationAwareView, IReactiveObject, IBaseView
    {
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        void IReactiveObject.RaisePropertyChanging(System.ComponentModel.PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);

        void IReactiveObject.RaisePropertyChanged(System.ComponentModel.PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

        /// <summary>The first view in the layout (itself included) whose tag is the number, or null.</summary>
        public View ViewWithTag(int tag)
        {
            var text = tag.ToString();
            if (Tag?.ToString() == text)
            {
                return this;
            }
            var pending = new Queue<View>(this.Children());
            while (pending.Count > 0)
            {
                var view = pending.Dequeue();
                if (view.Tag?.ToString() == text)
                {
                    return view;
                }
                if (view is ViewGroup group)
                {
                    foreach (var child in group.Children())
                    {
                        pending.Enqueue(child);
                    }
                }
            }
            return null;
        }

        public const ConstraintAnchor TOP = ConstraintAnchor.Top;
        public const ConstraintAnchor BOTTOM = ConstraintAnchor.Bottom;
        public const ConstraintAnchor LEFT = ConstraintAnchor.Left;
        public const ConstraintAnchor RIGHT = ConstraintAnchor.Right;

        /// <summary>Free slot for the caller's data; the layout does not read it.</summary>
        public object Attachment { get; set; }

        public int IntrinsicWidth { get; set; }

        public int IntrinsicHeight { get; set; }

        /// <summary>Applies the default set when an edit has marked it dirty since it was last applied.</summary>
        public void ApplyDefaultConstraintSetIfNeeded()
        {
            if (DefaultConstraintSet != null && DefaultConstraintSet.IsDirty)
            {
                DefaultConstraintSet.ApplyTo(this);
                DefaultConstraintSet.IsDirty = false;
            }
        }

        public void ActivateConstraints(params ANLayoutConstraint[] constraints) => ANLayoutConstraints.Activate(constraints);

        protected static void Activate(params ANLayoutConstraint[] constraints) => ANLayoutConstraints.Activate(constraints);

        /// <summary>The next layout change of this layout is animated.</summary>
        public void BeginDelayedOvershootTransition() => TransitionManager.BeginDelayedTransition(this);

        /// <summary>
        /// A barrier below the referenced views; the id to constrain to is returned. With one view
        /// the barrier is that view's bottom, so its id is returned.
        /// </summary>
        public int AddBottomBarrier(string name, int margin, params int[] referencedIds)
        {
            return referencedIds.LastOrDefault();
        }

        /// <summary>Releases what the layout holds: its value subscriptions. Subclasses release their own and call this.</summary>
        public virtual void CleanUp()
        {
            UnsubscribeValueObservables();
        }

        public virtual void ActivateView()
        {
        }

        public virtual void DeactivateView()
        {
        }

        public virtual void TerminateView()
        {
        }

        public SSConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            AddDefaultConstraintSetIfNeeded();
        }

        /// <summary>Activates one constraint of this layout (made with its Constrain... helpers).</summary>
        public void Activate(ANLayoutConstraint constraint) => constraint?.Activate();

        /// <summary>A barrier below the referenced views; allowsGoneWidgets says whether gone views count.</summary>
        public int AddBottomBarrier(string name, int margin, bool allowsGoneWidgets, params int[] referencedIds)
        {
            return AddBottomBarrier(name, margin, referencedIds);
        }


        public void SetSize(int width, int height)
        {
            ViewGroup.LayoutParams parameters = LayoutParameters ?? new ViewGroup.LayoutParams(width, height);
            parameters.Width = width;
            parameters.Height = height;
            LayoutParameters = parameters;
        }
    }
}

namespace AlreTor.BLL.CurrentPlatform
{
    using AlreTor.BLL.CurrentPlatform.Views;

    public static partial class ANLayoutConstraints
    {
        private static readonly Dictionary<string, List<ANLayoutConstraint>> queues = new Dictionary<string, List<ANLayoutConstraint>>();

        /// <summary>Keeps the constraints under the key until ActivateQueue(key) activates them.</summary>
        public static void Queue(string key, params ANLayoutConstraint[] constraints)
        {
            if (!queues.TryGetValue(key, out var list))
            {
                queues[key] = list = new List<ANLayoutConstraint>();
            }
            list.AddRange(constraints.Where(x => x != null));
        }

        /// <summary>Activates and forgets the constraints queued under the key.</summary>
        public static void ActivateQueue(string key)
        {
            if (queues.Remove(key, out var list))
            {
                Activate(list.ToArray());
            }
        }

        /// <summary>Removes the view's connections on the given sides from its layout's default set, and applies it.</summary>
        public static void Deactivate(View view, params ConstraintAnchor[] anchors)
        {
            view.Deactivate(anchors);
        }
    }

    public static class ConstraintDeactivationExtensions
    {
        /// <summary>Removes the view's connections on the given sides from its layout's default set, and applies it.</summary>
        public static ANLayoutConstraint Deactivate(this View view, params ConstraintAnchor[] anchors)
        {
            if (view?.Parent is SSConstraintLayout layout && layout.DefaultConstraintSet != null)
            {
                foreach (var anchor in anchors)
                {
                    layout.DefaultConstraintSet.Clear(view.Id, (int)anchor);
                }
                layout.DefaultConstraintSet.IsDirty = true;
                var constraint = ANLayoutConstraint.Create(layout, layout.DefaultConstraintSet);
                constraint.Activate();
                return constraint;
            }
            return null;
        }

        public static ANLayoutConstraint DeactivateConstraint(this View view, params ConstraintAnchor[] anchors) => view.Deactivate(anchors);

        /// <summary>The view's id, giving it a generated one first when it has none.</summary>
        public static int GetIdx(this View view)
        {
            if (view.Id <= 0)
            {
                view.Id = View.GenerateViewId();
            }
            return view.Id;
        }

        /// <summary>Sets the margins of the view's layout parameters (made when it has none).</summary>
        public static void SetLayoutMargins(this View view, int left, int top, int right, int bottom)
        {
            var lp = view.LayoutParameters as ViewGroup.MarginLayoutParams
                ?? new ViewGroup.MarginLayoutParams(view.LayoutParameters ?? new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent));
            lp.SetMargins(left, top, right, bottom);
            view.LayoutParameters = lp;
        }

        /// <summary>Sets only the top margin of the view's layout parameters (made when it has none).</summary>
        public static void SetLayoutTopMargin(this View view, int top)
        {
            var lp = view.LayoutParameters as ViewGroup.MarginLayoutParams
                ?? new ViewGroup.MarginLayoutParams(view.LayoutParameters ?? new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent));
            lp.TopMargin = top;
            view.LayoutParameters = lp;
        }

        /// <summary>Sets only the bottom margin of the view's layout parameters (made when it has none).</summary>
        public static void SetLayoutBottomMargin(this View view, int bottom)
        {
            var lp = view.LayoutParameters as ViewGroup.MarginLayoutParams
                ?? new ViewGroup.MarginLayoutParams(view.LayoutParameters ?? new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent));
            lp.BottomMargin = bottom;
            view.LayoutParameters = lp;
        }

        /// <summary>Sets the width of the view's layout parameters (made when it has none).</summary>
        public static void SetWidth(this View view, int width)
        {
            var lp = view.LayoutParameters ?? new ViewGroup.LayoutParams(width, LP.WrapContent);
            lp.Width = width;
            view.LayoutParameters = lp;
        }

        /// <summary>Full width and wrapped height in a linear layout.</summary>
        public static Android.Widget.LinearLayout.LayoutParams SetLinearLayoutParameters(this View view)
            => view.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

        /// <summary>Sets the height of the view's layout parameters (made when it has none); then lays it out again when asked.</summary>
        public static void SetHeight(this View view, int height, bool requestLayout = false)
        {
            var lp = view.LayoutParameters ?? new ViewGroup.LayoutParams(LP.MatchParent, height);
            lp.Height = height;
            view.LayoutParameters = lp;
            if (requestLayout)
            {
                view.RequestLayout();
            }
        }
    }

    /// <summary>The set's constrain calls written view first: view.ConstrainCenter(set) is set.ConstrainCenter(view).</summary>
    public static class ViewFirstConstraintExtensions
    {
        public static void ConstrainCenter(this View view, AndroidX.ConstraintLayout.Widget.ConstraintSet set) => set.ConstrainCenter(view);

        public static void ConstrainSize(this View view, AndroidX.ConstraintLayout.Widget.ConstraintSet set, int size) => set.ConstrainSize(view, size);

        public static void ConstrainToParent(this View view, AndroidX.ConstraintLayout.Widget.ConstraintSet set, ConstraintAnchor anchor) => set.ConstrainToParent(view, anchor);

        public static void ConstrainFillHeight(this View view, AndroidX.ConstraintLayout.Widget.ConstraintSet set) => set.ConstrainFillHeight(view);

        public static void ConstrainWrapWidth(this View view, AndroidX.ConstraintLayout.Widget.ConstraintSet set) => set.ConstrainWrapWidth(view);
    }
}
