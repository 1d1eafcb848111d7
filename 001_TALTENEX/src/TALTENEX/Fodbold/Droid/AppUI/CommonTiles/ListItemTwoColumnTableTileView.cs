using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    /// <summary>
    /// List row with the usual title and a two-column table of text rows below it (left and
    /// right rows paired by index), filled from the configuration and again by FillTextRows.
    /// </summary>
    public class ListItemTwoColumnTableTileView : ListItemTileView
    {
        private TwoColumnTextContainerView.StackLayout _table;

        public ListItemTwoColumnTableTileView(Context context, TwoColumnTextListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();
            var config = Configuration as TwoColumnTextListItemTileConfiguration;
            _table = new TwoColumnTextContainerView.StackLayout(Context);
            if (config != null)
            {
                _table.Spacing = (int)config.Spacing;
                _table.Weights = (config.TextConfiguration.LeftWeight, config.TextConfiguration.RightWeight);
                config.TextConfiguration.UpdateText = text => _table.Fill(text.LeftText, text.RightText);
            }
            StackView.Add(_table);
            _table.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            if (config != null && (config.LeftTextRows != null || config.RightTextRows != null))
            {
                FillTextRows(config.LeftTextRows, config.RightTextRows);
            }
        }

        public override void UpdateTile(string title, string subtitle, object data)
        {
            UpdateTile(title, subtitle, data, null);
        }

        /// <summary>Replaces the table's rows (the table clears its old ones); a missing side counts as no rows.</summary>
        public void FillTextRows(TextRow[] left, TextRow[] right)
        {
            _table?.Fill(left ?? new TextRow[0], right ?? new TextRow[0]);
        }
    }
}
