using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Rejects a player certificate request, with the reason and the questionnaire answers.
    /// </summary>
    public class KOPlayerCertificateRejectModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Remark { get; set; }
        public QuestionnaireAnswerModel[] QuestionAnswerList { get; set; }
    }
}
