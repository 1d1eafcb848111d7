using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A player certificate request (JSON): in a player's passport (Player/GetPlayerCertificateRequestList)
    /// and in the club office's request list. It names the club, the player and the sport, the
    /// request's status, and whether a contract or a questionnaire (QuestionnaireId) goes with it.
    /// </summary>
    public class PlayerCertificateRequestModel
    {
        public int Id { get; set; }
        public ClubModel Club { get; set; }
        public string ClubName { get; set; }
        public string PlayerName { get; set; }
        public DateTime PlayerBirthdate { get; set; }
        public int SportId { get; set; }
        public string SportName { get; set; }
        public string StatusName { get; set; }
        public DateTime Created { get; set; }
        public bool IsProcessed { get; set; }
        public bool HasPlayerContract { get; set; }
        public bool HasQuestionnaire { get; set; }
        public int QuestionnaireId { get; set; }
    }
}
