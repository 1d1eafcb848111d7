namespace AlreTor.BLL.Notification;

/// <summary>
/// A button of a notification; Identifier comes back in the response when it is tapped.
/// </summary>
public class SSNotificationAction
{
    public string Identifier { get; set; }

    public string Title { get; set; }
}

/// <summary>
/// The buttons a notification of the category shows.
/// </summary>
public class SSNotificationCategory
{
    public string Identifier { get; set; }

    public SSNotificationAction[] Actions { get; set; } = [];
}
