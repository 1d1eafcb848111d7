/*
 * Dialog configuration for listing match team card warnings. The title is always set to the status
 * text.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public class TeamCardWarningsDialogViewInteraction : FootballDialogViewInteraction
{
    /// <summary>
    /// Holds the list passed to the constructor as is; only this class can replace it.
    /// </summary>
    public List<MatchTeamCardWarningDTO> Warnings { get; private set; }

    public TeamCardWarningsDialogViewInteraction(List<MatchTeamCardWarningDTO> warnings)
    {
        Warnings = warnings;
        DialogTitle = TXT.Status;
    }
}
