/*
 * Draws one list tile for a match a player took part in: a team matchup with logos and score, a
 * stack of text details, a separator and a row of stat icons, with the date shown on the left.
 * InitTile creates every subview once and decides which icons go into the row from the type of
 * Configuration.Attachment: three for a PlayerNationalMatchModel, five otherwise. The two Update
 * overloads then fill the date, teams, detail text and counts. They only touch fields created in
 * InitTile, so InitTile must have run first. For the icons to show, the overload used must match
 * the attachment type chosen at init.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using AndroidColor = Android.Graphics.Color;
using Orientation = Android.Widget.Orientation;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Player
{
    public class PlayerMatchTileView : ListItemTileView
    {
        /// <summary>
        /// Fields hold the subviews created in InitTile so that each Update can refill them without
        /// building new views.
        /// </summary>
        TeamMatchupView _teamMatchupView;
        LinearLayout _detailsViewStack;
        LinearLayout _iconsViewStack;

        /// <summary>
        /// All five icon views are always created, but only those added to _iconsViewStack in
        /// InitTile are visible. Updating a view that was never added changes nothing on screen.
        /// </summary>
        IconValueView _goalView;
        IconValueView _assistView;
        IconValueView _momView;
        IconValueView _yellowView;
        IconValueView _redView;

        public PlayerMatchTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }

        protected override void InitTile()
        {
            // This flag is set before InitDateView runs at the end of InitTile.
            Configuration.RenderLeftSideDateView = true;
            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

            CellViewCornerRadius = StyleManager.Dimension.TileInnerSpacing;
            if (Configuration != null)
            {
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
            }

            _teamMatchupView = new TeamMatchupView(Context);
            _teamMatchupView.TeamLogoRenderOuterStroke = true;
            _teamMatchupView.TeamLogoCircularImage = true;
            _teamMatchupView.TeamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeSmall;
            ContentView.Add(_teamMatchupView);
            // Build is called after the matchup view has been added to ContentView and its logo
            // options have been set.
            _teamMatchupView.Build();
            
            _detailsViewStack = new LinearLayout(Context);
            _detailsViewStack.Orientation = Orientation.Vertical;
            _detailsViewStack.SetSpacing(StyleManager.Dimension.TileInnerSpacing);
            ContentView.Add(_detailsViewStack);

            SSConstraintLayout separator = new SSConstraintLayout(Context);
            separator.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            ContentView.Add(separator);

            _iconsViewStack = new LinearLayout(Context);
            _iconsViewStack.Orientation = Orientation.Horizontal;
            _iconsViewStack.SetSpacing(0);

            _goalView = new IconValueView(Context);
            _assistView = new IconValueView(Context);
            _momView = new IconValueView(Context);
            _yellowView = new IconValueView(Context);
            _redView = new IconValueView(Context);

            // Only the attachment's type is checked here. National matches get goal, yellow and
            // red icons, and every other attachment gets all five in the order goal, assist, MOM,
            // yellow, red.
            if (Configuration.Attachment is PlayerNationalMatchModel)
            {
                _goalView.AddTo(_iconsViewStack);
                _yellowView.AddTo(_iconsViewStack);
                _redView.AddTo(_iconsViewStack);
            }
            else 
            { 
                _goalView.AddTo(_iconsViewStack);
                _assistView.AddTo(_iconsViewStack);
                _momView.AddTo(_iconsViewStack);
                _yellowView.AddTo(_iconsViewStack);
                _redView.AddTo(_iconsViewStack);
            }
            ContentView.Add(_iconsViewStack);

            // Hardstop.
            FrameLayout hardstop = new FrameLayout(Context);
            // The empty frame closes the vertical chain: matchup, then details +10 px, separator
            // +10 px, icons +15 px, then this frame with a height of TileCompactMargin.
            ContentView.AddViewWithId(hardstop);

            // Activate constraints.
            new ANLayoutConstraint[]
            {
                _teamMatchupView.ConstrainTop(StyleManager.Dimension.TileOuterPadding),
                _teamMatchupView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _teamMatchupView.ConstrainHeightGreaterThanOrEqualTo(0),

                _detailsViewStack.ConstrainTopToBottom(_teamMatchupView, 10.Px()),
                _detailsViewStack.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _detailsViewStack.ConstrainHeightGreaterThanOrEqualTo(0),

                separator.ConstrainTopToBottom(_detailsViewStack, 10.Px()),
                separator.ConstrainFillWidth(StyleManager.Dimension.TileCompactMargin),
                separator.ConstrainHeight(1),

                _iconsViewStack.ConstrainTopToBottom(separator, 15.Px()),
                _iconsViewStack.ConstrainFillWidth(StyleManager.Dimension.TileCompactMargin),
                _iconsViewStack.ConstrainWrapHeight(),

                hardstop.ConstrainTopToBottom(_iconsViewStack),
                hardstop.ConstrainFillWidth(),
                hardstop.ConstrainHeight(StyleManager.Dimension.TileCompactMargin)
            }.Activate();

            // InitDateView and InitDetails run after the constraints are activated. InitDetails
            // fills _detailsViewStack, which is already constrained.
            InitDateView();
            InitDetails();
        }

        /// <summary>
        /// Exactly one TwoColumnTextContainerView is added, and both UpdateDetails overloads rely
        /// on it being child 0. Every child of the stack then gets the LP.MatchParent and
        /// LP.WrapContent layout parameters.
        /// </summary>
        void InitDetails()
        {
            TwoColumnTextContainerView detail1 = new TwoColumnTextContainerView(Context);
            _detailsViewStack.AddSubview(detail1);

            _detailsViewStack.Children().ForEach((x) =>
            {
                x.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            });
        }

        public void Update(PlayerMatchModel match)
        {
            // DayOfWeek casts to 0 for Sunday through 6 for Saturday, which is used as the index
            // into DanishDayNamesShort. For example, a Wednesday match reads index 3. The second
            // argument is the day of the month as text, such as "14".
            UpdateDateView(DateHelper.DanishDayNamesShort[(int)match.MatchDate.DayOfWeek], match.MatchDate.Day.ToString());
            UpdateMatchup(match);
            UpdateDetails(match);
            UpdateIcons(match);
        }

        private void UpdateMatchup(PlayerMatchModel match)
        {
            // Both results are passed as text through ToString, in the order home name, logo,
            // result, then away name, logo, result.
            _teamMatchupView.UpdateTeams(match.HomeTeamName, match.HomeTeamLogoUrl, match.HomeResult.ToString(), match.AwayTeamName, match.AwayTeamLogoUrl, match.AwayResult.ToString());
        }

        private void UpdateDetails(PlayerMatchModel match)
        {
            // Both columns are cleared first, so text added by an earlier Update does not stay in
            // the row.
            TextDetailRowViewAt(0).With((x) =>
            {
                x.LeftTextView.ResetAll();
                x.RightTextView.ResetAll();

                // RowName is added only if it has visible characters. The right column stays empty
                // but is still rendered.
                if (match.RowName.HasVisibleCharacters())
                {
                    x.LeftTextView.AddAttributedText(match.RowName, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                }

                x.LeftTextView.RenderAttributedText();
                x.RightTextView.RenderAttributedText();

                // UpdateHeight runs after both columns are rendered, so the row's height follows
                // the new text.
                x.UpdateHeight();
            });
        }

        /// <summary>
        /// The counts are passed as text. These five views match the icon row built for a
        /// non-national attachment.
        /// </summary>
        private void UpdateIcons(PlayerMatchModel match)
        {
            _goalView.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.Goals.ToString());
            _assistView.Update(new ImageReference("Assist_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.Assists.ToString());
            _momView.Update(new ImageReference("MomBadge_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.MOMs.ToString());
            _yellowView.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), match.YellowCards.ToString());
            _redView.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), match.RedCards.ToString());
        }

        // National match.

        public void Update(PlayerNationalMatchModel match)
        {
            UpdateDateView(DateHelper.DanishDayNamesShort[(int)match.MatchDate.DayOfWeek], match.MatchDate.Day.ToString());
            UpdateMatchup(match);
            UpdateDetails(match);
            UpdateIcons(match);
        }

        private void UpdateMatchup(PlayerNationalMatchModel match)
        {
            _teamMatchupView.UpdateTeams(match.HomeTeamName, match.HomeTeamLogoUrl, match.HomeResult.ToString(), match.AwayTeamName, match.AwayTeamLogoUrl, match.AwayResult.ToString());
        }

        private void UpdateDetails(PlayerNationalMatchModel match)
        {
            TextDetailRowViewAt(0).With((x) =>
            {
                x.LeftTextView.ResetAll();
                x.RightTextView.ResetAll();

                // metricAdded records whether a line is already present, so a newline goes only
                // between entries. For example, an empty TeamTypeName with MatchTypeName and
                // StadiumName present gives two lines and no leading blank line.
                bool metricAdded = false;
                if (match.TeamTypeName.HasVisibleCharacters())
                {
                    x.LeftTextView.AddAttributedText(match.TeamTypeName, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                    metricAdded = true;
                }

                if (match.MatchTypeName.HasVisibleCharacters())
                {
                    if (metricAdded)
                    {
                        x.LeftTextView.AddAttributedNewLine();
                    }

                    x.LeftTextView.AddAttributedText(match.MatchTypeName, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                    metricAdded = true;
                }

                // Nothing follows StadiumName, so metricAdded is not set after it.
                if (match.StadiumName.HasVisibleCharacters())
                {
                    if (metricAdded)
                    {
                        x.LeftTextView.AddAttributedNewLine();
                    }

                    x.LeftTextView.AddAttributedText(match.StadiumName, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                }

                x.LeftTextView.RenderAttributedText();
                x.RightTextView.RenderAttributedText();

                x.UpdateHeight();
            });
        }

        /// <summary>
        /// Only three views are refreshed. The assist and MOM views are not in the icon row for
        /// national attachments.
        /// </summary>
        private void UpdateIcons(PlayerNationalMatchModel match)
        {
            _goalView.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.NumberOfGoals.ToString());
            _yellowView.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), match.NumberOfYellowCards.ToString());
            _redView.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), match.NumberOfRedCards.ToString());
        }

        /// <summary>
        /// The cast assumes the child at this index is the row InitDetails added, and index 0 is
        /// the only one it creates.
        /// </summary>
        TwoColumnTextContainerView TextDetailRowViewAt(int index)
        {
            return (TwoColumnTextContainerView)_detailsViewStack.Children()[index];
        }
    }
}
