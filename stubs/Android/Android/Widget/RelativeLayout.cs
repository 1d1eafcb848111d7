// Plain Android stand-in (stubs/): a relative layout; its layout params keep their rules.
using System.Collections.Generic;

namespace Android.Widget
{
    public partial class RelativeLayout : Android.Views.ViewGroup
    {
        public Android.Views.GravityFlags Gravity { get; private set; } = Android.Views.GravityFlags.Start | Android.Views.GravityFlags.Top;

        public void SetGravity(Android.Views.GravityFlags gravity) => Gravity = gravity;

        public RelativeLayout(Android.Content.Context context) : base(context) { }

        public RelativeLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public RelativeLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public RelativeLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public RelativeLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public void RemoveRule(LayoutRules verb) => Rules.Remove(verb);

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(LayoutParams source) : base(source) { foreach (var rule in source.Rules) Rules[rule.Key] = rule.Value; }

            /// <summary>Each rule with its anchor view id (-1, "true", for rules without one).</summary>
            public Dictionary<LayoutRules, int> Rules { get; } = new Dictionary<LayoutRules, int>();

            public void AddRule(LayoutRules verb) => Rules[verb] = -1;

            /// <summary>
            /// A subject of 0 stays in Rules as an entry in this stub, while Android stores 0 in
            /// its rules array to mean the rule is unset.
            /// </summary>
            public void AddRule(LayoutRules verb, int subject) => Rules[verb] = subject;
        }
    }
}
