namespace AlreTor.BLL
{
    /// <summary>
    /// How a width value is meant: not given, fixed points, percent of the container, or the
    /// content's own size.
    /// </summary>
    public enum SizeMeasuring
    {
        Unspecified,
        Fixed,
        Percent,
        ContentSize
    }
}
