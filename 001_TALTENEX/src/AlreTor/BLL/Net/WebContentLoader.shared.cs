/*
 * Shared part of WebContentLoader, configured through fluent setters. Start waits until items
 * whose ContentHeight is still 0 have been measured.
 */
using ReactiveUI;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AlreTor.BLL.Net
{
	public partial class WebContentLoader
	{
		public async Task<System.Reactive.Unit> Start()
		{
			// Note, ios only for now
			if (Global.AppPlatform == Platform.Android)
            {
				return System.Reactive.Unit.Default;
			}

			if (_items.NullOrEmpty())
			{
				return System.Reactive.Unit.Default;
			}

			// Are there any web content-elements that needs dimensinos
			var needMeasuring = _items.Count(x => x.ContentHeight == 0);

			// With heights 0, 120 and 0, needMeasuring is 2 and measuring starts on iOS; on other
			// platforms BeginMeasureHtmlDimensions returns false, so Start returns at once.
			if (needMeasuring > 0 && BeginMeasureHtmlDimensions())
            {
				_isProcessing = true;

				// Polls on a pool thread until _isProcessing is cleared, sleeping the configured
				// interval on each pass, so Start completes only after the flag is reset.
				await Task.Run(()=> 
				{
					while(_isProcessing)
                    {
						Thread.Sleep(SSLib.AppResources.GetUIInteractionWaitingLoopThreadSleepDurationMS());
                    }
				});
			}

			return System.Reactive.Unit.Default;
		}

		private bool BeginMeasureHtmlDimensions()
		{
			if (Global.AppPlatform.IsIOS())
            {
				BeginMeasureHtmlDimensionsPlatform();
				return true;
			}

			return false;
		}

		partial void BeginMeasureHtmlDimensionsPlatform();


		public WebContentLoader SetMeasuringWidth(int width)
        {
			HtmlDimensionsMeasuringWidth = width;

			return this;
		}

		public WebContentLoader SetWebContentItems(WebContent[] items)
        {
			_items = items;

			return this;
		}

		/// <summary>
		/// Copies the list into an array; a null list throws.
		/// </summary>
		public WebContentLoader SetWebContentItems(List<WebContent> items)
        {
			return SetWebContentItems(items.ToArray());
		}
	}
}
