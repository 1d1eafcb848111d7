// What a list adapter does when a row is dragged to another place or swiped away.
namespace AlreTor.BLL.CurrentPlatform.Data.XamarinItemTouchHelper
{
    /// <summary>The way a row was swiped.</summary>
    public enum HorizontalDirection
    {
        Left,
        Right
    }

    public interface IItemTouchHelperAdapter
    {
        /// <summary>Moves the row; false when it may not go there.</summary>
        bool OnItemMove(int fromPosition, int toPosition);

        void OnItemDismiss(int position, HorizontalDirection direction);
    }
}
