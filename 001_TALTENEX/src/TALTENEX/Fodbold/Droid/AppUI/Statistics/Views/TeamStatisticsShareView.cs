// The image a team's statistics are shared as: club logo, header, team and pool, the filter, the statistics and the sponsor banner.
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics
{
	/// <summary>
	/// Callers set OnRendered and then call BeginRendering. The callback fires once both remote
	/// images have loaded or failed, and a short delay has passed.
	/// </summary>
	public class TeamStatisticsShareView : SSConstraintLayout
	{
		public Action OnRendered { get; set; }

		/// <summary>
		/// Counts the image loads still outstanding. It is set to 2 before either load starts, and
		/// ImageDone decrements it.
		/// </summary>
		int _pendingImages;

		public TeamStatisticsShareView(Context context) : base(context) { }

		public void BeginRendering(string headerText, string teamName, string pool, string filterPersonName, string filterDescription, string clubLogoImagePath, Bitmap statistics, SponsorBannerDTO banner)
		{
			this.SetBackgroundColor(StyleManager.AppColor.White.Color);

			var logo = new ImageView(Context);
			AddViewWithId(logo);

			var header = NewLabel(headerText);
			var team = NewLabel(teamName);
			var poolLabel = NewLabel(pool);
			// The person name and description are joined with a space and trimmed, so a missing
			// part leaves no stray space. A null name and the description "Sæson" give " Sæson",
			// which trims to "Sæson".
			var filter = NewLabel($"{filterPersonName} {filterDescription}".Trim());

			var statisticsView = new ImageView(Context);
			statisticsView.SetAdjustViewBounds(true);
			statisticsView.SetImageBitmap(statistics);
			AddViewWithId(statisticsView);

			var bannerView = new ImageView(Context);
			bannerView.SetAdjustViewBounds(true);
			AddViewWithId(bannerView);

			// An empty frame 20 px tall under the banner, so the stacked content ends 20 px below
			// the banner.
			var hardstop = new FrameLayout(Context);
			AddViewWithId(hardstop);

			new ANLayoutConstraint[]
			{
				logo.ConstrainTop(20.Px()),
				logo.ConstrainCenterX(),
				logo.ConstrainSize(80.Px()),

				header.ConstrainTopToBottom(logo, 10.Px()),
				header.ConstrainFillWidth(20.Px()),
				header.ConstrainWrapHeight(),

				team.ConstrainTopToBottom(header, 5.Px()),
				team.ConstrainFillWidth(20.Px()),
				team.ConstrainWrapHeight(),

				poolLabel.ConstrainTopToBottom(team, 5.Px()),
				poolLabel.ConstrainFillWidth(20.Px()),
				poolLabel.ConstrainWrapHeight(),

				filter.ConstrainTopToBottom(poolLabel, 5.Px()),
				filter.ConstrainFillWidth(20.Px()),
				filter.ConstrainWrapHeight(),

				statisticsView.ConstrainTopToBottom(filter, 10.Px()),
				statisticsView.ConstrainFillWidth(),
				statisticsView.ConstrainWrapHeight(),

				bannerView.ConstrainTopToBottom(statisticsView, 10.Px()),
				bannerView.ConstrainFillWidth(20.Px()),
				bannerView.ConstrainWrapHeight(),

				hardstop.ConstrainTopToBottom(bannerView),
				hardstop.ConstrainFillWidth(),
				hardstop.ConstrainHeight(20.Px())
			}.Activate();

			// Rendering is done when both images are loaded or failed.
			_pendingImages = 2;
			// Both loads start even if the first one finishes immediately. With no logo path and
			// no banner, two immediate ImageDone calls take the count from 2 to 1 to 0 and fire
			// OnRendered.
			Load(logo, clubLogoImagePath);
			Load(bannerView, banner?.ImageUrl);
		}

		FDKLabel NewLabel(string text)
		{
			var label = LabelFactory.Create(Context, GravityFlags.CenterHorizontal, true);
			label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			// A null text becomes an empty label rather than null.
			label.Text = text ?? "";
			AddViewWithId(label);
			return label;
		}

		void Load(ImageView view, string url)
		{
			// A blank or missing URL counts as done at once. The success and error callbacks both
			// call ImageDone, so a failed download still lets rendering finish.
			if (url.HasVisibleCharacters())
				view.LoadFromUriCached(Context, url.ToUri(), true, ImageView.ScaleType.FitCenter, () => ImageDone(), e => ImageDone());
			else
				ImageDone();
		}

		/// <summary>
		/// Only the call that brings the count to zero goes on to the delay and the callback.
		/// </summary>
		async void ImageDone()
		{
			if (--_pendingImages > 0)
				return;

			// Gives the images time to draw before the view is captured.
			await Task.Delay(100);

			OnRendered?.Invoke();
			// Clearing the callback makes it fire at most once, even if ImageDone runs again and
			// the count drops below zero.
			OnRendered = null;
		}
	}
}
