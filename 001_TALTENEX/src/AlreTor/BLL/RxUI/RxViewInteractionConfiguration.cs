using System;

namespace AlreTor.BLL.RxUI
{
	public abstract class RxViewInteractionConfiguration
	{
		public string ViewTitle { get; set; }

		public string ViewSubtitle { get; set; }

		public float? ViewSubtitleFontSize { get; set; }

		public string PresentedCloseButtonText { get; set; }

		/// <summary>
		/// Paired with PresentedCloseButtonText to control the close button of a presented page.
		/// </summary>
		public PresentedPageCloseButtonMode PresentedCloseButtonMode { get; set; }

		public object Data { get; set; }

		/// <summary>
		/// When having completed a view model operation that should exit the view of the given view interaction config, set this configuration's IsHandled to true,
		/// and the view can then check for this and exit automatically.
		/// </summary>
		public bool IsHandled { get; set; } = false;

		public Action Exit { get; set; }

		/// <summary>
		/// Like Exit, but takes an action that the view can run after leaving.
		/// </summary>
		public Action<Action> ExitWithCallback { get; set; }

		public Action Save { get; set; }

		public Action Reset { get; set; }

		public Action<object> UpdateView { get; set; }

		/// <summary>
		/// Null by default, meaning no provider id is set.
		/// </summary>
		public string UnderlyingViewModelProviderId { get; set; } = null;
	}
}
