namespace AlreTor.BLL
{
    /// <summary>
    /// The part of an image that stays in view when it is cropped to its frame.
    /// </summary>
    public enum ImageAnchor
    {
        Top,
        Center,
        Bottom
    }
}
