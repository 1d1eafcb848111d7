namespace AlreTor.BLL.Media
{
    /// <summary>
    /// What a video view shows first: a still image, the inline video, or the native player.
    /// </summary>
    public enum VideoDisplayMode
    {
        Image,
        Video,
        Player
    }
}
