/*
 * Base for dialog configurations. DialogTitle is stored in the inherited ViewTitle, and
 * CloseDialogRequest is the action used to ask the dialog to close.
 */
using AlreTor.BLL.RxUI;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public abstract class FootballDialogViewInteraction : RxViewInteractionConfiguration
{
    public string DialogTitle
    {
        get => ViewTitle;
        set => ViewTitle = value;
    }

    public Action CloseDialogRequest { get; set; }
}
