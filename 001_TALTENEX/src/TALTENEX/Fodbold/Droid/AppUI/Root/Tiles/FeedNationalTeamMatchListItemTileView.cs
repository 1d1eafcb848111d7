/*
 * Builds and fills a fixed-height feed tile for an upcoming national team match. The tile shows a
 * title, a banner with both teams over a background image, a row with the match name and date, a
 * row with the stadium, and a row of pills for tickets, a streaming channel and a TV channel. The
 * constructor sets colors and padding, AddedToSuperview fixes the content height, and InitTile
 * creates every subview and its constraints once. UpdateTile then fills them from a ListItemModel
 * whose payload is a NationalTeamMatch, and it resets pill visibility and the streaming pill's
 * right anchor on every call, so the tile can be reused for another match. The pill click handlers
 * read the URL fields at click time, so they act on whatever UpdateTile stored last.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Localization;
using AlreTor.BLL.Media;
using ImageViews.Rounded;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
	public class FeedNationalTeamMatchListItemTileView : ListItemTileView
	{
		#region Properties

		/// <summary>
		/// Looks the view model up again on every access, using the provider id from the tile
		/// configuration, and casts it to MainFeedViewModel. Only the click handlers use it, so a
		/// provider holding another type fails at click time rather than when the tile is built.
		/// </summary>
		private MainFeedViewModel ViewModel => (MainFeedViewModel)ViewModelProvider.Instance.Get 
			(Configuration.UnderlyingViewModelProviderId);

		ImageView _backgroundImage;
		SSConstraintLayout _matchupBannerView;
		SSConstraintLayout _whatAndWhenView;
		SSConstraintLayout _whereAndHowView;
		SSConstraintLayout _pillsView;
		SSConstraintLayout _ticketsView;
		SSConstraintLayout _taltenexChannelView;
		SSConstraintLayout _tvChannelView;
		RoundedImageView _ticketsLogo;
		RoundedImageView _taltenexChannelLogo;
		RoundedImageView _tvChannelLogo;
		/// <summary>
		/// Set by UpdateTile only when a ticket sale is open. The tickets pill is hidden whenever
		/// no sale is open, so a stale value from an earlier match is not reachable by a click.
		/// </summary>
		string _ticketSaleUrl;
		/// <summary>
		/// Holds the match's WebUrl. A value with visible characters also marks the match as
		/// streamed, which decides whether the streaming pill is shown.
		/// </summary>
		string _taltenexChannelUrl;
		FDKLabel _nationalTeamTitle;
		FDKLabel _watchOptionsLabel;
		FDKLabel _matchName;
		FDKLabel _matchDate;
		FDKLabel _stadiumName;
		FDKLabel _ticketsLabel;
		FDKLabel _taltenexChannelName;
		FDKLabel _tvChannelName;
		TeamMatchupView _matchupView;
		/// <summary>
		/// These four flags are recomputed from the match on every UpdateTile call. _hasViewOptions
		/// is true when the match is televised, streamed, or both.
		/// </summary>
		bool _isTelevised;
		bool _isStreamedByTaltenex;
		bool _hasViewOptions;
		bool _hasTicketSale;
		/// <summary>
		/// These names and flag URLs are only scratch values for UpdateTile. They are overwritten
		/// on both branches before TeamMatchupView reads them.
		/// </summary>
		string _homeTeamName = "";
		string _awayTeamName = "";
		string _homeTeamFlagUrl = "";
		string _awayTeamFlagUrl = "";
		ListItemModel _model;

		#endregion

		public FeedNationalTeamMatchListItemTileView(Context context, ListItemTileConfiguration configuration) : 
			base(context, configuration)
		{
			// The tile itself is deep red and the underlying cell is transparent, so the only
			// color around the tile is what shows through the TileFeedMargin padding.
			Configuration.TileBackgroundColor = StyleManager.AppColor.DeepRed.ColorInfo;
			UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
			CellPadding = new Margins(StyleManager.Dimension.TileFeedMargin);
		}

		protected override void AddedToSuperview()
		{
			base.AddedToSuperview();
			// The content height is fixed at 262 px. The stacked rows below (title, 106 px banner,
			// two 27 px rows and the pill row plus spacing) must fit inside it, so changing any
			// row height means checking this value too.
			ContentView.SetRelativeLayoutParameters(LP.MatchParent, 262.Px());
		}

		protected override void InitTile()
		{
			base.InitTile();

			// The title sits at the top with side margins. Its height grows with the text because
			// it is only constrained to at least zero.
			_nationalTeamTitle = new FDKLabel(Context, MontserratFontWeight.Bold, 12);
			_nationalTeamTitle.SetTextColor(StyleManager.AppColor.White.Color);
			ContentView.AddViewWithId(_nationalTeamTitle);
			ANLayoutConstraints.Activate(new[]
			{
				_nationalTeamTitle.ConstrainTop(StyleManager.Dimension.TileInnerSpacing),
				_nationalTeamTitle.ConstrainLeft(StyleManager.Dimension.TileTitleSideMargin),
				_nationalTeamTitle.ConstrainRight(StyleManager.Dimension.TileTitleSideMargin),
				_nationalTeamTitle.ConstrainHeightGreaterThanOrEqualTo(0),
			});

			_matchupBannerView = new SSConstraintLayout(Context);
			_matchupBannerView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			// The banner clips to its outline, so the center-cropped background image cannot draw
			// outside the 106 px band.
			_matchupBannerView.ClipToOutline = true;
			ContentView.AddViewWithId(_matchupBannerView);

			_backgroundImage = new ImageView(Context);
			_backgroundImage.SetScaleType(ImageView.ScaleType.CenterCrop);
			_backgroundImage.ClipToOutline = true;
			_matchupBannerView.AddViewWithId(_backgroundImage);

			_matchupView = new TeamMatchupView(Context);
			_matchupView.CustomTextColor = StyleManager.AppColor.White.Color;
			_matchupView.TeamLogoCircularImage = true;
			_matchupBannerView.AddViewWithId(_matchupView);
			_matchupView.Build();

			// The banner is placed under the title and spans the full width. The background image
			// fills the banner, and the matchup view is inset by the outer padding and centered
			// vertically on top of it.
			ANLayoutConstraints.Activate(new[]
			{
				_matchupBannerView.ConstrainTopToBottom(_nationalTeamTitle, StyleManager.Dimension.TileInnerSpacing),
				_matchupBannerView.ConstrainFillWidth(),
				_matchupBannerView.ConstrainHeight(106.Px()),
				_matchupView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
				_matchupView.ConstrainHeightGreaterThanOrEqualTo(0),
				_matchupView.ConstrainCenterY(),
				_backgroundImage.ConstrainFillHeight(),
				_backgroundImage.ConstrainFillWidth(),
			});

			_whatAndWhenView = new SSConstraintLayout(Context);
			_whatAndWhenView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			_whatAndWhenView.ClipToOutline = true;
			ContentView.AddViewWithId(_whatAndWhenView);

			_matchName = new FDKLabel(Context, MontserratFontWeight.Bold, 11, true);
			_matchName.SetTextColor(StyleManager.AppColor.White.Color);
			_whatAndWhenView.AddViewWithId(_matchName);

			_matchDate = new FDKLabel(Context, MontserratFontWeight.Bold, 11, false);
			_matchDate.Gravity = GravityFlags.Right;
			_matchDate.SetTextColor(StyleManager.AppColor.White.Color);
			_whatAndWhenView.AddViewWithId(_matchDate);

			// The match name takes 55% of the row width from the left. The date fills the rest
			// after an inner spacing and is right-aligned, so a long date wraps within its share
			// instead of pushing the name.
			ANLayoutConstraints.Activate(new[]
			{
				_whatAndWhenView.ConstrainTopToBottom(_matchupBannerView, StyleManager.Dimension.TileInnerSpacing),
				_whatAndWhenView.ConstrainHeight(27.Px()),
				_whatAndWhenView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
				_matchName.ConstrainTop(),
				_matchName.ConstrainLeft(),
				_matchName.ConstrainPercentWidth(0.55f),
				_matchName.ConstrainHeightGreaterThanOrEqualTo(0),
				_matchDate.ConstrainTop(),
				_matchDate.ConstrainRight(),
				_matchDate.ConstrainLeftToRight(_matchName, StyleManager.Dimension.TileInnerSpacing),
				_matchDate.ConstrainHeightGreaterThanOrEqualTo(0),
			});

			_whereAndHowView = new SSConstraintLayout(Context);
			_whereAndHowView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			_whereAndHowView.ClipToOutline = true;
			ContentView.AddViewWithId(_whereAndHowView);

			_stadiumName = new FDKLabel(Context, MontserratFontWeight.Bold, 11, true);
			_stadiumName.SetTextColor(StyleManager.AppColor.White.Color);
			_whereAndHowView.AddViewWithId(_stadiumName);

			// The text does not depend on the match, so it is set once here. UpdateTile only
			// toggles its visibility, showing it when there is at least one way to watch.
			_watchOptionsLabel = new FDKLabel(Context, MontserratFontWeight.Regular,11, false);
			_watchOptionsLabel.Gravity = GravityFlags.Right | GravityFlags.Bottom;
			_watchOptionsLabel.SetTextColor(StyleManager.AppColor.White.Color);
			_watchOptionsLabel.Text = TXT.Get("televised_match_options");
			_whereAndHowView.AddViewWithId(_watchOptionsLabel);

			// This row follows the previous one with TileFeedMargin instead of TileInnerSpacing.
			// Otherwise it mirrors that row's 55% split, but the label on the right is aligned to
			// the bottom.
			ANLayoutConstraints.Activate(new[]
			{
				_whereAndHowView.ConstrainTopToBottom(_whatAndWhenView, StyleManager.Dimension.TileFeedMargin),
				_whereAndHowView.ConstrainHeight(27.Px()),
				_whereAndHowView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
				_stadiumName.ConstrainTop(),
				_stadiumName.ConstrainLeft(),
				_stadiumName.ConstrainPercentWidth(0.55f),
				_stadiumName.ConstrainHeightGreaterThanOrEqualTo(0),
				_watchOptionsLabel.ConstrainBottom(),
				_watchOptionsLabel.ConstrainRight(),
				_watchOptionsLabel.ConstrainLeftToRight(_stadiumName, StyleManager.Dimension.TileInnerSpacing),
				_watchOptionsLabel.ConstrainHeightGreaterThanOrEqualTo(0),
			});

			_pillsView = new SSConstraintLayout(Context);
			_pillsView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			_pillsView.ClipToOutline = true;
			ContentView.AddViewWithId(_pillsView);

			_ticketsView = new SSConstraintLayout(Context);
			// A corner radius of half the pill height gives fully rounded ends. Each pill uses the
			// same half-height radius.
			_ticketsView.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color,
				StyleManager.Dimension.BadgePillHeightNormal / 2);
			_ticketsView.ClipToOutline = true;
			// The handler reads _ticketSaleUrl when tapped, not when it is attached. This lets one
			// handler serve every match the tile is reused for.
			_ticketsView.Click += (s, e) =>
			{
				ViewModel.OpenAssociatedLink (_ticketSaleUrl);
			};
			_ticketsView.Hide(); // Default hidden as we only show it if the current date is within the ticket sale window
			_pillsView.AddViewWithId(_ticketsView);

			_ticketsLogo = new RoundedImageView(Context);
			_ticketsLogo.SetScaleType(ImageView.ScaleType.FitCenter);
			_ticketsLogo.SetImageResource(Resource.Drawable.ticket_icon);
			// Half the small icon size as the corner radius makes the icon render as a circle.
			_ticketsLogo.CornerRadius = StyleManager.Dimension.Images.ButtonIconSizeSmall / 2;
			_ticketsLogo.ClipToOutline = true;
			_ticketsView.AddViewWithId(_ticketsLogo);

			_ticketsLabel = new FDKLabel(Context, MontserratFontWeight.Bold, 9);
			_ticketsLabel.Text = TXT.Get("buy_tickets").ToUpper();
			_ticketsLabel.SetTextColor(StyleManager.AppColor.White.Color);
			_ticketsLabel.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
			_ticketsView.AddViewWithId(_ticketsLabel);

			_taltenexChannelView = new SSConstraintLayout(Context);
			// This pill is an outline: a transparent fill with a 1 px white border.
			_taltenexChannelView.SetRoundedBackground(StyleManager.AppColor.Transparent.Color,
				StyleManager.AppColor.White.Color, 1.Px(), StyleManager.Dimension.BadgePillHeightNormal / 2);
			_taltenexChannelView.ClipToOutline = true;
			_taltenexChannelView.Click += (s, e) =>
			{
				// Reads _taltenexChannelUrl at click time. Its value is the current match's WebUrl,
				// and this pill is only shown when that URL has visible characters.
				ViewModel.OpenAssociatedLink (_taltenexChannelUrl);
			};
			_pillsView.AddViewWithId(_taltenexChannelView);

			_taltenexChannelLogo = new RoundedImageView(Context);
			_taltenexChannelLogo.SetScaleType(ImageView.ScaleType.FitCenter);
			_taltenexChannelLogo.SetImageResource(Resource.Drawable.ticket_icon);
			_taltenexChannelLogo.CornerRadius = StyleManager.Dimension.Images.ButtonIconSizeSmall / 2;
			_taltenexChannelLogo.ClipToOutline = true;
			_taltenexChannelView.AddViewWithId(_taltenexChannelLogo);

			_taltenexChannelName = new FDKLabel(Context, MontserratFontWeight.Bold, 9);
			_taltenexChannelName.Text = TXT.Get("taltenex_channel").ToUpper();
			_taltenexChannelName.SetTextColor(StyleManager.AppColor.White.Color);
			_taltenexChannelName.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
			_taltenexChannelView.AddViewWithId(_taltenexChannelName);

			// No background is set here. UpdateTile gives this pill a black rounded background
			// when the match is televised and a transparent one otherwise.
			_tvChannelView = new SSConstraintLayout(Context);
			_tvChannelView.ClipToOutline = true;
			_tvChannelView.Hide(); // Default hidden as we only need to show it if a match is televised
			_pillsView.AddViewWithId(_tvChannelView);

			_tvChannelLogo = new RoundedImageView(Context);
			_tvChannelLogo.SetScaleType(ImageView.ScaleType.CenterCrop);
			_tvChannelLogo.CornerRadius = StyleManager.Dimension.Images.ButtonIconSizeSmall / 2;
			_tvChannelLogo.ClipToOutline = true;
			_tvChannelView.AddViewWithId(_tvChannelLogo);

			_tvChannelName = new FDKLabel(Context, MontserratFontWeight.Bold, 9);
			_tvChannelName.SetTextColor(StyleManager.AppColor.White.Color);
			_tvChannelName.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
			_tvChannelView.AddViewWithId(_tvChannelName);

			// The pill row is the pill height plus 4 px. The tickets pill is pinned to the left,
			// while the streaming pill and the TV pill both start pinned to the right edge and
			// would overlap. UpdateTile separates them by re-anchoring the streaming pill when a
			// TV pill is shown. Each pill's width comes from its logo and label, since width is
			// only constrained to at least zero.
			ANLayoutConstraints.Activate(new[]
			{
				_pillsView.ConstrainTopToBottom(_whereAndHowView, StyleManager.Dimension.TileFeedMargin + 2.Px()),
				_pillsView.ConstrainHeight(StyleManager.Dimension.BadgePillHeightNormal + 4.Px()),
				_pillsView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
				_ticketsLogo.ConstrainLeft(StyleManager.Dimension.TileFeedMargin),
				_ticketsLogo.ConstrainCenterY(),
				_ticketsLogo.ConstrainSize(StyleManager.Dimension.Images.ButtonIconSizeSmall),
				_ticketsLabel.ConstrainLeftToRight(_ticketsLogo, StyleManager.Dimension.TileFeedMargin / 2),
				_ticketsLabel.ConstrainRight(StyleManager.Dimension.TileFeedMargin + 2.Px()),
				_ticketsLabel.ConstrainWidthGreaterThanOrEqualTo(0),
				_ticketsLabel.ConstrainFillHeight(),
				_ticketsView.ConstrainTop(),
				_ticketsView.ConstrainLeft(),
				_ticketsView.ConstrainWidthGreaterThanOrEqualTo(0),
				_ticketsView.ConstrainHeight(StyleManager.Dimension.BadgePillHeightNormal),
				_taltenexChannelLogo.ConstrainLeft(StyleManager.Dimension.TileFeedMargin),
				_taltenexChannelLogo.ConstrainCenterY(),
				_taltenexChannelLogo.ConstrainSize(StyleManager.Dimension.Images.ButtonIconSizeSmall),
				_taltenexChannelName.ConstrainLeftToRight(_taltenexChannelLogo, StyleManager.Dimension.TileFeedMargin / 2),
				_taltenexChannelName.ConstrainRight(StyleManager.Dimension.TileFeedMargin + 2.Px()),
				_taltenexChannelName.ConstrainWidthGreaterThanOrEqualTo(0),
				_taltenexChannelName.ConstrainFillHeight(),
				_taltenexChannelView.ConstrainTop(),
				_taltenexChannelView.ConstrainRight(),
				_taltenexChannelView.ConstrainWidthGreaterThanOrEqualTo(0),
				_taltenexChannelView.ConstrainHeight(StyleManager.Dimension.BadgePillHeightNormal +
												2.Px()),
				_tvChannelLogo.ConstrainLeft(StyleManager.Dimension.TileFeedMargin),
				_tvChannelLogo.ConstrainCenterY(),
				_tvChannelLogo.ConstrainSize(StyleManager.Dimension.Images.ButtonIconSizeSmall),
				_tvChannelName.ConstrainLeftToRight(_tvChannelLogo, StyleManager.Dimension.TileFeedMargin / 2),
				_tvChannelName.ConstrainRight(StyleManager.Dimension.TileFeedMargin + 2.Px()),
				_tvChannelName.ConstrainWidthGreaterThanOrEqualTo(0),
				_tvChannelName.ConstrainFillHeight(),
				_tvChannelView.ConstrainTop(),
				_tvChannelView.ConstrainRight(),
				_tvChannelView.ConstrainWidthGreaterThanOrEqualTo(0),
				_tvChannelView.ConstrainHeight(
					StyleManager.Dimension.BadgePillHeightNormal),
			});
		}

		public override void UpdateTile(Object data)
		{
			base.UpdateTile(data);
			// A data value that is not a ListItemModel throws here. The payload is read with `as`,
			// so a payload that is not a NationalTeamMatch skips every update and the tile keeps
			// what it showed before.
			_model = (ListItemModel)data;
			var nextMatch = _model.Payload as NationalTeamMatch;

			if (nextMatch != null)
			{
				_taltenexChannelUrl = nextMatch.WebUrl;
				// Example: a non-empty TVChannel with an empty WebUrl gives _isTelevised true,
				// _isStreamedByTaltenex false and _hasViewOptions true. In that case only the TV
				// pill and the watch options label appear.
				_isTelevised = nextMatch.TVChannel.HasVisibleCharacters();
				_isStreamedByTaltenex = _taltenexChannelUrl.HasVisibleCharacters();
				_hasViewOptions = _isTelevised || _isStreamedByTaltenex;
				// A sale needs both a ticket URL and today on or after TicketSaleStart. Because
				// DateTime.Today is local midnight, a start value that carries a later time of day
				// only passes from the following day. A sale starting tomorrow keeps the pill
				// hidden even when a URL exists.
				_hasTicketSale = nextMatch.TicketUrl.HasVisibleCharacters() &&
								DateTime.Today >= nextMatch.TicketSaleStart;

				_nationalTeamTitle.Text = nextMatch.TeamName.ToUpper();

				// Every location value other than Away puts the localized Denmark name and the
				// team image in the home slot. Away swaps the two sides, so the opponent takes the
				// home slot.
				if (nextMatch.PlayingFieldLocation != PlayingFieldLocationType.Away)
				{
					_homeTeamName = LocalizationHelper.SharedInstance.Denmark;
					_homeTeamFlagUrl = nextMatch.TeamImageUrl;
					_awayTeamName = nextMatch.OpponentName;
					_awayTeamFlagUrl = nextMatch.OpponentImageUrl;
				}
				else
				{
					_homeTeamName = nextMatch.OpponentName;
					_homeTeamFlagUrl = nextMatch.OpponentImageUrl;
					_awayTeamName = LocalizationHelper.SharedInstance.Denmark;
					_awayTeamFlagUrl = nextMatch.TeamImageUrl;
				}

				_backgroundImage.SetImageReference(new ImageReference(nextMatch.TileBackgroundImageUrl,
					ImageReference.ReferenceType.RemoteUrl));

				// Update TeamMatchupView
				_matchupView.UpdateTeams(_homeTeamName.ToUpper(), _homeTeamFlagUrl, _awayTeamName.ToUpper(),
					_awayTeamFlagUrl);

				// Where and When
				_matchName.Text = nextMatch.MatchName.ToUpper();
				// The time is appended after a space only when it has visible characters. A match
				// without a time shows the formatted date alone.
				_matchDate.Text = nextMatch.MatchDate.FormatDayMonthVerboseShort(
					true, false);
				_matchDate.Text += nextMatch.MatchTime.HasVisibleCharacters() ? " " + nextMatch.MatchTime : "";
				_stadiumName.Text = nextMatch.StadiumName;

				// Pills View
				_watchOptionsLabel.Hide();
				_taltenexChannelView.Hide();
				_tvChannelView.Hide();

				if (_hasViewOptions)
				{
					if (_isTelevised)
					{
						// Only show the TV icon if the match is televised
						_tvChannelName.Text = nextMatch.TVChannel;
						_tvChannelLogo.SetImageReference(new ImageReference(nextMatch.TVChannelImageUrl,
							ImageReference.ReferenceType.RemoteUrl,
							AppResources.GetClubLogoDummyImageResName()));
						_tvChannelView.SetRoundedBackground(StyleManager.AppColor.FootballBlack.Color,
							StyleManager.Dimension.BadgePillHeightNormal / 2);
						_tvChannelView.Show();

						// If a match is on TV and streamed on TALTENEX TV, place the TALTENEX TV icon on the left of the TV icon.
						_taltenexChannelView.Deactivate(ConstraintAnchor.Right);
						_taltenexChannelView.Activate(_taltenexChannelView.ConstrainRightToLeft(_tvChannelView,
							StyleManager.Dimension.TileFeedMargin));
					}
					else
					{
						// Component's width is calculated from content, so clear the label as well, or it will overlap.
						_tvChannelName.Text = "";
						_tvChannelLogo.SetImageReference(null);
						_tvChannelView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
						// The streaming pill is pinned back to the parent's right edge, undoing a
						// placement next to the TV pill left over from an earlier match.
						_taltenexChannelView.Deactivate(ConstraintAnchor.Right);
						_taltenexChannelView.Activate(_taltenexChannelView.ConstrainRight());
					}

					// The streaming pill's visibility is only decided inside this block. When
					// there are no view options, the Hide call above is what holds.
					if (_isStreamedByTaltenex)
					{
						_taltenexChannelView.Show();
					}
					else
					{
						_taltenexChannelView.Hide();
					}

					_watchOptionsLabel.Show();
				}

				// Tickets button
				_ticketsView.Hide(); // Default hidden as some matches don't have a ticket sale
				if (_hasTicketSale)
				{
					// The URL is stored before the styling so the click handler sees it as soon as
					// the pill is shown.
					_ticketSaleUrl = nextMatch.TicketUrl;

					// A sold-out pill is still shown and keeps its click handler, so tapping it
					// still opens the ticket URL. Only the colors and label change.
					if (nextMatch.TicketSoldOut)
					{
						_ticketsView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color,
						StyleManager.Dimension.BadgePillHeightNormal / 2);
						_ticketsLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
						_ticketsLabel.SetText(TXT.Get("sold_out_tickets"), TextView.BufferType.Normal);
					}
					else
					{
						// The red and white styling is applied again here because a tile reused
						// from a sold-out match would otherwise keep the gray colors.
						_ticketsView.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color,
						StyleManager.Dimension.BadgePillHeightNormal / 2);
						_ticketsLabel.SetTextColor(StyleManager.AppColor.White.Color);
						_ticketsLabel.SetText(TXT.Get("buy_tickets"), TextView.BufferType.Normal);
					}

					_ticketsView.Show();
				}
			}
		}
	}
}
