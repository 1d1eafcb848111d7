namespace TALTENEX.Fodbold.BLL {

    /// <summary>
    /// Defines the color of the AsyncDisplayView's ActivityIndicator
    /// </summary>
    public enum ActivityIndicatorColor { Black, White, }

}
