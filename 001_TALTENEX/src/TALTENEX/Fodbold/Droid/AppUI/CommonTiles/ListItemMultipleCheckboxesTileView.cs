/*
 * Renders a list tile with a title, an optional details line and a vertical column of checkboxes,
 * one for each item of a CheckboxListModel. InitTile builds the fixed skeleton once inside
 * StackView, stacking from top to bottom the title, the details, an empty checkbox container and a
 * 10 px bottom spacer. UpdateTile fills in the texts and then rebuilds the checkbox container from
 * scratch through FillCheckboxes, so each update discards the previous checkbox views. Ticking a
 * box passes the new value and that item's Id to the item's own callback.
 */
using System.Collections.Generic;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Microsoft.Maui.Graphics;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemMultipleCheckboxesTileView : ListItemTileView
    {
        private FDKLabel _title;
        private FDKLabel _details;
        /// <summary>
        /// Created once in InitTile; emptied and refilled on every UpdateTile that receives a
        /// CheckboxListModel.
        /// </summary>
        private LinearLayout _checkboxStack;

        public ListItemMultipleCheckboxesTileView(Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();

            StackView.SetSpacing(10.Px());

            _title = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, true);
            _title.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            StackView.AddView(_title);
            // Only the title gets the top margin; the details and checkbox container below it use
            // side margins alone, so the block's top gap comes from here.
            _title.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileTitleSideMargin, StyleManager.Dimension.TileTitleTopMargin, StyleManager.Dimension.TileTitleSideMargin, 0));

            _details = LabelFactory.Create(Context, AppResources.GetFont(Configuration.SubtitleFontWeight), Configuration.SubtitleFontSize, true);
            _details.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            StackView.AddView(_details);
            _details.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin, 0));

            _checkboxStack = new LinearLayout(Context);
            _checkboxStack.Orientation = Orientation.Vertical;
            _checkboxStack.SetSpacing(5.Px());
            StackView.AddView(_checkboxStack);
            _checkboxStack.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin, 0));

            var bottomSpacer = new FrameLayout(Context);
            StackView.AddView(bottomSpacer);
            bottomSpacer.SetLinearLayoutParameters(LP.MatchParent, 10.Px());
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // Any other data type leaves the title, details and checkboxes as they were, and only
            // the base update runs.
            if (data is CheckboxListModel model)
            {
                _title.Text = model.Title;

                // Details without visible characters are blanked and the label is hidden, rather
                // than left taking up space.
                if (model.Details.HasVisibleCharacters())
                {
                    _details.Text = model.Details;
                    _details.Hidden(false);
                }
                else
                {
                    _details.Text = "";
                    _details.Hidden(true);
                }

                // The container is cleared first so that repeated updates don't append a second
                // set of checkboxes.
                _checkboxStack.RemoveAllStackedSubviews();
                FillCheckboxes(model.CheckboxItems);
            }
        }

        private void FillCheckboxes(List<CheckboxItemModel> checkboxItems)
        {
            // A null or empty list leaves the container empty.
            if (checkboxItems.NotNullAndAny())
            {
                var test = true;
                checkboxItems.ForEach(item =>
                {
                    test = !test;
                    // The callback closure captures this item, so each box reports its own Id; the
                    // form argument is dropped, and an item whose CheckedChanged is null is
                    // ignored.
                    var item_checkbox = new FormCheckboxView(Context)
                    {
                        Description = item.Text,
                        InitiallyChecked = item.InitiallyChecked,
                        Margin = 5,
                        BoxedLayout = false,
                        CheckedChanged = (value, form) => item.CheckedChanged?.Invoke(value, item.Id)
                    };

                    _checkboxStack.AddView(item_checkbox);
                    item_checkbox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                    // Build() runs after the box is attached and given its layout parameters, and
                    // the item's Enabled flag is applied after that.
                    item_checkbox.Build();
                    item_checkbox.SetEnabled(item.Enabled);
                });
            }
        }
    }
}
