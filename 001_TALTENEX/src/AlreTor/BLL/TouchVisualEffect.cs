namespace AlreTor.BLL
{
    /// <summary>
    /// The feedback a view gives while it is touched.
    /// </summary>
    public enum TouchVisualEffect
    {
        None,
        Click,
        RippleSolid,
        BothWithSelf
    }
}
