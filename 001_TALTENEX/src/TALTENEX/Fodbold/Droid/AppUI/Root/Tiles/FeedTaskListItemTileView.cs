/*
 * Lays out and fills one fixed-height feed tile for a task, choosing between two overlapping
 * panels that fill the same content area. InitTile builds both panels once: a live-score panel
 * with a header, a club logo beside a live icon, a text line and a button, and a match panel with
 * two team rows, pool, stadium, date and a button. UpdateTile then runs for each data item: it
 * writes the task's texts and images into one panel and hides the other with alpha and visibility.
 * Tapping a task's button sends that task on the ReactiveUI message bus under the "TaskClicked"
 * contract.
 */
using System;
using Android.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.MatchSelect;
using AlreTor.BLL;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Context = Android.Content.Context;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using Task = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed.Task;
using TextAlignment = Android.Views.TextAlignment;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    public class FeedTaskListItemTileView : ListItemTileView
    {
        /// <summary>
        /// View references created once in InitTile and rewritten by every UpdateTile call; they
        /// stay null until InitTile has run.
        /// </summary>
        ImageView homeTeamLogo = null;
        ImageView awayTeamLogo = null;
        ImageView _otherMatchesClubLogo = null;
        ImageView _otherMatchesLiveImg = null;
        FDKLabel homeTeamLbl = null;
        FDKLabel awayTeamLbl = null;
        FDKLabel homeTeamScore = null;
        FDKLabel awayTeamScore = null;
        FDKLabel _stadiumLbl = null;
        FDKLabel poolLbl = null;
        FDKLabel dateLbl = null;
        FDKLabel titleLbl = null;
        FDKLabel _otherMatchesTitle = null;
        FDKLabel _otherMatchesLbl = null;
        SSConstraintLayout timeView = null;
        SSConstraintLayout _otherMatchesView = null;
        SSConstraintLayout _matchView = null;
        SSConstraintLayout _imageContainer = null;
        FDKButton btn = null;
        FDKButton _otherMatchesBtn = null;
        
        /// <summary>
        /// Side length in pixels shared by the team logos, the live icon and the match title's
        /// height.
        /// </summary>
        readonly int imageSize = 24.Px();

        /// <summary>
        /// Transparent background, with the feed tile margin as padding on the left and right only.
        /// </summary>
        public FeedTaskListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            CellPadding = new Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin,
                0);
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // The content area spans the parent's width at a fixed 230 px height, and both panels
            // are constrained to fill it.
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, 230.Px());
        }

        protected override void InitTile()
        {
            base.InitTile();

            var spacing = 20.Px();
            // Button width is the screen width minus 40 raw units (not converted by Px), clamped
            // between zero and Percent(65) of the screen width. For example, with Screen.Width
            // 1080 and a cap of 702, 1040 is cut to 702; with a width under 40 the result is 0.
            var btnWidth = (Screen.Width / 1f - 40f).Clamp(0f, (float)Screen.Width.Percent(65)).RoundedInt();

	        // Added to ContentView before _matchView, so it sits below the match panel in drawing
	        // order.
	        _otherMatchesView = new SSConstraintLayout(Context);
	        ContentView.Add(_otherMatchesView);
	        _otherMatchesView.ConstrainFilled();
	        
	        _otherMatchesTitle = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
	        _otherMatchesTitle.SetTextColor(StyleManager.AppColor.TaltenexRed.Color);
	        _otherMatchesTitle.TextAlignment = TextAlignment.Center;
	        _otherMatchesTitle.Gravity = GravityFlags.Center;
	        _otherMatchesView.AddViewWithId(_otherMatchesTitle);
	        
	        _imageContainer = new SSConstraintLayout(Context);
	        _otherMatchesView.AddViewWithId(_imageContainer);

	        _otherMatchesClubLogo = new ImageView(Context);
	        _imageContainer.AddViewWithId(_otherMatchesClubLogo);
	        
	        _otherMatchesLiveImg = new ImageView(Context);
	        _otherMatchesLiveImg.SetResourceImageWithTint("Live_Inverse_80", StyleManager.AppColor.TaltenexRed.Color);
	        _imageContainer.AddViewWithId(_otherMatchesLiveImg);

	        _otherMatchesLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 15);
	        _otherMatchesLbl.TextAlignment = TextAlignment.Center;
	        _otherMatchesLbl.Gravity = GravityFlags.Center;
	        _otherMatchesView.AddViewWithId(_otherMatchesLbl);

			// Initial text only; UpdateTile replaces it with the task's ButtonText.
			_otherMatchesBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, " Tag bolden her", StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
	        _otherMatchesView.AddViewWithId(_otherMatchesBtn);
	        // This push of MatchSelectFragment is the button's action from InitTile; UpdateTile
	        // sets a new click action on the same button when a live-score task arrives.
	        _otherMatchesBtn.SetClickAction(() =>
	        {
		        var match = new MatchSelectFragment((MatchSelectViewModel.SearchContext)Enum.ToObject(typeof(MatchSelectViewModel.SearchContext), 1), 0, 2);
		        match.Push();
	        });

	        
	        // Stacks the live-score panel top to bottom: a centred header, the image container
	        // centred under it with the logo at left and the live icon 10 px to its right, the
	        // text 20 px below the images, and the button pinned 15 px above the panel's bottom.
	        new ANLayoutConstraint[]
	        {
		        _otherMatchesTitle.ConstrainHeightGreaterThanOrEqualTo(0),
				_otherMatchesTitle.ConstrainLeft(spacing), 
				_otherMatchesTitle.ConstrainRight(spacing),
				_otherMatchesTitle.ConstrainTop(10.Px()),
		        
				_imageContainer.ConstrainCenterX(),
				_imageContainer.ConstrainHeightGreaterThanOrEqualTo(0),
				_imageContainer.ConstrainWidthGreaterThanOrEqualTo(0),
				_imageContainer.ConstrainTopToBottom(_otherMatchesTitle, spacing),
				
				_otherMatchesClubLogo.ConstrainSize(36.Px()),
				_otherMatchesClubLogo.ConstrainLeft(spacing),
				_otherMatchesClubLogo.ConstrainCenterY(),
				
				_otherMatchesLiveImg.ConstrainSize(imageSize),
				_otherMatchesLiveImg.ConstrainLeftToRight(_otherMatchesClubLogo, 10.Px()),
				_otherMatchesLiveImg.ConstrainCenterY(),

				_otherMatchesLbl.ConstrainHeightGreaterThanOrEqualTo(0),
				_otherMatchesLbl.ConstrainLeft(50.Px()), 
				_otherMatchesLbl.ConstrainRight(50.Px()),
				_otherMatchesLbl.ConstrainTopToBottom(_imageContainer, 20.Px()),

	            _otherMatchesBtn.ConstrainWidth(btnWidth),
	            _otherMatchesBtn.ConstrainHeight(_otherMatchesBtn.ActualHeight),
	            _otherMatchesBtn.ConstrainCenterX(),
	            _otherMatchesBtn.Constrain(ConstraintAnchor.Bottom, _otherMatchesView, ConstraintAnchor.Bottom, 15.Px()),
	        }.Activate();
	        
	        // Added after the live-score panel, so it draws on top of it while both are in the
	        // layout.
	        _matchView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_matchView);
            _matchView.ConstrainFilled();

            titleLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            titleLbl.SetTextColor(StyleManager.AppColor.TaltenexRed.Color);
            titleLbl.SetSingleLine(true);
            titleLbl.Ellipsize = TextUtils.TruncateAt.End;
            _matchView.AddViewWithId(titleLbl);

            homeTeamLogo = new ImageView(Context);
            _matchView.AddViewWithId(homeTeamLogo);

            homeTeamScore = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            _matchView.AddViewWithId(homeTeamScore);

            homeTeamLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            _matchView.AddViewWithId(homeTeamLbl);

            awayTeamLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            _matchView.AddViewWithId(awayTeamLbl);

            awayTeamLogo = new ImageView(Context);
            _matchView.AddViewWithId(awayTeamLogo);

            awayTeamScore = new FDKLabel(Context, MontserratFontWeight.SemiBold, 13);
            _matchView.AddViewWithId(awayTeamScore);
            
            _stadiumLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12);
            _stadiumLbl.SetMultiline(false);
            _stadiumLbl.Ellipsize = TextUtils.TruncateAt.End;
            _matchView.AddViewWithId(_stadiumLbl);

            
            poolLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12);
            poolLbl.SetMultiline(false);
            poolLbl.Ellipsize = TextUtils.TruncateAt.End;
            _matchView.AddViewWithId(poolLbl);

            timeView = new SSConstraintLayout(Context);
            // The time view and date label start fully transparent; UpdateTile makes the date
            // label opaque and keeps the time view at zero alpha.
            timeView.Alpha = 0;
            _matchView.AddViewWithId(timeView);

            dateLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 12);
            dateLbl.SetMultiline(false);
            dateLbl.Gravity = GravityFlags.Right;
            dateLbl.Alpha = 0;
            _matchView.AddViewWithId(dateLbl);

            btn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, " Sæt holdkort",
                StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
            _matchView.AddViewWithId(btn);

            // The first two entries act on both panels' alpha before any data arrives. Each team
            // row is a logo at the left edge, a score right-aligned 20 px from the edge, and a
            // name label that fills the width between them. The stadium label's right edge is tied
            // to the date label's left, so a long stadium name is ellipsized instead of running
            // under the date, which shares its top line.
            new ANLayoutConstraint[]
            {
                _matchView.ConstrainAlpha(0),
		        _otherMatchesView.ConstrainAlpha(0),
                titleLbl.ConstrainHeight(imageSize),
                titleLbl.ConstrainLeft(spacing), 
                titleLbl.ConstrainRight(spacing),
                titleLbl.ConstrainTop(10.Px()),

                homeTeamLogo.ConstrainWidth(imageSize),
                homeTeamLogo.ConstrainHeight(imageSize),
                homeTeamLogo.ConstrainLeft(spacing),
                homeTeamLogo.ConstrainTopToBottom(titleLbl, 10.Px()),
                
                homeTeamScore.ConstrainWrapWidth(),
                homeTeamScore.ConstrainHeight(20.Px()),
                homeTeamScore.ConstrainRight(20.Px()),
                homeTeamScore.ConstrainCenterY(homeTeamLogo),

                homeTeamLbl.ConstrainHeight(20.Px()),
                homeTeamLbl.ConstrainWrapHeight(), 
                homeTeamLbl.ConstrainFillWidth(),
                homeTeamLbl.Constrain(ConstraintAnchor.Right, homeTeamScore, ConstraintAnchor.Left, 10.Px()),
                homeTeamLbl.Constrain(ConstraintAnchor.Left, homeTeamLogo, ConstraintAnchor.Right, 10.Px()),
                homeTeamLbl.ConstrainCenterY(homeTeamLogo),
                
                awayTeamLogo.ConstrainWidth(imageSize),
                awayTeamLogo.ConstrainHeight(imageSize),
                awayTeamLogo.ConstrainLeft(spacing),
                awayTeamLogo.ConstrainTopToBottom(homeTeamLbl, 13.Px()),

                awayTeamScore.ConstrainWrapWidth(),
                awayTeamScore.ConstrainHeight(20.Px()),
                awayTeamScore.ConstrainRight(20.Px()),
                awayTeamScore.ConstrainCenterY(awayTeamLbl),

                awayTeamLbl.ConstrainFillWidth(),
                awayTeamLbl.ConstrainWrapHeight(),
                awayTeamLbl.Constrain(ConstraintAnchor.Right, awayTeamScore, ConstraintAnchor.Left, 10.Px()),
                awayTeamLbl.Constrain(ConstraintAnchor.Left, awayTeamLogo, ConstraintAnchor.Right, 10.Px()),
                awayTeamLbl.ConstrainCenterY(awayTeamLogo),

                poolLbl.ConstrainWrapHeight(),
                poolLbl.ConstrainRight(10.Px()),
                poolLbl.ConstrainLeft(spacing),
                poolLbl.ConstrainTopToBottom(awayTeamLbl, 20.Px()),
                
                _stadiumLbl.ConstrainWrapHeight(),
                _stadiumLbl.Constrain(ConstraintAnchor.Right, dateLbl, ConstraintAnchor.Left, 10.Px()),
                _stadiumLbl.ConstrainLeft(spacing),
                _stadiumLbl.ConstrainTopToBottom(poolLbl, 5.Px()),

                timeView.ConstrainHeight(20.Px()),
                timeView.ConstrainWrapWidth(),
                timeView.ConstrainLeft(spacing),
                timeView.ConstrainTopToBottom(poolLbl, 5.Px()),

                dateLbl.ConstrainWrapHeight(),
                dateLbl.ConstrainWrapWidth(),
                dateLbl.ConstrainRight(spacing),
                dateLbl.Constrain(ConstraintAnchor.Top, _stadiumLbl, ConstraintAnchor.Top),

                btn.ConstrainWidth(btnWidth),
                btn.ConstrainHeight(btn.ActualHeight),
                btn.ConstrainCenterX(),
                btn.ConstrainBottom(15.Px()),
            }.Activate();
        }

        /// <summary>
        /// Called with each item to show. A null item resets the match panel to blanks and
        /// placeholder logos; a live-score task fills the other panel; any other task fills the
        /// match panel.
        /// </summary>
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // A direct cast, so data of any type other than Task throws InvalidCastException
            // instead of reaching the null branch.
            var task = (Task)data;
            // The null case shows the match panel with the embedded "ClubLogoDummy" image in both
            // logo slots and empty title, button, team, pool and date texts.
            if (task == null)
            {
                titleLbl.Text = "";
                btn.Text = "";
                homeTeamLogo.SetImageReference(new ImageReference("ClubLogoDummy", ImageReference.ReferenceType.EmbeddedResource));
                homeTeamLbl.Text = "";
                awayTeamLogo.SetImageReference(new ImageReference("ClubLogoDummy", ImageReference.ReferenceType.EmbeddedResource));
                awayTeamLbl.Text = "";
                poolLbl.Text = "";
                dateLbl.Alpha = 100;
                timeView.Alpha = 0;
                dateLbl.Text = "";
                _matchView.Alpha = 100;
                _matchView.Visibility = ViewStates.Visible;
                _otherMatchesView.Alpha = 0;
            }
            else
            {
	            // The raw eTypeId is converted to TaskType; only LiveScoreList selects the
	            // live-score panel, and every other value falls through to the match layout.
	            if ((TaskType)Enum.ToObject(typeof(TaskType), task.eTypeId) == TaskType.LiveScoreList)
	            {
		            _otherMatchesTitle.Text = task.HeaderText;
		            _otherMatchesBtn.Text = task.ButtonText;
		            _otherMatchesLbl.Text = task.ContentText;

			        // Without a club logo URL, both the logo and the live icon are set to Gone,
			        // which removes them from the image container's measured width.
			        if (task.ClubLogoUrl.HasVisibleCharacters())
			        {
		            _otherMatchesClubLogo.SetImageReference(new ImageReference(task.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl));
			        }
			        else
			        {
			            _otherMatchesClubLogo.Visibility = ViewStates.Gone;
			            _otherMatchesLiveImg.Visibility = ViewStates.Gone;
			        }
		            

					// The lambda captures this call's task, so a tap reports the task shown by
					// this update and not one from an earlier update.
					_otherMatchesBtn.SetClickAction(() =>
					{
						MessageBus.Current.SendMessage(task, "TaskClicked");
					});
		            _matchView.Alpha = 0;
		            // Invisible in addition to zero alpha: on Android a zero-alpha view still
		            // takes touches, and this panel lies over the live-score button.
		            _matchView.Visibility = ViewStates.Invisible;
		            _otherMatchesView.Alpha = 100;
	            }
	            else
	            {
			        titleLbl.Text = task.HeaderText;
			        btn.Text = task.ButtonText;
			        
			        // Each team logo falls back to the embedded placeholder when its URL has no
			        // visible characters.
			        if (task.HomeTeamLogoUrl.HasVisibleCharacters())
			        {
			            homeTeamLogo.SetImageReference(new ImageReference(task.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
			        }
			        else
			        {
			            homeTeamLogo.SetImageReference(new ImageReference("ClubLogoDummy", ImageReference.ReferenceType.EmbeddedResource));
			        }
			        
			        
			        homeTeamLbl.Text = task.HomeTeamName;
			        homeTeamScore.Text = task.HomeScore.ToString();
			        if (task.AwayTeamLogoUrl.HasVisibleCharacters())
			        {
			            awayTeamLogo.SetImageReference(new ImageReference(task.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
			        }
			        else
			        {
			            awayTeamLogo.SetImageReference(new ImageReference("ClubLogoDummy", ImageReference.ReferenceType.EmbeddedResource));
			        }
			        awayTeamLbl.Text = task.AwayTeamName;
			        awayTeamScore.Text = task.AwayScore.ToString();
			        
			        // Row and pool are joined with one space only when the row name has visible
			        // characters: RowName "A" and PoolName "B" give "A B", while a null RowName
			        // with PoolName "B" gives "B". The label is written only when at least one of
			        // the two names has visible characters.
			        if (task.RowName.HasVisibleCharacters() || task.PoolName.HasVisibleCharacters())
			        {
			            poolLbl.Text = task.RowName + (task.RowName.HasVisibleCharacters() ? " " + task.PoolName : task.PoolName);
			        }
			        _stadiumLbl.Text = task.StadiumName;
			        dateLbl.Alpha = 100;
			        timeView.Alpha = 0;
			        // Date and time are combined into one string by the
			        // FormatDayMonthTimeVerboseShort extension on MatchDate.
			        dateLbl.Text = task.MatchDate.FormatDayMonthTimeVerboseShort(task.MatchTime);
			        // Sends the captured task on the message bus, so a subscriber for the
			        // "TaskClicked" contract receives it.
			        btn.SetClickAction(() =>
			        {
				        MessageBus.Current.SendMessage(task, "TaskClicked");
			        });
			        _matchView.Alpha = 100;
			        // Visible again in case an earlier live-score update made this panel
			        // invisible; the live-score panel under it is hidden only by alpha.
			        _matchView.Visibility = ViewStates.Visible;
			        _otherMatchesView.Alpha = 0;
	            }
	            
            }
        }
	}
}
