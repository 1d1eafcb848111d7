namespace AlreTor.BLL.Notification;

/// <summary>
/// What a notification showed: its texts, the data it carried and the deep link it opens.
/// </summary>
public class SSNotificationInfo
{
    public string Title { get; set; }

    public string Subtitle { get; set; }

    public string Message { get; set; }

    public object Data { get; set; }

    public SSDeepLink DeepLink { get; set; }
}
