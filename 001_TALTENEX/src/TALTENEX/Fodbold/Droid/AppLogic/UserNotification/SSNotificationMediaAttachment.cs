namespace TALTENEX.Fodbold.Droid.AppLogic.UserNotification
{
    /// <summary>A picture sent with a push notification; the intent extra holds its address.</summary>
    public class SSNotificationMediaAttachment
    {
        public SSNotificationMediaAttachment(string url)
        {
            Url = url?.Trim();
        }

        /// <summary>Where the picture is fetched from.</summary>
        public string Url { get; }
    }
}
