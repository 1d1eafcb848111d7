/*
 * A dialog interaction subclass of FootballDialogViewInteraction that adds only a settable
 * ButtonGroupConfiguration and no behavior of its own.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.Dialogs;

public class FootballDialogViewInteractionTest : ViewInteraction.FootballDialogViewInteraction
{
	public ButtonGroupConfiguration ButtonGroupConfig { get; set; }

	public FootballDialogViewInteractionTest()
	{
	}
}
