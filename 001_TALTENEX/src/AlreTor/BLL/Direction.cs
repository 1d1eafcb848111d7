namespace AlreTor.BLL
{
    /// <summary>
    /// The vertical way a scroll or swipe goes; Undefined (0) is no movement yet.
    /// </summary>
    public enum Direction
    {
        Undefined,
        Up,
        Down
    }
}
