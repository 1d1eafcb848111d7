using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL.Notification;

/// <summary>
/// Receives deep links and notification responses for the whole app. Deep links wait in a queue
/// until BeginInvokeDeepLink (or AddDeepLink with invokeFirstDeepLink) runs the first one: the
/// app's subclass handles it in InvokeDeepLinkCentralized, else the delegate gets it.
/// </summary>
public class SSNotificationCenter
{
    private static SSNotificationCenter _current;

    private readonly List<(SSDeepLink DeepLink, bool SavePayload)> _deepLinks = new();

    public static SSNotificationCenter Current => _current ??= new SSNotificationCenter();

    public static void SetInstance(SSNotificationCenter notificationCenter)
    {
        _current = notificationCenter;
    }

    public SSNotificationCenterDelegate Delegate { get; set; } = new SSNotificationCenterDelegate();

    /// <summary>
    /// On in developer (sandbox) runs: deep links the app cannot open are reported in a dialog.
    /// </summary>
    public bool SandboxMode { get; set; }

    public List<SSNotificationCategory> Categories { get; } = new List<SSNotificationCategory>();

    /// <summary>
    /// The deep links not yet handled, first to be invoked first.
    /// </summary>
    public IReadOnlyList<SSDeepLink> PendingDeepLinks => _deepLinks.Select(x => x.DeepLink).ToList();

    /// <summary>
    /// The link of the url, or null for a url without visible characters.
    /// </summary>
    public static SSDeepLink ParseDeepLinkUrl(string url)
    {
        return url.HasVisibleCharacters() ? new SSDeepLink(url.Trim()) : null;
    }

    /// <summary>
    /// The registered category; an unknown one has no buttons.
    /// </summary>
    public SSNotificationCategory GetCategory(string identifier)
    {
        return Categories.FirstOrDefault(x => string.Equals(x.Identifier, identifier, StringComparison.OrdinalIgnoreCase))
               ?? new SSNotificationCategory { Identifier = identifier };
    }

    /// <summary>
    /// Queues the link; with invokeFirstDeepLink the first queued link is invoked at once. With
    /// savePayload a link that is not handled stays queued for the next BeginInvokeDeepLink,
    /// otherwise it is dropped.
    /// </summary>
    public void AddDeepLink(string url, bool invokeFirstDeepLink = false, bool savePayload = false)
    {
        var deepLink = ParseDeepLinkUrl(url);
        if (deepLink == null)
        {
            return;
        }
        _deepLinks.Add((deepLink, savePayload));
        if (invokeFirstDeepLink)
        {
            BeginInvokeDeepLink();
        }
    }

    /// <summary>
    /// Invokes the first queued deep link. Returns whether it was handled.
    /// </summary>
    public bool BeginInvokeDeepLink()
    {
        if (_deepLinks.Count == 0)
        {
            return false;
        }
        var (deepLink, savePayload) = _deepLinks[0];
        deepLink.CurrentState = SSDeepLink.State.Invoking;

        bool handled = InvokeDeepLinkCentralized(deepLink);
        if (!handled)
        {
            Delegate?.InvokeDeepLinkDelegated(deepLink);
            handled = deepLink.CurrentState == SSDeepLink.State.Finished;
        }

        if (handled || !savePayload)
        {
            _deepLinks.Remove((deepLink, savePayload));
        }
        if (!handled)
        {
            deepLink.CurrentState = SSDeepLink.State.Pending;
        }
        return handled;
    }

    /// <summary>
    /// The app's own routing of a deep link; returns whether it handled it. The base handles none.
    /// </summary>
    protected virtual bool InvokeDeepLinkCentralized(SSDeepLink deepLink)
    {
        return false;
    }

    /// <summary>
    /// A response whose payload has a "forwardUrl" goes to the delegate's forward-url action;
    /// every other response to its response action.
    /// </summary>
    public void HandleNotificationResponse(SSNotificationResponse response)
    {
        if (response == null)
        {
            return;
        }
        var forwardUrl = response.Payload?
            .FirstOrDefault(x => string.Equals(x.Key, "forwardUrl", StringComparison.OrdinalIgnoreCase)).Value?.ToString();
        if (forwardUrl.HasVisibleCharacters())
        {
            Delegate?.HandleNotificationResponseForwardUrlAction(forwardUrl);
        }
        else
        {
            Delegate?.HandleNotificationResponseAction(response);
        }
    }
}
