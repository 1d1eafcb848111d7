namespace AlreTor.BLL
{
    /// <summary>
    /// Where a child sits inside its container. Center is both HCenter and VCenter.
    /// </summary>
    public enum Alignment
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        HCenter,
        VCenter,
        Center,
        TopCenter
    }
}
