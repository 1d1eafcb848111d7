using System.Collections.Generic;

namespace AlreTor.BLL.Notification;

/// <summary>
/// The platform's side of notifications: showing them and acting on the user's responses. The
/// base does nothing; the app's delegate overrides what it handles.
/// </summary>
public class SSNotificationCenterDelegate
{
    /// <summary>
    /// Shows a notification that arrived while the app runs.
    /// </summary>
    public virtual void HandleNotification(string notificationKey, string message, string title, params KeyValuePair<string, string>[] args) { }

    /// <summary>
    /// Keeps a response that arrived before the app could act on it (e.g. during start).
    /// </summary>
    public virtual void QueueNotificationResponseAction(SSNotificationResponse response) { }

    /// <summary>
    /// Acts on a queued response, if any.
    /// </summary>
    public virtual void DequeueNotificationResponseActionIfNeeded() { }

    /// <summary>
    /// Opens the url a response forwards to.
    /// </summary>
    public virtual void HandleNotificationResponseForwardUrlAction(string url) { }

    public virtual void HandleNotificationResponseAction(SSNotificationResponse response) { }

    /// <summary>
    /// A deep link the notification center did not handle itself.
    /// </summary>
    public virtual void InvokeDeepLinkDelegated(SSDeepLink deepLink) { }
}
