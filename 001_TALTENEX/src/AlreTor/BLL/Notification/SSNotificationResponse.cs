using System.Collections.Generic;

namespace AlreTor.BLL.Notification;

/// <summary>
/// The user's answer to a notification: the notification itself tapped (default action) or one of
/// its buttons (custom action, named by ActionIdentifier), with the notification's payload.
/// </summary>
public class SSNotificationResponse
{
    public const string ActionIdentifierKey = "action_identifier";

    public bool IsDefaultAction { get; set; }

    public bool IsCustomAction { get; set; }

    public Dictionary<string, object> Payload { get; set; } = new Dictionary<string, object>();

    public string NotificationCategory { get; set; }

    public SSNotificationInfo Notification { get; set; }

    private string _actionIdentifier;

    /// <summary>
    /// The tapped button; unless set, read from the payload's "action_identifier".
    /// </summary>
    public string ActionIdentifier
    {
        get => _actionIdentifier ?? (Payload != null && Payload.TryGetValue(ActionIdentifierKey, out object value) ? value?.ToString() : null);
        set => _actionIdentifier = value;
    }
}
