/*
 * Configuration for a text edit page: the input setup and a Save action that receives the edited
 * string.
 */
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public class TextEditPageViewInteraction : RxViewInteractionConfiguration
{
    public TextInputConfiguration InputConfiguration { get; set; }
    public Action<string> Save { get; set; }
}
