/*
 * Names three 2D shapes; Rect is 0, so it is the enum's default value.
 */
namespace AlreTor.BLL
{
    public enum Shape2D
    {
        Rect,
        Square,
        Circle
    }
}
