// Plain Android stand-in (stubs/): view animations and interpolators. Nothing draws: a started
// animation waits its duration in the main looper's queue, then applies its end state once and
// tells its listener it ended (an infinitely repeating one never ends).
using System;

namespace Android.Views.Animations
{
    public abstract partial class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public long Duration { get; set; }

        public long StartOffset { get; set; }

        public int RepeatCount { get; set; }

        public bool FillAfter { get; set; }

        public bool FillEnabled { get; set; }

        public bool FillBefore { get; set; } = true;

        public IInterpolator Interpolator { get; set; }

        public bool HasStarted { get; private set; }

        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        IAnimationListener listener;

        public void SetAnimationListener(IAnimationListener listener) => this.listener = listener;

        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }

        /// <summary>
        /// Returns false; Android's base Animation returns true, and only kinds such as
        /// AlphaAnimation say false.
        /// </summary>
        public virtual bool WillChangeBounds() => false;

        /// <summary>The state at interpolated time t (0 to 1).</summary>
        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        /// <summary>
        /// Only marks the end; on Android, cancelling a started animation that has not ended also
        /// calls the listener's OnAnimationEnd.
        /// </summary>
        public virtual void Cancel() => HasEnded = true;

        internal View Target { get; set; }

        /// <summary>Starts the animation on the view it is set on (View.Animation).</summary>
        public void Start()
        {
            if (Target != null)
                StartOn(Target);
            else
                HasStarted = true;
        }

        internal void StartOn(View view)
        {
            Target = view;
            HasStarted = true;
            HasEnded = false;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            if (RepeatCount == Infinite)
                return;
            // OnAnimationRepeat is never called here, though Android calls it at each repeat; the
            // end comes once after StartOffset + Duration × (RepeatCount + 1), so 100 + 300 × 3 =
            // 1000 ms for two repeats.
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                if (HasEnded || view.Animation != this)
                    return;
                ApplyTransformation(1f, new Transformation());
                HasEnded = true;
                listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            }, StartOffset + Duration * (RepeatCount + 1));
        }

        public partial interface IAnimationListener : Android.Runtime.IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public partial class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }

            public Animation Animation { get; }
        }

        public partial class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }

            public Animation Animation { get; }
        }
    }

    public partial class Transformation : Java.Lang.Object
    {
        public float Alpha { get; set; } = 1f;
    }

    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2,
    }

    public partial class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY)
        {
            FromDegrees = fromDegrees;
            ToDegrees = toDegrees;
        }

        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
            FromDegrees = fromDegrees;
            ToDegrees = toDegrees;
        }

        public float FromDegrees { get; }

        public float ToDegrees { get; }
    }

    public partial class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
            : this(Dimension.Absolute, fromXDelta, Dimension.Absolute, toXDelta, Dimension.Absolute, fromYDelta, Dimension.Absolute, toYDelta) { }

        /// <summary>
        /// The Dimension types are dropped, so a RelativeToSelf value of 1 stays 1 rather than
        /// becoming the view's width or height as Android's Initialize makes it.
        /// </summary>
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        {
            FromX = fromXValue;
            ToX = toXValue;
            FromY = fromYValue;
            ToY = toYValue;
        }

        public float FromX { get; }

        public float ToX { get; }

        public float FromY { get; }

        public float ToY { get; }
    }

    public partial class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
            FromAlpha = fromAlpha;
            ToAlpha = toAlpha;
        }

        public float FromAlpha { get; }

        public float ToAlpha { get; }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
            => t.Alpha = FromAlpha + (ToAlpha - FromAlpha) * interpolatedTime;
    }

    public partial interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public partial class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => input;
    }

    public partial class AccelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => input * input;
    }

    public partial class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => 1f - (1f - input) * (1f - input);
    }

    public partial class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }

    public partial class OvershootInterpolator : Java.Lang.Object, IInterpolator
    {
        public OvershootInterpolator() { }

        /// <summary>
        /// The tension is ignored: GetInterpolation always uses 2, Android's default.
        /// </summary>
        public OvershootInterpolator(float tension) { }

        public float GetInterpolation(float input)
        {
            const float tension = 2f;
            var t = input - 1f;
            return t * t * ((tension + 1) * t + tension) + 1f;
        }
    }

    public partial class AnimationUtils : Java.Lang.Object
    {
        /// <summary>No animation resources are read here: a loaded animation is a plain fade that keeps the alpha.</summary>
        public static Animation LoadAnimation(Android.Content.Context context, int id) => new AlphaAnimation(1f, 1f);
    }
}
