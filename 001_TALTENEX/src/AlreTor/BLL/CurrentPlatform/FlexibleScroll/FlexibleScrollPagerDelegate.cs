/*
 * Receives page-change notifications from a pager and relays them as events. PageWillChange
 * forwards the next and previous indexes. PageDidChange clears Global.StickyFocusControlID before
 * raising OnPageDidChange with the new index. The dragging and animation hooks are empty virtual
 * methods for subclasses.
 */
using System;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform.FlexibleScroll
{
    public class FlexibleScrollPagerDelegate
    {
        public event EventHandler<(int nextIndex, int previousIndex)> OnPageWillChange;

        public event EventHandler<int> OnPageDidChange;

        public virtual void PageWillChange(Fragment fragment, int nextIndex, int previousIndex)
        {
            OnPageWillChange?.Invoke(this, (nextIndex, previousIndex));
        }

        public virtual void PageDidChange(Fragment fragment, int index)
        {
            Global.StickyFocusControlID = null;
            OnPageDidChange?.Invoke(this, index);
        }

        public virtual void PageDidBeginDragging(int atIndex)
        {

        }

        public virtual void PageDidFinishAnimating(int atIndex)
        {

        }
    }
}
