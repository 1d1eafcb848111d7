namespace AlreTor.BLL.Media
{
    public enum MediaType
    {
        Unknown,
        Image,
        Video
    }
}
