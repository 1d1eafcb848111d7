/*
 * A question with answer type id, text, help text, required flag, optional free-text option and
 * its list of selectable answers.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire
{
	public class QuestionModel
	{
		public int Id { get; set; }

		public int AnswerTypeId {get; set;}

		public string Text { get; set; }

		public string HelpText { get; set; }

		public bool IsRequired { get; set; }

		public string FreeTextOptionText { get; set; }

		public bool HasFreeTextOption { get; set; }

		public List<QuestionAnswerOptionModel> AnswerOptionList { get; set; }
	}
}
