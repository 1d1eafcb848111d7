/*
 * Tile configuration for a sponsor banner. It holds the sponsor info, banners that are already
 * loaded, the banner height and background style, and two callbacks that suspend and resume banner
 * requests.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class SponsorTileConfiguration : ListItemTileConfiguration
	{
		public SponsorTileConfiguration(TileIdentifier identifier) : base(identifier) { }
        public Sponsor.SponsorInfo SponsorInfo { get; set; }
		public List<SponsorViewModel.SponsorBannerModel> PreloadedBanners { get; set; }
		public float BannerHeight { get; set; }
		public VisualAppearance BackgroundColorStyle { get; set; }
		/// <summary>
		/// Both actions are only stored here and stay null unless the code that creates the tile
		/// assigns them.
		/// </summary>
		public Action SuspendBannerRequest { get; set; }
		public Action ResumeBannerRequest { get; set; }
	}    
}
