/*
 * Holds the options for a media-picker prompt: the title, the allowed sources, an optional message
 * with its own title and button text shown before picking, and whether the result is
 * square-cropped. By default the sources are library then camera. The constructors replace that
 * list only when given one that NotNullAndAny accepts.
 */
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL.Media
{
    public class MediaPickerSettings
    {
        public string PickerTitle { get; set; } = "Vælg billede";
        public MediaPickerSource[] PickerSources { get; set; } = new[] { MediaPickerSource.Library, MediaPickerSource.Camera };

        public string PrePickUserMessage { get; set; }
        public string PrePickUserMessageTitle { get; set; } = "Info";
        public string PrePickUserMessageContinueButtonText { get; set; } = "Fortsæt";
        public bool SquareCropped { get; set; }

        public enum MediaSizeOptions
        {
            Original,
            Square
        }

        /// <summary>
        /// The same setting as SquareCropped, named by size.
        /// </summary>
        public MediaSizeOptions PickerSizeOption
        {
            // Square maps to SquareCropped being true and Original to false; both properties read
            // the same field, so they always agree.
            get => SquareCropped ? MediaSizeOptions.Square : MediaSizeOptions.Original;
            set => SquareCropped = value == MediaSizeOptions.Square;
        }

        public MediaPickerSettings()
        {
        }

        public MediaPickerSettings(params MediaPickerSource[] pickerSources)
        {
            // When NotNullAndAny rejects the array, the default Library-then-Camera list stays
            // instead of being replaced.
            if (pickerSources.NotNullAndAny())
                PickerSources = pickerSources;
        }

        public MediaPickerSettings(string prePickUserMessage, params MediaPickerSource[] pickerSources)
        {
            PrePickUserMessage = prePickUserMessage;
            if (pickerSources.NotNullAndAny())
                PickerSources = pickerSources;
        }

        public static MediaPickerSettings Default => new MediaPickerSettings();

        /// <summary>
        /// Each access returns a fresh instance, so one caller's changes never leak into another's
        /// settings.
        /// </summary>
        public static MediaPickerSettings Square => new MediaPickerSettings { SquareCropped = true };
    }
}
