/*
 * Names two directions; Horizontal is 0, so it is the enum's default, and Vertical is 1.
 */
namespace AlreTor.BLL
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
