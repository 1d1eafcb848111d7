// Plain Android stand-in (stubs/): property animators. Nothing draws: a started animator waits
// its delay and duration in the main looper's queue, then sets the end value (telling its update
// listeners once) and tells its listeners it ended.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Animation
{
    public abstract partial class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        public virtual long Duration { get; set; } = 300;

        public virtual long StartDelay { get; set; }

        public ITimeInterpolator Interpolator { get; private set; }

        public virtual bool IsRunning { get; protected set; }

        /// <summary>
        /// IsStarted equals IsRunning here, and both are true from Start on; in Android, isRunning
        /// stays false during the start delay while isStarted is already true.
        /// </summary>
        public bool IsStarted => IsRunning;

        public IList<IAnimatorListener> Listeners => listeners;

        public event EventHandler AnimationStart;

        public event EventHandler AnimationEnd;

        public event EventHandler AnimationCancel;

        public virtual Animator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public virtual void SetInterpolator(ITimeInterpolator value) => Interpolator = value;

        public virtual void SetTarget(Java.Lang.Object target) => Target = target;

        public Java.Lang.Object Target { get; private set; }

        public void AddListener(IAnimatorListener listener)
        {
            if (listener != null)
                listeners.Add(listener);
        }

        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);

        public void RemoveAllListeners() => listeners.Clear();

        long run;

        public virtual void Start()
        {
            var token = ++run;
            IsRunning = true;
            foreach (var l in listeners.ToArray())
                l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                if (token != run || !IsRunning)
                    return;
                End();
            }, StartDelay + Duration);
        }

        /// <summary>Sets the end values; the step every animator takes when it ends.</summary>
        protected virtual void ApplyEnd() { }

        public virtual void End()
        {
            // End on an animator that is not running does nothing in this stub; Android's
            // ValueAnimator.end starts it first, still jumps to the end values and notifies the
            // listeners.
            if (!IsRunning)
                return;
            IsRunning = false;
            ApplyEnd();
            foreach (var l in listeners.ToArray())
                l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            foreach (var l in listeners.ToArray())
                l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray())
                l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public partial interface IAnimatorListener : Android.Runtime.IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public abstract partial class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
        public virtual void OnAnimationStart(Animator animation) { }
    }

    public partial interface ITimeInterpolator : Android.Runtime.IJavaObject
    {
        float GetInterpolation(float input);
    }

    public partial class ValueAnimator : Animator
    {
        protected object[] Values { get; set; } = Array.Empty<object>();

        public object AnimatedValue { get; private set; }

        public float AnimatedFraction { get; private set; }

        /// <summary>
        /// RepeatCount is stored but never read, so an animator here always ends once; Android
        /// replays it that many more times.
        /// </summary>
        public int RepeatCount { get; set; }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public static ValueAnimator OfInt(params int[] values)
            => new ValueAnimator { Values = values.Cast<object>().ToArray(), AnimatedValue = values.FirstOrDefault() };

        public static ValueAnimator OfFloat(params float[] values)
            => new ValueAnimator { Values = values.Cast<object>().ToArray(), AnimatedValue = values.FirstOrDefault() };

        public new ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        protected override void ApplyEnd()
        {
            AnimatedFraction = 1f;
            if (Values.Length > 0)
                AnimatedValue = Values[Values.Length - 1];
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        public partial class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }

            public ValueAnimator Animation { get; }
        }
    }

    public sealed partial class ObjectAnimator : ValueAnimator
    {
        public string PropertyName { get; private set; }

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            var animator = new ObjectAnimator { PropertyName = propertyName };
            animator.SetTarget(target);
            animator.Update += (s, e) => animator.SetOnTarget(animator.AnimatedValue);
            animator.Values = values.Cast<object>().ToArray();
            return animator;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            var animator = new ObjectAnimator { PropertyName = propertyName };
            animator.SetTarget(target);
            animator.Update += (s, e) => animator.SetOnTarget(animator.AnimatedValue);
            animator.Values = values.Cast<object>().ToArray();
            return animator;
        }

        void SetOnTarget(object value)
        {
            var property = Target?.GetType().GetProperty(char.ToUpperInvariant(PropertyName[0]) + PropertyName.Substring(1));
            if (property != null && property.CanWrite && property.PropertyType == value?.GetType())
                property.SetValue(Target, value);
        }
    }

    /// <summary>Animators played together or one after the other.</summary>
    public sealed partial class AnimatorSet : Animator
    {
        public List<Animator> ChildAnimations { get; } = new List<Animator>();

        /// <summary>
        /// Both methods only append to ChildAnimations, so this stub keeps neither the together nor
        /// the sequential ordering Android gives them.
        /// </summary>
        public void PlayTogether(params Animator[] items) => ChildAnimations.AddRange(items);

        public void PlaySequentially(params Animator[] items) => ChildAnimations.AddRange(items);

        public new AnimatorSet SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public override void SetTarget(Java.Lang.Object target)
        {
            base.SetTarget(target);
            foreach (var child in ChildAnimations)
                child.SetTarget(target);
        }

        /// <summary>
        /// Children start only when the set itself ends, after the set's own delay and duration,
        /// and each is started and ended at once; Android runs them during the set on their own
        /// timing.
        /// </summary>
        protected override void ApplyEnd()
        {
            foreach (var child in ChildAnimations)
            {
                child.Start();
                child.End();
            }
        }
    }

    /// <summary>Reads an animator resource: a set of object animators (property, from, to, duration, start offset).</summary>
    public partial class AnimatorInflater : Java.Lang.Object
    {
        public static Animator LoadAnimator(Android.Content.Context context, int id)
        {
            var set = new AnimatorSet();
            var name = Android.Content.Res.ResourceTable.GetName("anim", id);
            using var stream = name == null ? null : Android.Content.Res.ResourceTable.Open("anim/" + name + ".xml");
            if (stream == null)
                return set;
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            foreach (var e in System.Xml.Linq.XElement.Load(stream).Elements("objectAnimator"))
            {
                var animator = ObjectAnimator.OfFloat(null, (string)e.Attribute(android + "propertyName"),
                    float.Parse((string)e.Attribute(android + "valueFrom") ?? "0", culture), float.Parse((string)e.Attribute(android + "valueTo") ?? "0", culture));
                animator.SetDuration(long.Parse((string)e.Attribute(android + "duration") ?? "300", culture));
                animator.StartDelay = long.Parse((string)e.Attribute(android + "startOffset") ?? "0", culture);
                set.ChildAnimations.Add(animator);
            }
            return set;
        }
    }
}
