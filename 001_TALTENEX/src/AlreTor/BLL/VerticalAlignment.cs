/*
 * Vertical placement of content: top, centre or bottom; Top is 0, the default.
 */
namespace AlreTor.BLL
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
