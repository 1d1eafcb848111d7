// The direction of a page change: forward to a new page, backward to the previous one.
namespace AlreTor.BLL
{
    public enum NavigationDirection
    {
        Forward,
        Backward
    }
}
