/*
 * Gives the measuring hook an empty body, so calling it here does nothing. Also defines the
 * configuration handed to a view for measuring, which carries the contents, the width and the
 * per-item and completion callbacks.
 */
using ReactiveUI;
using AlreTor.BLL.RxUI;
using System;

namespace AlreTor.BLL.Net
{
	public partial class WebContentLoader
	{
		public int HtmlDimensionsMeasuringWidth { get; set; }
		private WebContent[] _items;
		private bool _isProcessing;

		public event EventHandler OnComplete;

		partial void BeginMeasureHtmlDimensionsPlatform()
		{
		}

		public class MeasureHtmlDimensionsViewInteraction : RxViewInteractionConfiguration
        {
			public WebContent[] WebContents { get; set; }
			public int MeasuringWidth { get; set; }
			public Action<WebContent> OnWebContentMeasured { get; set; }
			public Action OnComplete { get; set; }
		}
    }
}
