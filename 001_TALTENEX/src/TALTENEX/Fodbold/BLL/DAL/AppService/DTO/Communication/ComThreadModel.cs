/*
 * Carries what is needed to start a thread with a union: sender, first message text and an
 * optional ImageStream attachment.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication
{
	public class ComThreadModel
	{
		public decimal PersonId { get; set; }
		public string MessageText { get; set; }
		public int UnionId { get; set; }
		public ImageStream ImageStream { get; set; }
	}
}
