using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// A relative layout rule for a child: a verb about the parent, or a rule with the id of the
    /// sibling it refers to.
    /// </summary>
    public class LayoutRuleInfo
    {
        public LayoutRuleInfo(LayoutRules rule)
        {
            Rule = rule;
        }

        public LayoutRuleInfo(LayoutRules rule, int anchor)
        {
            Rule = rule;
            Anchor = anchor;
        }

        public LayoutRuleInfo(LayoutRules rule, View anchor) : this(rule, anchor.Id) { }

        public LayoutRules Rule { get; }

        public int? Anchor { get; }
    }
}
