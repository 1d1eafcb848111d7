/*
 * Provides the shared layout for team statistics cards: a title label over a vertical stack of
 * "name: value" lines. Subclasses choose the model type and its rows by overriding GetRows, and
 * can name a model in the configuration through ConfiguredModel. UpdateTile finds the model and
 * sets the title, then rebuilds the rows.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamStatistics;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    /// <summary>
    /// A team statistics card: the statistics model's title over one row per value ("name: value").
    /// The model is the tile's data (or the data's payload); else the one in the configuration.
    /// </summary>
    public abstract class TeamStatisticsListItemTileViewBase : ListItemTileView
    {
        FDKLabel _titleLabel;
        LinearLayout _rowsView;

        /// <summary>
        /// Null when the tile's configuration is of another type, so subclass overrides that read
        /// it must allow for null.
        /// </summary>
        protected PlayerStatisticTileConfiguration StatisticConfiguration => Configuration as PlayerStatisticTileConfiguration;

        protected TeamStatisticsListItemTileViewBase(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();

            _titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size);
            ContentView.AddViewWithId(_titleLabel);

            _rowsView = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            ContentView.AddViewWithId(_rowsView);

            ANLayoutConstraints.Activate(
                _titleLabel.ConstrainTop(),
                _titleLabel.ConstrainFillWidth(),
                _titleLabel.ConstrainWrapHeight(),
                _rowsView.ConstrainTopToBottom(_titleLabel),
                _rowsView.ConstrainFillWidth(),
                _rowsView.ConstrainWrapHeight()
            );
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // The model is looked for in this order: the data itself, then DataItem.Data, then
            // DataItem.Payload, and finally ConfiguredModel. A DataItem whose Data is not a stats
            // model can still supply its Payload.
            var model = data as IStatsModel ?? (data as DataItem)?.Data as IStatsModel ?? (data as DataItem)?.Payload as IStatsModel ?? ConfiguredModel;

            // The title is set and the old rows cleared before the null check, so a tile with no
            // model shows an empty title and no rows instead of stale ones.
            _titleLabel.Text = model?.ViewTitle ?? "";
            _rowsView.RemoveAllViews();
            if (model == null)
                return;

            foreach (var (name, value) in GetRows(model))
            {
                var row = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size);
                // A row named "Mål" with value "3" shows as "Mål: 3".
                row.Text = $"{name}: {value}";
                _rowsView.AddView(row);
            }
        }

        /// <summary>The model the configuration carries, used when the data holds none.</summary>
        protected virtual IStatsModel ConfiguredModel => null;

        /// <summary>
        /// May return no rows. The base draws exactly the pairs it yields, in the order they come.
        /// </summary>
        protected abstract IEnumerable<(string Name, string Value)> GetRows(IStatsModel model);
    }
}
