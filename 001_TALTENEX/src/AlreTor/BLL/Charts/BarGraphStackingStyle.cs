namespace AlreTor.BLL.Charts
{
    /// <summary>
    /// How the bars of one category are drawn: next to each other, or in one bar.
    /// </summary>
    public enum BarGraphStackingStyle
    {
        SideBySide,
        Inline
    }
}
