/*
 * Configuration for showing the message center composer, with callbacks invoked around its
 * dismissal.
 */
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public class MessageCenterComposerViewInteraction : RxViewInteractionConfiguration
{
    public MessageCenterComposerConfiguration ComposerConfiguration { get; set; }
    public Action WillDismissComposer { get; set; }
    public Action DidDismissComposer { get; set; }
}
