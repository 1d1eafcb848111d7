namespace AlreTor.BLL
{
    /// <summary>The side of an image or view whose size is fixed; the other follows the aspect ratio.</summary>
    public enum GeometricDimension
    {
        Width,
        Height
    }
}
