namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>The direction of a swipe or scroll.</summary>
    public enum Direction
    {
        Undefined,
        Up,
        Down,
        Left,
        Right,
    }
}
