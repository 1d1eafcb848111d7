namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// Layout parameter shorthands: the special sizes (fill the parent, wrap the content), and
    /// activating constraints.
    /// </summary>
    public static class LP
    {
        public const int MatchParent = Android.Views.ViewGroup.LayoutParams.MatchParent;

        public const int WrapContent = Android.Views.ViewGroup.LayoutParams.WrapContent;

        public static void Activate(params ANLayoutConstraint[] constraints) => ANLayoutConstraints.Activate(constraints);
    }
}
