namespace AlreTor.BLL
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
