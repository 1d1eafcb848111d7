namespace AlreTor.BLL
{
    /// <summary>
    /// Alignment of text inside its label. FillWidth stretches the label over the available width.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center,
        Right,
        VerticalCenter,
        FillWidth
    }
}
