using AlreTor.BLL.Accessibility;
using AlreTor.BLL.Drawing;
using System;
using HtmlDimensions = Microsoft.Maui.Graphics.Size;


namespace AlreTor.BLL.ControlConfiguration
{
	public class WebViewConfiguration : IControlConfiguration
	{
		public string Identifier { get; set; }
		public bool IsUIControlRenderedInForm { get; set; }
		public Action<bool> SetControlVisible { get; set; }
		public bool InitiallyHidden { get; set; }
		public AccessibilityElementInfo AccessibilityInfo { get; set; }
		public object Attachment { get; set; }
		public string Title { get; set; }
		public ColorInfo TitleTextColor { get; set; } = ColorInfo.Black;
		public WebViewSource Source { get; set; }
		/// <summary>
		/// Indiates whether the content should be editable in an editor control
		/// </summary>
		public bool IsEditable { get; set; }
		public int MinHeight { get; set; }
		/// <summary>
		/// Defaults to int.MaxValue so the height has no upper bound unless one is set; MinHeight
		/// defaults to zero.
		/// </summary>
		public int MaxHeight { get; set; } = int.MaxValue;

		/// <summary>
		/// When true all zooming in the WebView is disabled. When false zooming is determined by
		/// viewport meta tags in the web content. If there are no meta tags then zooming is possible.
		/// </summary>
		public bool DisableZooming { get; set; }
		/// <summary>
		/// Raised with the rendered HTML content size, which callers can use to fit the control
		/// between MinHeight and MaxHeight.
		/// </summary>
		public Action<HtmlDimensions> OnHtmlDimensionsChanged { get; set; }
		public Action<WebViewSource> UpdateSource { get; set; }
		public Action BeginReadHtml { get; set; }
		public Action<string> EndReadHtml { get; set; }
		public Action<string> OnJavaScriptError { get; set; }
		/// <summary>
		/// Source is the only value the constructor takes; the callbacks stay null until a caller
		/// assigns them.
		/// </summary>
		public WebViewConfiguration(WebViewSource source)
		{
			Source = source;
		}
	}
}
