/*
 * Builds and fills a card-style list tile for a match item that has a selected state. InitTile
 * creates three vertically chained sections: distance and status markers on top, a team matchup in
 * the middle, and row name and time at the bottom. It keeps each view in a field and pins the
 * sections with layout constraints. UpdateTile then writes a RefereeMatchSelect into those fields,
 * so it depends on InitTile having run first. The item's selection decides the background colour
 * and which of two groups of markers in the top-right stack is visible.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using System;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    public class RefereeMatchSelectTileView : ListItemTileView
    {
        private SSConstraintLayout _topSection;
        private SSConstraintLayout _midSection;
        private SSConstraintLayout _bottomSection;

        private LinearLayout _topLeftStackView;
        private LinearLayout _topRightStackView;
        private LinearLayout _bottomLeftStackView;
        private LinearLayout _bottomRightStackView;

        private StatusLabel _absenceStatus;
        private StatusLabel _accessibilityStatus;
        private ImageView _selectedIcon;

        private TeamMatchupView _matchupView;

        private FDKLabel _distanceLabel;
        private FDKLabel _selectedLabel;
        private FDKLabel _rowNameLabel;
        private FDKLabel _timeLabel;

        public RefereeMatchSelectTileView(Context context, ListItemTileConfiguration configuration)
            : base(context, configuration)
        {
        }

        /// <summary>
        /// Overrides the base hook with no action; the content view's background is instead set in
        /// UpdateTile, rounded and coloured by the item's selection state.
        /// </summary>
        protected override void OnSetContentViewBackground()
        {
            // Det her styres af data
        }

        protected override void InitTile()
        {
            // Set before base.InitTile runs, so the flag is already on during the base setup; the
            // date view itself is created by InitDateView at the end of this method.
            Configuration.RenderLeftSideDateView = true;
            // Lets child views draw outside this tile's bounds instead of being cut off at its
            // edges.
            SetClipChildren(false);
            base.InitTile();

            _topSection = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_topSection);

            _topLeftStackView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            _topLeftStackView.SetSpacing(2.Px());
            _topSection.AddViewWithId(_topLeftStackView);

            _distanceLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
            _topLeftStackView.Add(_distanceLabel);

            _topRightStackView = new LinearLayout(Context);
            _topRightStackView.SetSpacing(StyleManager.Dimension.TileInnerSpacing);
            // The stack keeps the default horizontal orientation, so the status labels, selected
            // label and checkmark sit side by side, aligned right and vertically centred.
            _topRightStackView.SetGravity(GravityFlags.CenterVertical | GravityFlags.Right);
            _topSection.AddViewWithId(_topRightStackView);

            // Built once here with its title; UpdateTile later passes the same text key again
            // together with the colour style for each item.
            _accessibilityStatus = new StatusLabel(Context, TXT.Get("accesibility"))
            {
                TitleFont = StyleManager.AppFont.Medium()
            };
            _accessibilityStatus.Build();
            _topRightStackView.Add(_accessibilityStatus);

            _absenceStatus = new StatusLabel(Context, TXT.Get("absence"))
            {
                TitleFont = StyleManager.AppFont.Medium()
            };
            _absenceStatus.Build();
            _topRightStackView.Add(_absenceStatus);

            _selectedLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
            _selectedLabel.Text = "Påsat";
            _topRightStackView.Add(_selectedLabel);
            // Wrap-content size is applied after the label is added to the stack.
            _selectedLabel.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

            _selectedIcon = new ImageView(Context);
            _selectedIcon.SetImageReference(new ImageReference("Checkmark_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.GrassGreen.ColorInfo));
            _topRightStackView.Add(_selectedIcon);
            // The checkmark is fixed at 20 by 20 px rather than sized by its image.
            _selectedIcon.SetLinearLayoutParameters(20.Px(), 20.Px());

            _midSection = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_midSection);

            // Build must run before the view is added, because UpdateTile only calls UpdateTeams
            // on it.
            _matchupView = new TeamMatchupView(Context);
            _matchupView.Build();
            _midSection.AddViewWithId(_matchupView);

            _bottomSection = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_bottomSection);

            _bottomLeftStackView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            _bottomLeftStackView.SetSpacing(2.Px());
            _bottomSection.Add(_bottomLeftStackView);

            _rowNameLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size);
            _rowNameLabel.SetLineSpacingMultiplier(1.0f);
            // At most two lines, so a long row name cannot push the bottom section taller than two
            // text lines.
            _rowNameLabel.SetMaxLines(2);
            _bottomLeftStackView.Add(_rowNameLabel);

            _bottomRightStackView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            _bottomRightStackView.SetSpacing(2.Px());
            _bottomRightStackView.SetGravity(GravityFlags.CenterVertical | GravityFlags.Right);
            _bottomSection.Add(_bottomRightStackView);

            _timeLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
            _timeLabel.Gravity = GravityFlags.Right;
            _timeLabel.SetLineSpacingMultiplier(1.0f);
            _bottomRightStackView.Add(_timeLabel);

            // The sections form a vertical chain: top is pinned to the top padding, mid sits one
            // inner spacing below top, and bottom sits one spacing below mid and is pinned to the
            // bottom padding. Each left stack's right edge is tied to its right stack's left edge,
            // so left text gets whatever width the right side leaves. The bottom-right stack keeps
            // at least 60 px for the time.
            ANLayoutConstraints.Activate(
                _topSection.ConstrainTop(StyleManager.Dimension.TileOuterPadding),
                _topSection.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _topSection.ConstrainWrapHeight(),
                _topLeftStackView.ConstrainTop(),
                _topLeftStackView.ConstrainLeft(),
                _topLeftStackView.ConstrainWrapHeight(),
                _topLeftStackView.Constrain(ConstraintAnchor.Right, _topRightStackView, ConstraintAnchor.Left, StyleManager.Dimension.TileInnerSpacing),
                _topRightStackView.ConstrainTop(),
                _topRightStackView.ConstrainRight(),
                _topRightStackView.ConstrainWrap(),

                _midSection.Constrain(ConstraintAnchor.Top, _topSection, ConstraintAnchor.Bottom, StyleManager.Dimension.TileInnerSpacing),
                _midSection.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _midSection.ConstrainWrapHeight(),
                _matchupView.ConstrainFillWidth(),
                _matchupView.ConstrainWrapHeight(),

                _bottomSection.Constrain(ConstraintAnchor.Top, _midSection, ConstraintAnchor.Bottom, StyleManager.Dimension.TileInnerSpacing),
                _bottomSection.ConstrainBottom(StyleManager.Dimension.TileOuterPadding),
                _bottomSection.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _bottomSection.ConstrainWrapHeight(),
                _bottomLeftStackView.ConstrainTop(),
                _bottomLeftStackView.ConstrainLeft(),
                _bottomLeftStackView.ConstrainWrapHeight(),
                _bottomLeftStackView.Constrain(ConstraintAnchor.Right, _bottomRightStackView, ConstraintAnchor.Left, StyleManager.Dimension.TileInnerSpacing),
                _bottomRightStackView.ConstrainTop(),
                _bottomRightStackView.ConstrainRight(),
                _bottomRightStackView.ConstrainMinWidth(60.Px()),
                _bottomRightStackView.ConstrainWrapHeight()
            );

            // Called after the constraints are active, so the date view is set up once this tile's
            // own layout is in place.
            InitDateView();
        }

        public override void UpdateTile(object data)
        {
            // The base update runs for any data; the tile's own views change only when the data is
            // a RefereeMatchSelect.
            base.UpdateTile(data);

            if (data is RefereeMatchSelect r)
            {
                // Selected items get the avocado green card and unselected ones white, both with
                // the card corner radius.
                ContentView.SetRoundedBackground(r.IsSelected ? StyleManager.AppColor.AvocadoGreen.Color : StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);

                // DayOfWeek counts from Sunday as 0 to Saturday as 6 and indexes the short
                // day-name array; a match on Wednesday the 14th uses entry 3 and the text "14".
                UpdateDateView(DateHelper.DanishDayNamesShort[(int)r.MatchDate.DayOfWeek] ?? "", r.MatchDate.Day.ToString() ?? "", Configuration.DateViewTextColor.NativeColor());

                _distanceLabel.Text = r.DistanceToStadium.ToDanishKilometersDisplay();

                _matchupView.UpdateTeams(r.HomeTeamName, r.HomeTeamLogoUrl, r.AwayTeamName, r.AwayTeamLogoUrl, null);

                // A null row name shows a fixed fallback text instead of an empty label.
                _rowNameLabel.Text = r.RowName ?? "Uspecificeret række";
                // A time such as "18:30" becomes "Kl. 18:30"; when HasVisibleCharacters is false,
                // a dashed placeholder is shown.
                _timeLabel.Text = r.MatchTime.HasVisibleCharacters() ? $"Kl. {r.MatchTime}" : "Kl. --:--";

                // The two marker groups are mutually exclusive: selected shows only the label and
                // checkmark, unselected shows only the two status labels. Each branch both hides
                // and shows, because a recycled tile may still show the previous item's markers.
                if (r.IsSelected)
                {
                    _accessibilityStatus.Hide();
                    _absenceStatus.Hide();

                    _selectedLabel.Show();
                    _selectedIcon.Show();
                }
                else
                {
                    _selectedLabel.Hide();
                    _selectedIcon.Hide();

                    // Green when the item is accessible and red when not; the absence label below
                    // follows the same rule with HasAbsence.
                    _accessibilityStatus.Update(TXT.Get("accesibility"), null, r.IsAccessible ? StatusLabel.LabelStyle.DKGreen : StatusLabel.LabelStyle.Red);
                    _accessibilityStatus.Show();

                    _absenceStatus.Update(TXT.Get("absence"), null, r.HasAbsence ? StatusLabel.LabelStyle.DKGreen : StatusLabel.LabelStyle.Red);
                    _absenceStatus.Show();
                }
            }
        }
    }
}
