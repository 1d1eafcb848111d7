namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// The direction a layout runs in.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
