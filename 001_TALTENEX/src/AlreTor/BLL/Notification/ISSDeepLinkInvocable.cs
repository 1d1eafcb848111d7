/*
 * Contract that pairs a settable deep-link identifier with an invoke method returning a bool.
 */
namespace AlreTor.BLL.Notification;

public interface ISSDeepLinkInvocable
{
    string DeepLinkInvocableIdentifier { get; set; }

    bool DeepLinkInvoke();
}
