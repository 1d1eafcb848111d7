/*
 * A list tile that hosts a BannerView2 for a sponsor entry. It uses the configuration's preloaded
 * banners when there are any, and otherwise loads a banner by sponsor type. It also links the
 * banner's suspend and resume to callbacks on the configuration.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;
using Android.Views;
using Android.Widget;
using Color = Android.Graphics.Color;
using BackgroundColorStyle = AlreTor.BLL.VisualAppearance;

namespace TALTENEX.Fodbold.Droid.AppUI.Sponsor
{
	public class SponsorListItemTileView : ListItemTileView
	{
		public BannerView2 BannerView { get; private set; }

		public SponsorListItemTileView(
			Context context,
			SponsorTileConfiguration configuration)
			: base(
				context,
				configuration)
		{
			this.EstimatedCellViewHeight = 0;
			// A BannerHeight of zero is treated as unset and replaced by the 55 default.
			if (configuration.BannerHeight == 0)
			{
				configuration.BannerHeight = 55f;
			}
		}

		protected override void InitTile()
		{
			var config = (SponsorTileConfiguration)this.Configuration!;
			// The 55 default is applied again here because a load failure below writes 0 back into
			// the same configuration; a later InitTile would then restore 55.
			if (config.BannerHeight == 0)
			{
				config.BannerHeight = 55f;
			}

			// The Light style gets white at alpha 64 (about 25% opacity), and every other style
			// gets black at the same alpha.
			var col = config.BackgroundColorStyle == BackgroundColorStyle.Light
				? new Color(255, 255, 255, 64)
				: new Color(0, 0, 0, 64);
			this.SetBackgroundColor(col);
			if (this.Configuration != null)
			{
				this.UnderlyingCellBackgroundColor = this.Configuration.CellBackgroundColor.NativeColor();
			}

			if (config.PreloadedBanners.NotNullAndAny())
			{
				BannerView = new BannerView2(
					Context,
					config.PreloadedBanners,
					0.91f);

				BannerView.BannerHeight = config.BannerHeight.Px();

				Add(BannerView);

				// InitView runs only on the preloaded path and after Add, once the banner is in
				// the tile.
				BannerView.InitView();
			}
			else
			{
				BannerView = new BannerView2(
					Context,
					config.SponsorInfo.BannerType,
					0.91f,
					config.SponsorInfo.KeyValuePairs);

				BannerView.BannerHeight = config.BannerHeight.Px();

				Add(BannerView);

				// On failure the banner collapses and the shared configuration's height drops to
				// 0, which the height-from-config code and later tiles then see.
				BannerView.LoadFailure += (s, o) =>
				{
					BannerView.Collapse();
					config.BannerHeight = 0;
				};
			
				BannerView.SetClipChildren(true);
			}

			BannerView.SetRoundedBackground(col, StyleManager.CornerRadius.ListCell);
			BannerView.SetRelativeLayoutParameters(LP.MatchParent, config.BannerHeight.Px());

			// The lambdas capture this tile, so the configuration's suspend and resume reach its
			// current BannerView; the null-conditional skips the call when BannerView is null.
			config.SuspendBannerRequest = () => BannerView?.Suspend();
			config.ResumeBannerRequest = () => BannerView?.Resume();
		}
	}
}
