using AndroidX.ConstraintLayout.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// A constraint set that knows whether it holds edits not yet applied to its layout.
    /// </summary>
    public class SSConstraintSet : ConstraintSet
    {
        public bool IsDirty { get; set; }

        public override void ApplyTo(ConstraintLayout constraintLayout)
        {
            base.ApplyTo(constraintLayout);
            IsDirty = false;
        }
    }
}
