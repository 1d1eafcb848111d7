using Android.Content;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary> 
    /// This class is a base-class for UI-components that needs 'Selected state' as described here.
    /// http://stackoverflow.com/questions/4343203/how-do-i-set-the-focused-state-for-an-android-view-programmatically
    /// </summary>
    public class ToggleableView : RelativeLayout
    {
        /// <summary>
        /// Gets/Sets selected state 
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // Every assignment calls ShowSelected, even when the value is unchanged.
                ShowSelected(value);
            }
        }

        public bool IsToggleable { get; set; } = true;

        private bool selected = false;

        public ToggleableView(Context context)
            : base(context)
        {

        }

        private void ShowPressed(bool pressed)
        {
            if (pressed)
            {
                // Selected's setter already calls ShowSelected, so a press shows the new state
                // twice.
                Selected = !Selected;
                ShowSelected(Selected);
            }
        }

        /// <summary>
        /// Shows the selected state.
        /// </summary>
        /// <param name="selected">true to show selected, false to show normal</param>
        public virtual void ShowSelected(bool selected)
        {

        }
    }
}
