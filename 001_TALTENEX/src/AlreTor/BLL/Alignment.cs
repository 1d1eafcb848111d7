namespace AlreTor.BLL
{
    /// <summary>
    /// Where a child sits inside its container; flags, combined with |. Center is both HCenter and
    /// VCenter.
    /// </summary>
    [System.Flags]
    public enum Alignment
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        HCenter = 16,
        VCenter = 32,
        Center = HCenter | VCenter,
        TopCenter = Top | HCenter
    }
}
