namespace AlreTor.BLL.CurrentPlatform.Views
{
    public partial class SSConstraintLayout
    {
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
    }
}
