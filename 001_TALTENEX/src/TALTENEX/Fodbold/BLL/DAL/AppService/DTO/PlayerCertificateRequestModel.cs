namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A player certificate request shown in a player's passport (Player/GetPlayerCertificateRequestList,
    /// JSON): the club it is for and, when the club asks for one, the questionnaire to answer.
    /// </summary>
    public class PlayerCertificateRequestModel
    {
        public int Id { get; set; }
        public ClubModel Club { get; set; }
        public int QuestionnaireId { get; set; }
    }
}
