namespace AlreTor.BLL
{
    /// <summary>
    /// The library's hold on the app: the resource delegate the app sets at start
    /// (SSLib.AppResources = ...) and the switches for what the Android base classes do for the app.
    /// </summary>
    public static class SSLib
    {
        /// <summary>Until the app sets its own, the library's defaults answer.</summary>
        public static AppResourceDelegate AppResources { get; set; } = new AppResourceDelegate();

        public static class Settings
        {
            /// <summary>Off: the app's root activity initialises Essentials itself.</summary>
            public static bool InitXamarinEssentialsInBase { get; set; }

            /// <summary>Off: the app's fragments register the media picker themselves.</summary>
            public static bool HandlerSSMediaPickerRegistrationInBase { get; set; }
        }
    }
}
