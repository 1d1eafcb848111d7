/*
 * Dialog configuration for requesting a club assignment. It holds the club, the assignments to
 * choose from and the chosen one, the info paragraphs, and a callback that receives a bool when
 * submission ends.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.Text;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public class ClubAssignmentRequestViewInteraction : FootballDialogViewInteraction
{
    public ClubModel Club { get; set; }
    public Assignment[] SelectableAssignments {  get; set; }
    public Assignment SelectedAssignment { get; set; }
    public bool ForceShowSelectAssignment { get; set; }
    public TextParagraph[] InfoTextParagraphs { get; set; }
    public Action<bool> SubmissionDidEnd { get; set; }

    public ClubAssignmentRequestViewInteraction() { }
}
