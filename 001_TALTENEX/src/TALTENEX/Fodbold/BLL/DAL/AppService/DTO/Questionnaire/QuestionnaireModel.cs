/*
 * Texts of a questionnaire identified by Id: intro, response, button and trigger text.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire
{
    public class QuestionnaireModel
    {
        public int Id { get; set; }
        public string IntroText { get; set; }
		public string ResponseText { get; set; }
        public string ButtonText { get; set; }
        public string TriggerText { get; set; }
    }
}
