/*
 * Draws one referee absence as a list tile. It has three columns for start, end and union, split
 * by two thin vertical separators, with a recurrence icon at the right and an optional red
 * examiner note below. InitTile creates the views and activates their constraints once. UpdateTile
 * refills the same views from a RefAbsenceDTO on every bind and loads the three fonts only on
 * first use. DisplayTexts is read by index 0 to 3: entries 0 and 1 fill the start column and
 * entries 2 and 3 the end column, with 1 and 3 prefixed by "Kl.". An entry is skipped when
 * HasVisibleCharacters is false.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
	public class RefereeAbsenceTileView : ListItemTileView
	{
        /// <summary>
        /// From left to right these are the start, end and union columns.
        /// </summary>
        FDKLabel _label1;
        FDKLabel _label2;
        FDKLabel _label3;
        /// <summary>
        /// The container takes the fill-width and vertical constraints, while the label inside it
        /// carries its own padding and color.
        /// </summary>
        FrameLayout _examinerLabelContainer;
        FDKLabel _examinerLabel;
        FrameLayout _separator1;
        FrameLayout _separator2;

        /// <summary>
        /// Null until the first UpdateTile, then kept for later binds.
        /// </summary>
        Typeface _labelFont;
        Typeface _valueFont1;
        Typeface _valueFont2;

        ImageView _recurrenceIcon;

		public RefereeAbsenceTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
		{
            // The underlying cell color comes from the tile configuration, converted to a native
            // color.
            UnderlyingCellBackgroundColor = configuration.CellBackgroundColor.NativeColor();
		}

		/// <summary>
		/// The separators are 1 px wide and centred at 35% and 70% of the width. Their vertical
		/// span is tied to _label1 with a 5 px offset, and _separator2 copies _separator1. On a 400
		/// px tile the centres fall at 140 and 280 px, so column 1 runs from 20 px to about 140 px,
		/// and columns 2 and 3 start 10 px past each separator. The examiner container sits 5 px
		/// below _separator1, so it follows the first column's height, not the tallest column's.
		/// </summary>
		protected override void InitTile()
		{
            _separator1 = new FrameLayout(Context);
            _separator1.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            ContentView.Add(_separator1);
            _separator2 = new FrameLayout(Context);
            _separator2.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            ContentView.Add(_separator2);

			_label1 = LabelFactory.Create(Context, true);
			ContentView.Add(_label1);
            _label2 = LabelFactory.Create(Context, true);
            ContentView.Add(_label2);
            _label3 = LabelFactory.Create(Context, true);
            ContentView.Add(_label3);

            _recurrenceIcon = new ImageView(Context);
            _recurrenceIcon.SetResourceImageWithTint("ic_autorenew_white_36pt", StyleManager.AppColor.FootballBlack.Color);
            ContentView.Add(_recurrenceIcon);

            _examinerLabelContainer = new FrameLayout(Context);
            ContentView.Add(_examinerLabelContainer);
            // Uses the regular weight at the small body size in the call-to-action red. Its width
            // matches the container and its height wraps the text.
            _examinerLabel = LabelFactory.Create(Context, AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.BodySmall.Size);
            _examinerLabel.SetTextColor(StyleManager.AppColor.CtaRed.Color);
            _examinerLabel.SetPaddingTop(5.Px());
            _examinerLabel.SetPaddingBottom(10.Px());
            _examinerLabel.SetFrameLayoutParameters(LP.MatchParent, LP.WrapContent);
            _examinerLabelContainer.Add(_examinerLabel);


            (new[]
            {
                _separator1.Constrain(ConstraintAnchor.Top, _label1, ConstraintAnchor.Top, -5.Px()),
                _separator1.Constrain(ConstraintAnchor.Bottom, _label1, ConstraintAnchor.Bottom, -5.Px()),
                _separator1.ConstrainCenterXAtPercent(35),
                _separator1.ConstrainWidth(1.Px()),

                _separator2.Constrain(ConstraintAnchor.Top, _separator1, ConstraintAnchor.Top),
                _separator2.Constrain(ConstraintAnchor.Bottom, _separator1, ConstraintAnchor.Bottom),
                _separator2.ConstrainCenterXAtPercent(70),
                _separator2.ConstrainWidth(1.Px()),

                _label1.ConstrainTop(10.Px()),
                _label1.ConstrainLeft(20.Px()),
                _label1.Constrain(ConstraintAnchor.Right, _separator1, ConstraintAnchor.Left),
                _label1.ConstrainWrapHeight(),

                _label2.ConstrainTop(10.Px()),
                _label2.Constrain(ConstraintAnchor.Left, _separator1, ConstraintAnchor.Right, 10.Px()),
                _label2.Constrain(ConstraintAnchor.Right, _separator2, ConstraintAnchor.Left),
                _label2.ConstrainWrapHeight(),

                _label3.ConstrainTop(10.Px()),
                _label3.Constrain(ConstraintAnchor.Left, _separator2, ConstraintAnchor.Right, 10.Px()),
				_label3.ConstrainRight(15.Px()),
				_label3.ConstrainWrapHeight(),

                _recurrenceIcon.ConstrainCenterY(),
                _recurrenceIcon.ConstrainSize(20.Px()),
				_recurrenceIcon.ConstrainRight(10.Px()),
				_recurrenceIcon.ConstrainVisibility(visibility:ViewStates.Visible),

                _examinerLabelContainer.ConstrainFillWidth(20.Px()),
                _examinerLabelContainer.ConstrainWrapHeight(),
                _examinerLabelContainer.Constrain(ConstraintAnchor.Top, _separator1, ConstraintAnchor.Bottom, 5.Px())
            }).Activate();
		}

		public override void UpdateTile(object data)
		{
            if (_labelFont == null)
                _labelFont = AppResources.GetFont(MontserratFontWeight.Regular);
            if (_valueFont1 == null)
                _valueFont1 = AppResources.GetFont(MontserratFontWeight.Medium);
            if (_valueFont2 == null)
                _valueFont2 = AppResources.GetFont(MontserratFontWeight.Light);

			var absence = (RefAbsenceDTO)data;

			// Each label is reset and rebuilt on every update, so text from an earlier bind does
			// not remain on a reused tile.
			_label1.ResetAll();
            _label1.AddAttributedText("Fra", _labelFont, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.DarkGray.Color);
            // DisplayTexts is indexed directly, so an array with fewer than four entries throws.
            // If entry 0 is blank, the column shows only "Fra" plus the time line, if there is
            // one.
            if(absence.DisplayTexts[0].HasVisibleCharacters())
			{
                _label1.AddAttributedNewLine();
				_label1.AddAttributedText(absence.DisplayTexts[0], _valueFont1, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
			}
            if (absence.DisplayTexts[1].HasVisibleCharacters())
            {
                _label1.AddAttributedNewLine();
                _label1.AddAttributedText("Kl. " + absence.DisplayTexts[1], _valueFont2, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
			_label1.RenderAttributedText();

            _label2.ResetAll();
            _label2.AddAttributedText("Til", _labelFont, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.DarkGray.Color);
            if (absence.DisplayTexts[2].HasVisibleCharacters())
            {
                _label2.AddAttributedNewLine();
                _label2.AddAttributedText(absence.DisplayTexts[2], _valueFont1, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            if (absence.DisplayTexts[3].HasVisibleCharacters())
            {
                _label2.AddAttributedNewLine();
                _label2.AddAttributedText("Kl. " + absence.DisplayTexts[3], _valueFont2, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            _label2.RenderAttributedText();

            _label3.ResetAll();
            // Unlike the first two columns, the union column always adds the value line, with no
            // visibility check.
            _label3.AddAttributedText("Union", _labelFont, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.DarkGray.Color);
            _label3.AddAttributedNewLine();
            _label3.AddAttributedText(absence.UnionName, _valueFont1, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            _label3.RenderAttributedText();

            // A RecurrenceId of null or 0 both count as non-recurring. For example, 0 hides the
            // icon with Gone, and 7 shows it. Visibility is changed through a constraint in both
            // branches, which overrides the Visible state set in InitTile.
            if (absence.RecurrenceId != null && absence.RecurrenceId != 0)
            {
                (new[]
                {
                    _recurrenceIcon.ConstrainVisibility(visibility:ViewStates.Visible)
                }).Activate();
            }
            else
            {
                (new[]
                {
                    _recurrenceIcon.ConstrainVisibility(visibility:ViewStates.Gone)
                }).Activate();
            }

            // The localized text is wrapped in parentheses. Otherwise the label is cleared and set
            // to Gone, so the container, which wraps its content height, takes up no space.
            if(absence.IsAvailableAsExaminer)
            {
				_examinerLabel.Text = $"({TXT.Get("ref_available_as_examiner")})";
                _examinerLabel.Visible();
            }
            else
            {
                _examinerLabel.Text = null;
                _examinerLabel.Gone();
            }

			// The base update runs only after all content has been set.
			base.UpdateTile(data);
		}
    }
}
