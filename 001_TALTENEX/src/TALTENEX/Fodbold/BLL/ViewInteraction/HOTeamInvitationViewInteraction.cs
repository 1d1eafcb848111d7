/*
 * Dialog configuration for inviting a team contact who is not yet registered in the club. It holds
 * the assignment choice, the email and comment inputs, and the submit and progress callbacks.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
namespace TALTENEX.Fodbold.BLL.ViewInteraction;

public class HOTeamInvitationViewInteraction : FootballDialogViewInteraction
{
    public List<Assignment> TeamAssignments { get; set; }
    public int TeamAssignmentId { get; set; }
    public string CommentInputText { get; set; }
    /// <summary>
    /// Computed on each read and always returns the same fixed Danish info and help texts.
    /// </summary>
    public (string info, string help) InfoBoxText => (info: "Her har du mulighed for at invitere en holdkontakt, som ikke i forvejen er oprettet i klubben.", help: "Hvis personen allerede er oprettet i klubben, bedes du gå til fanen ’Trænerteam’ på Mit TALTENEX. Herfra kan du fremsøge og tilføje eksisterende personer fra klubben.");

    public string EmailInputText { get; set; }
    /// <summary>
    /// Receives this instance itself, so the submitter reads the entered email, comment and
    /// TeamAssignmentId from it.
    /// </summary>
    public Action<HOTeamInvitationViewInteraction> SubmitAction { get; set; }

    public Action SubmissionWillBegin { get; set; }
    public Action SubmissionDidEnd { get; set; }
    
    public HOTeamInvitationViewInteraction() { }
}
