namespace AlreTor.BLL
{
    /// <summary>
    /// The edge of a list row a swipe starts from: Leading shows the leading actions, Trailing the trailing ones.
    /// </summary>
    public enum ContextualSwipeSide
    {
        Leading,
        Trailing
    }
}
