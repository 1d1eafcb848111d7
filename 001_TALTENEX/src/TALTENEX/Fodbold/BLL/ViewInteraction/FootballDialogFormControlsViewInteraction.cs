/*
 * Dialog configuration that adds nothing to the shared dialog base.
 */
namespace TALTENEX.Fodbold.BLL.ViewInteraction
{
    public class FootballDialogFormControlsViewInteraction : FootballDialogViewInteraction { }
}
