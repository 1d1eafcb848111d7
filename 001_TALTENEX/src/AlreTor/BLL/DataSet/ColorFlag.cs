namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// A colour marking of a list row, button or section header: which of the app's signal
    /// colours it takes, or None.
    /// </summary>
    public enum ColorFlag
    {
        None,
        Red,
        Orange,
        Green,
        Gray,
        LightGray
    }
}
