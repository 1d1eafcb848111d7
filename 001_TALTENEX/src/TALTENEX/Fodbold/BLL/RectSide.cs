namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Defines the four sides of a rectangle
    /// </summary>
    public enum RectSide { Left, Top, Right, Bottom, }

}
