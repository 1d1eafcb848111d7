// Names of the app's bundled images, for ImageReference and icon resources.
namespace TALTENEX.Fodbold.BLL
{
    public static class EmbeddedResourceImageInventory
    {
        public static class ImageName
        {
            public const string Checkbox_Checked_30 = "Checkbox_Checked_30";
            public const string Checkbox_Unchecked_30 = "Checkbox_Unchecked_30";
            public const string MO_Calendar_80 = "MO_Calendar_80";
            public const string Notification_80 = "Notification_80";
        }
    }
}
