using System;
using Android.Animation;

namespace AlreTor.BLL.CurrentPlatform.Animation
{
    /// <summary>An animator listener that runs an action when the animation ends.</summary>
    public class AnimatorListener : Java.Lang.Object, Animator.IAnimatorListener
    {
        readonly Action<Animator> onEnd;

        public AnimatorListener(Action<Animator> onEnd)
        {
            this.onEnd = onEnd;
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation) => onEnd?.Invoke(animation);

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }
    }

    /// <summary>An animator listener adapter that runs an action when the animation ends.</summary>
    public class AnimationListenerAdapter : AnimatorListenerAdapter
    {
        readonly Action<Animator> onEnd;

        public AnimationListenerAdapter(Action<Animator> onEnd)
        {
            this.onEnd = onEnd;
        }

        public override void OnAnimationEnd(Animator animation) => onEnd?.Invoke(animation);
    }
}
