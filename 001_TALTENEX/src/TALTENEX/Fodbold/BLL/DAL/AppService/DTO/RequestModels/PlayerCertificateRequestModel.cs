/*
 * Request body holding a list of questionnaire answers and a free Remark; each answer carries a
 * question id, a chosen answer id and optional free text.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels
{
	public class PlayerCertificateRequestModel
	{
		public List<QuestionnaireAnswerModel> QuestionAnswerList { get; set; }
		public string Remark { get; set; }
	}

	public class QuestionnaireAnswerModel
	{
		public int QuestionId { get; set; }
		public int QuestionAnswerId { get; set; }
		public string FreeText { get; set; }
	}
}
