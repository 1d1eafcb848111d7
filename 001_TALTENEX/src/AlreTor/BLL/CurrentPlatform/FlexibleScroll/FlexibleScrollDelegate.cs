using Android.Views;
using AndroidX.Fragment.App;

namespace AlreTor.BLL.CurrentPlatform.FlexibleScroll
{
    /// <summary>
    /// Flexible scroll delegate. This allows the container controlling <see cref="FlexibleScroll"/> to control specific actions.
    /// </summary>
    public class FlexibleScrollDelegate
    {
        /// <summary>
        /// Declares no members of its own, only this parameterless constructor.
        /// </summary>
        public FlexibleScrollDelegate()
        {
        }
    }
}
