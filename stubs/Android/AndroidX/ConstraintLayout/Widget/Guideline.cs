// Plain stand-in (stubs/) for AndroidX: a guideline of a constraint layout keeps its position
// (a percent of the parent, or a distance from its start).
namespace AndroidX.ConstraintLayout.Widget
{
    public partial class Guideline : Android.Views.View
    {
        public Guideline(Android.Content.Context context) : base(context) { }

        public float GuidePercent { get; private set; } = -1f;

        public int GuideBegin { get; private set; } = -1;

        public void SetGuidelinePercent(float ratio)
        {
            GuidePercent = ratio;
            GuideBegin = -1;
        }

        public void SetGuidelineBegin(int margin)
        {
            GuideBegin = margin;
            GuidePercent = -1f;
        }
    }
}
