namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// Names of the app's bundled image resources, for SetIconBundleResource and the like.
    /// </summary>
    public static partial class R
    {
        public static class Images
        {
            public const string CreditCardPlus_80 = "CreditCardPlus_80";
        }
    }
}
