/*
 * Carries one new message posted to an existing thread: thread Id, sending person, text and an
 * optional ImageStream attachment. PersonId is decimal here, while ThreadMessageModel uses Int64.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication
{
	public class ComThreadMessageModel
	{
		public int ThreadId { get; set; }
		public decimal PersonId { get; set; }
		public string MessageText { get; set; }
		public ImageStream ImageStream { get; set; }
	}
}
