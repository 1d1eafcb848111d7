/*
 * One selectable answer to a question, with Id, Text and a ShowTriggerText flag.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire
{
	public class QuestionAnswerOptionModel
	{
		public int Id { get; set; }

		public string Text { get; set; }

		public bool ShowTriggerText { get; set; }
	}
}
