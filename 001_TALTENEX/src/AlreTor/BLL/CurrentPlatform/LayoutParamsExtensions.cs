/*
 * Helpers for Android layout parameters: one gives a view new ConstraintLayout parameters, and the
 * others clear or set RelativeLayout rules. They choose between AddRule with anchor 0 and
 * RemoveRule by the device API level. SetLayoutRule goes through RemoveLayoutRule so a rule is
 * cleared before its new anchor is applied.
 */
using System;
using API = Android.Views;
using CONSTLAYOUT = AndroidX.ConstraintLayout.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class LayoutParamsExtensions
    {
        public static CONSTLAYOUT.ConstraintLayout.LayoutParams SetConstraintLayoutParameters(this API.View v, int width, int height)
        {
            // The new parameters replace whatever the view had, so earlier margins or constraints
            // are not kept; the same object is returned for further setup.
            CONSTLAYOUT.ConstraintLayout.LayoutParams p = new CONSTLAYOUT.ConstraintLayout.LayoutParams(width, height);
            v.LayoutParameters = p;
            return p;
        }

        public static void RemoveLayoutRule(this Android.Widget.RelativeLayout.LayoutParams p, Android.Widget.LayoutRules rule)
        {
            try
            {
                // RemoveRule exists only from API 17; below that, an anchor of 0 is how a rule is
                // cleared.
                if ((int)Android.OS.Build.VERSION.SdkInt < 17)
                {
                    p.AddRule(rule, 0);
                }
                else
                {
                    p.RemoveRule(rule);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public static void SetLayoutRule(this Android.Widget.RelativeLayout.LayoutParams p, Android.Widget.LayoutRules rule, int anchor)
        {
            try
            {
                p.RemoveLayoutRule(rule);
                p.AddRule(rule, anchor);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same branching as RemoveLayoutRule, with the test written as above 16, but
        /// exceptions are not caught here.
        /// </summary>
        public static void DisableRule(this Android.Widget.RelativeLayout.LayoutParams lp, Android.Widget.LayoutRules rule)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt > 16)
            {
                lp.RemoveRule(rule);
                return;
            }
            lp.AddRule(rule, 0);
        }
    }
}
