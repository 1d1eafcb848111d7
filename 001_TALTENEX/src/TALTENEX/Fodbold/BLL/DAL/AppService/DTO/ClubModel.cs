using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A club as the web API returns it in JSON (active clubs, player certificates, a person's
    /// club relations). KOId is the club's id in the club office system; the cooperation fields
    /// say whether its teams may be joined with other clubs' teams in a tournament.
    /// </summary>
    public class ClubModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LogoUrl { get; set; }
        public string KOId { get; set; }
        public int UnionId { get; set; }
        public SportsType SportsType { get; set; }
        public bool DisallowPracticeMatch { get; set; }
        public bool NoTeamTournamentCooperation { get; set; }
        public string NoTeamTournamentCooperationInfoText { get; set; }
    }
}
