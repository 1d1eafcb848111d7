/*
 * Builds a test screen that shows a fixed set of video references as a list. The constructor sets
 * the title and fills Videos through SetVideos2. InitListItems then turns each entry into a
 * video-player list item, so Videos must be filled before it runs. When the view starts in
 * FlexibleController mode, a floating header and a gray content header are built once and kept in
 * PageHeaderItems. SetVideos1 is another way to fill Videos that also sets image-first display and
 * autoplay on each reference.
 */
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class SandboxVideoTestViewModel : ViewModelBase
	{
		/// <summary>
		/// Each entry pairs a platform tag with a reference. The property type gives the tuple
		/// elements no names, so readers get them as Item1 and Item2. The SetVideos methods replace
		/// the whole array rather than appending to it.
		/// </summary>
		public (string, VideoReference)[] Videos { get; set; }
		/// <summary>
		/// The title is set first because InitPageHeaderItems later reads ViewTitle for the header
		/// configuration.
		/// </summary>
		public SandboxVideoTestViewModel()
		{
			ViewTitle = "Video test";
			SetVideos2();
		}
		public override void OnAssociatedViewStart()
		{
			base.OnAssociatedViewStart();

			// The header is only created in the flexible controller page mode. In other modes
			// PageHeaderItems is left as the base class leaves it.
			if (PageMode == PageMode.FlexibleController)
				InitPageHeaderItems();
		}
		protected override void InitPageHeaderItems()
		{
			// A non-null PageHeaderItems means an earlier start already built the header, so later
			// view starts keep that first set instead of rebuilding it.
			if (PageHeaderItems != null)
				return;

			List<TileModel> pageHeaderItems = new List<TileModel>();
			// The configuration is stored on the view model and also passed as the tile's Extras,
			// so the header tile and the view model refer to the same object.
			PageHeaderConfiguration = new PageHeaderConfiguration { Title = ViewTitle };
			// The order of the Add calls sets the tile order: the floating page header comes
			// first, then the content header.
			pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = PageHeaderConfiguration });
			pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
			PageHeaderItems = pageHeaderItems;
		}
		/// <summary>
		/// Fills Videos with nine references, creating a new VideoReference for each one. Each is
		/// set to show an image first and to autoplay. The local variable is reused for every
		/// entry, but each entry holds its own object.
		/// </summary>
		void SetVideos1()
		{
			List<(string platform, VideoReference reference)> videos = new List<(string, VideoReference)>();
			VideoReference spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/nF-o4Z9lVvc");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/eecw9npSO4k");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=oqkNlEgh1w0");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=6rAnbE5GmxY");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pj240zXSsms");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=9IY9awOZbEU");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://youtu.be/lLoNO4wFPXQ");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pl3_QjyKi3k");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=SRXH9AbT280");
			spwBgDefaultClientConfigVideo.InitialDisplay = VideoDisplayMode.Image;
			spwBgDefaultClientConfigVideo.Settings.AutoPlay = true;
			videos.Add(("YT", spwBgDefaultClientConfigVideo));
			// ToArray copies the list into a new array, so Videos does not change if the local
			// list is changed later.
			Videos = videos.ToArray();
		}
		/// <summary>
		/// Fills Videos with twenty references that keep their default display settings. There are
		/// ten URLs in watch, embed and embed-with-start forms, followed by the same ten again in
		/// the same order.
		/// </summary>
		void SetVideos2()
		{
			List<(string platform, VideoReference reference)> videos = new List<(string, VideoReference)>();
			VideoReference spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=nF-o4Z9lVvc");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=oqkNlEgh1w0");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=6rAnbE5GmxY");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=SRXH9AbT280");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=hHfmwROXDAI");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/vKGiSMEE4es");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pl3_QjyKi3k");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pj240zXSsms");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/eecw9npSO4k");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/D-ZRfc1aipI?start=1473");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			// From this entry the first ten URLs repeat in order, so every video appears twice in
			// the list.
			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=nF-o4Z9lVvc");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=oqkNlEgh1w0");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=6rAnbE5GmxY");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=SRXH9AbT280");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=hHfmwROXDAI");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/vKGiSMEE4es");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pl3_QjyKi3k");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/watch?v=Pj240zXSsms");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/eecw9npSO4k");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));

			spwBgDefaultClientConfigVideo = new VideoReference(@"https://www.youtube.com/embed/D-ZRfc1aipI?start=1473");
			videos.Add(("YT", spwBgDefaultClientConfigVideo));
			Videos = videos.ToArray();
		}
		/// <summary>
		/// Builds one list item per Videos entry, in array order, so the twenty entries from
		/// SetVideos2 give twenty items. Only the reference (Item2) becomes the payload, and the
		/// platform tag is dropped.
		/// </summary>
		public void InitListItems()
		{
			List<ListItemModel> listItems = new List<ListItemModel>();
			// Click highlighting is turned off, and the background uses the same gray as the
			// content header tile.
			Videos.ForEach(x => listItems.Add(new ListItemModel { Payload = x.Item2, CellIdentifier = TileIdentifier.VideoPlayerListItem.ToString(), TileConfiguration = new VideoPlayerListItemTileConfiguration { ShowVisualClickEffect = false, CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo } }));
			// FlatListItems is replaced rather than merged, so calling this again rebuilds the
			// list from the current Videos.
			FlatListItems = listItems;
		}
	}
}
