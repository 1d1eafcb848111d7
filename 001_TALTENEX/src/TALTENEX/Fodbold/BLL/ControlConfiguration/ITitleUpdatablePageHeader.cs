/*
 * Header contract: replace the title, or the title and a summary.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration {

	public interface ITitleUpdatablePageHeader {

		void UpdateTitle(string title);
		void UpdateTitle(string title, string summary);

	}

}
