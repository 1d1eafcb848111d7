/*
 * Builds a list tile with a title over a vertical stack of rows, each row being a marker (a small
 * rounded square, "+" or "-") followed by a text. InitTile creates the title label and the stack
 * and anchors the stack 5.Px() under the title. UpdateTile renders the title with the configured
 * font weight, size and colour. It then calls UpdateRows, which rebuilds the stack from the data
 * list through AddRows and ends it with a 10.Px() spacer.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles
{
    using System;
    using System.Collections.Generic;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using TALTENEX.Fodbold.BLL.ControlConfiguration;
    using static TALTENEX.Fodbold.BLL.Lib;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Factories;
    using static TALTENEX.Fodbold.BLL.ControlConfiguration.ExerciseInfoListItemTileConfiguration;
    using Orientation = Android.Widget.Orientation;
    using View = Android.Views.View;

    public class ExerciseInfoListItemTileView : CommonTiles.ListItemTileView
    {
        // ── Constructor

        public ExerciseInfoListItemTileView(Context context, ExerciseInfoListItemTileConfiguration config) : base(context, config)
        {
            Configuration = config;
        }

        // ── Elements

        LinearLayout _stackView;
        FDKLabel _titleLbl;

        // ── Init

        protected override void InitTile()
        {
            base.InitTile();

            _titleLbl = new FDKLabel(Context);
            _titleLbl.Typeface = StyleManager.AppFont.ListItemTitle.Font;
            _titleLbl.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            _titleLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_titleLbl);

            // ── Stack

            _stackView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            // The gap between rows comes from the configuration and is converted with Px().
            _stackView.SetSpacing(((ExerciseInfoListItemTileConfiguration)Configuration).StackViewSpacing.Px());
            ContentView.AddViewWithId(_stackView);

            // ── Layout

            ANLayoutConstraints.Activate(
                _stackView.ConstrainTopToBottom(_titleLbl, 5.Px()),
                _stackView.ConstrainHeightGreaterThanOrEqualTo(0),
                _stackView.Constrain(ConstraintAnchor.Left, _titleLbl, ConstraintAnchor.Left, 2.Px()),
                _stackView.ConstrainRight(),
                _titleLbl.ConstrainTop(10.Px()),
                _titleLbl.ConstrainHeightGreaterThanOrEqualTo(0),
                _titleLbl.ConstrainLeft(20.Px()),
                _titleLbl.ConstrainRight()
            );
        }

        // Add rows

        LinearLayout AddRows(string focusPoint, LeftSideIcon icon)
        {
            LinearLayout rowView = new LinearLayout(Context);
            rowView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            rowView.Orientation = Orientation.Horizontal;
            // Each row is attached to the stack as soon as it is created, so rows appear in the
            // same order as the data list.
            _stackView.Add(rowView);

            // Only squaredCheckBox gets a drawn marker; every other icon gets a text marker
            // instead.
            if (icon == LeftSideIcon.squaredCheckBox)
            {
                // ── Image

                ImageView imageView = new ImageView(Context);
                // The marker is a 4.Px() square whose 8.Px() corner radius exceeds its size, and
                // it is centred vertically in the row.
                imageView.SetLinearLayoutParameters(4.Px(), 4.Px());
                imageView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.DarkGray.Color, radius: 8.Px());
                (imageView.LayoutParameters as LinearLayout.LayoutParams).Gravity = GravityFlags.CenterVertical;
                rowView.Add(imageView);
            }
            else
            {
                // ── Label

                FDKLabel lbl = new FDKLabel(Context);
                lbl.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
                lbl.SetTextColor(StyleManager.AppColor.DarkGray.Color);
                lbl.Typeface = StyleManager.AppFont.BodySmall.Font;
                lbl.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
                // plus shows "+", and any other non-checkbox icon shows "-".
                lbl.Text = icon == LeftSideIcon.plus ? "+" : "-";
                rowView.Add(lbl);
            }

            // ── Spacer

            rowView.AddSpacerView(17.Px());

            // ── Label

            FDKLabel infoTitleLbl = new FDKLabel(Context);
            infoTitleLbl.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
            infoTitleLbl.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            infoTitleLbl.Typeface = StyleManager.AppFont.BodySmall.Font;
            infoTitleLbl.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            infoTitleLbl.Text = focusPoint;
            rowView.Add(infoTitleLbl);

            return rowView;
        }

        // ── Update

        public override void UpdateTile(string title, object data)
        {
            // An empty string goes to the base as the second text because this tile draws its own
            // title in _titleLbl below.
            base.UpdateTile(title, "", data);

            // data must be a non-null List<Tuple<LeftSideIcon, string>>: another type throws
            // InvalidCastException here, and null fails at ForEach in UpdateRows.
            List<Tuple<LeftSideIcon, string>> items = (List<Tuple<LeftSideIcon, string>>)data;

            // The label is reset before the new title is added, so repeated updates show only the
            // latest title.
            _titleLbl.ResetAll();
            _titleLbl.AddAttributedText(title, AppResources.GetFont(Configuration.TitleFontWeight), Configuration.TitleFontSize, Configuration.TitleTextColor.ToColor());
            _titleLbl.RenderAttributedText();

            UpdateRows(items);
        }

        // ── Update rows

        void UpdateRows(List<Tuple<LeftSideIcon, string>> items)
        {
            // The stack is cleared first so that each update rebuilds the rows from the given list
            // only.
            _stackView.RemoveAllStackedSubviews();

            // Item2 (the text) and Item1 (the icon) are passed in the reverse of the tuple order
            // to match AddRows' parameter order.
            items.ForEach(x => AddRows(x.Item2, x.Item1));

            _stackView.AddSpacerView(10.Px());
        }
    }
}
