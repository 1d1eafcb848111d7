/*
 * Names image resources by string for checkbox, radio button and placeholder images.
 * StyleManager.String.Image returns the same strings as ImageResource's ClubDummy and
 * ProfileDummy, so both ways of asking give the same name.
 */
namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        public class ImageResource
        {
            public static string CheckboxUnchecked => "Checkbox_Unchecked_30";
            public static string CheckboxChecked => "Checkbox_Checked_30";

            public static string RadioButtonUnchecked => "RadioButtonUnchecked_30";
            public static string RadioButtonChecked => "RadioButtonChecked_30";

            public static string ProfileDummy => "ProfileImageDummy";

            public static string ClubDummy => "ClubLogoDummy";
        }

        /// <summary>
        /// Resource names by kind, for the callers that name them as StyleManager.String.Image.
        /// </summary>
        public static class String
        {
            /// <summary>
            /// Inside StyleManager the simple name String refers to the enclosing String class, so
            /// System.String must be written out in full or as the string keyword there.
            /// </summary>
            public static class Image
            {
                public static string ClubLogoDummy => ImageResource.ClubDummy;

                public static string ProfileImageDummy => ImageResource.ProfileDummy;
            }
        }
    }
}
