/*
 * Asks the page manager for the team formation page, passing a mode, a team card and a match that
 * are fixed at construction because their setters are private.
 */
namespace TALTENEX.Fodbold.BLL.TeamFormation {
    public class TeamFormationPageRequest : System.AppPageManager.PageRequest {
        public PageMode Mode { get; private set; }
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO TeamCard { get; private set; }
        public TALTENEX.Fodbold.BLL.Model.UnifiedMatch Match { get; private set; }
        public TALTENEX.Fodbold.BLL.ViewModels.TeamFormationViewModel.EntryPoint EntryPoint { get; private set; }

        /// <summary>
        /// EntryPoint has no constructor parameter, so every request built here starts at
        /// MatchTeamCard.
        /// </summary>
        public TeamFormationPageRequest(PageMode mode, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO teamCard, TALTENEX.Fodbold.BLL.Model.UnifiedMatch match) : base("TeamFormationPage") {
            Mode = mode;
            TeamCard = teamCard;
            Match = match;
            // Defaults
            EntryPoint = TALTENEX.Fodbold.BLL.ViewModels.TeamFormationViewModel.EntryPoint.MatchTeamCard;
        }
   }
}
