namespace AlreTor.BLL.Charts
{
    /// <summary>
    /// The kind of chart an SSChartModel describes.
    /// </summary>
    public enum Chart
    {
        Bar
    }
}
