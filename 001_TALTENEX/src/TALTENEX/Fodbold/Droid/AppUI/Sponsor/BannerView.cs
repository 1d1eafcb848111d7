using System.Collections.Generic;
using Android.Content;
using TALTENEX.Fodbold.BLL.Sponsor;
using SponsorBannerModel = TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel;

namespace TALTENEX.Fodbold.Droid.AppUI.Sponsor
{
	/// <summary>
	/// A sponsor banner placed by its caller (which sets its size); T names the kind of layout it
	/// goes into. It loads the banners of a sponsor info and shows them like BannerView2.
	/// </summary>
	public class BannerView<T> : BannerView2
	{
		/// <summary>
		/// Whether the art is loaded through a held image target; the banner shows it either way.
		/// </summary>
		public bool LoadWithPicassoTarget { get; set; }

		public BannerView(Context context) : base(context, (List<SponsorBannerModel>)null, 1f)
		{
			// The height the caller gave the banner is kept when it is shown.
			IsExpanding += (s, e) =>
			{
				if (BannerHeight == 0 && LayoutParameters != null && LayoutParameters.Height > 0)
					BannerHeight = LayoutParameters.Height;
			};
		}

		public static BannerView<T> Create(Context context, SponsorInfo sponsorInfo)
		{
			var banner = new BannerView<T>(context);
			banner.Update(sponsorInfo);
			return banner;
		}
	}
}
