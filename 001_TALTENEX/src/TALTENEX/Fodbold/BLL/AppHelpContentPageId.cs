// The help content pages the app can open; the name is the page id sent to the service.
namespace TALTENEX.Fodbold.BLL {
	public enum AppHelpContentPageId {
		TeamStatistics
	}
}
