namespace AlreTor.BLL
{
    /// <summary>
    /// The edge of a list row a swipe reveals its actions from.
    /// </summary>
    public enum ContextualSwipeSide
    {
        Leading,
        Trailing
    }
}
