/*
 * Describes one web page to show, either as HTML text or as a URL, with an optional title,
 * subtitle and request header. Each factory method sets the source kind together with the content.
 * The Html setter rewrites the markup so that the stored HTML carries a viewport meta tag.
 */
using System;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Constants;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class WebPageViewModel : ViewModelBase
	{
		string title;
		string subtitle;
		string source;
		string html;
		string baseUrl;
		WwwSourceType sourceType;

		public string Subtitle
		{
			get => subtitle;
			set => this.RaiseAndSetIfChanged(ref subtitle, value);
		}

		public string Source
		{
			get => source;
			set => this.RaiseAndSetIfChanged(ref source, value);
		}

		public string BaseUrl
		{
			get => baseUrl;
			set => this.RaiseAndSetIfChanged(ref baseUrl, value);
		}

		public string Html
		{
			get => html;
			set
			{
				var text = value;
				// Tags are found by exact, case-sensitive text, so variants such as <HTML> or
				// <head lang=...> count as missing. There are three cases. With both <html> and
				// <head>, the viewport tag goes right after <head> unless it is already present;
				// for text starting "<html><head>", idxHead is 6, so the split is at 12. With
				// <html> alone, a new head holding the tag goes right after <html>. Otherwise the
				// whole text is wrapped in html, head and body elements.
				int idxHtml = text.IndexOf("<html>");
				bool hasHtml = idxHtml > -1;
				int idxHead = text.IndexOf("<head>");
				bool hasHead = idxHead > -1;
				int idxBody = text.IndexOf("<body>");
				bool hasBody = idxBody > -1;
				string viewportTag = "<meta name='viewport' content='initial-scale=1.0,maximum-scale=10.0'/>";

				if (hasHtml && hasHead) {
					if (!text.Contains(viewportTag)) {
						text = $"{text.Substring(0, idxHead + 6)}{viewportTag}{text.Substring(idxHead + 6)}";
					}
				} else if (hasHtml) {
					text = $"{text.Substring(0, idxHtml + 6)}{$"<head>{viewportTag}</head>"}{text.Substring(idxHtml + 6)}";
				} else {
					text = $"<html><head>{viewportTag}</head><body>{text}</body></html>";
				}
					
				// The rewritten text is what gets stored and compared, so setting the same input
				// again raises no change.
				this.RaiseAndSetIfChanged(ref html, text);
			}
		}

		public WwwSourceType SourceType
		{
			get => sourceType;
			set => this.RaiseAndSetIfChanged(ref sourceType, value);
		}

		public RequestHttpHeader[] RequestHttpHeaders { get; private set; }

		public WebPageViewModel() : base()
		{
			BaseUrl = "";
		}

		public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl)
		{
			return CreateWithHtmlText(htmlText, baseUrl, null, null);
		}

		public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl, string viewCaption)
		{
			return CreateWithHtmlText(htmlText, baseUrl, viewCaption, null);
		}

		public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl, string viewTitle, string subtitle)
		{
			return new WebPageViewModel
			{
				Html = htmlText,
				BaseUrl = baseUrl,
				SourceType = WwwSourceType.HtmlText,
				ViewTitle = viewTitle,
				Subtitle = subtitle
			};
		}

		public static WebPageViewModel CreateWithUrl(string url, string baseUrl)
		{
			return new WebPageViewModel
			{
				Source = url,
				BaseUrl = baseUrl,
				SourceType = WwwSourceType.DirectUrl
			};
		}

		public static WebPageViewModel CreateWithUrl(string url, string baseUrl, string viewTitle, string subtitle)
		{
			return new WebPageViewModel
			{
				Source = url,
				BaseUrl = baseUrl,
				SourceType = WwwSourceType.DirectUrl,
				ViewTitle = viewTitle,
				Subtitle = subtitle
			};
		}

		/// <summary>
		/// The header overloads store a one-element header array, while the other factories leave
		/// RequestHttpHeaders unset.
		/// </summary>
		public static WebPageViewModel CreateWithUrl(string url, string baseUrl, RequestHttpHeader authorizationHeader)
		{
			var result = new WebPageViewModel();
			result.Source = url;
			result.BaseUrl = baseUrl;
			result.SourceType = WwwSourceType.DirectUrl;
			result.RequestHttpHeaders = new[] { authorizationHeader };
			return result;
		}

		public static WebPageViewModel CreateWithUrl(string url, string baseUrl, string viewTitle, string subtitle, RequestHttpHeader authorizationHeader)
		{
			var result = new WebPageViewModel();
			result.Source = url;
			result.BaseUrl = baseUrl;
			result.SourceType = WwwSourceType.DirectUrl;
			result.ViewTitle = viewTitle;
			result.Subtitle = subtitle;
			result.RequestHttpHeaders = new[] { authorizationHeader };
			return result;
		}
	}
}
