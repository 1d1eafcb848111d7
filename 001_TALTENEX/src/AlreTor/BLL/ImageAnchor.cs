namespace AlreTor.BLL
{
    /// <summary>
    /// Which part of an image stays in view when it is cropped to its frame.
    /// </summary>
    public enum ImageAnchor
    {
        Top,
        Center,
        Bottom
    }
}
