namespace AlreTor.BLL.Media
{
    public enum MediaPickerSource
    {
        Camera,
        Library
    }
}
