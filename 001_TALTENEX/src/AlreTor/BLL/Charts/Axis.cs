/*
 * Picks one of a chart's two axes, X or Y.
 */
namespace AlreTor.BLL.Charts
{
    public enum Axis
    {
        X,
        Y
    }
}
