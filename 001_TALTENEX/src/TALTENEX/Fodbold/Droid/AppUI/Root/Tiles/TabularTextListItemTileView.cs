/*
 * Draws a title over a vertical stack of text lines, one line for each row in the configuration's
 * RowColumns. InitTile creates the title and the stack and pins the stack below the title.
 * UpdateTile then refills both, and the line texts come from the configuration alone.
 */
using System.Linq;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    /// <summary>
    /// A list row showing a title over a table of text: one line per row of the configuration's
    /// RowColumns, its columns' texts side by side.
    /// </summary>
    public class TabularTextListItemTileView : ListItemTileView
    {
        FDKLabel _titleLabel;
        LinearLayout _rowsView;

        /// <summary>
        /// Null when the configuration is of another type, and UpdateTile then shows the title with
        /// no rows.
        /// </summary>
        TabularTextListItemTileConfiguration TabularConfiguration => Configuration as TabularTextListItemTileConfiguration;

        public TabularTextListItemTileView(Context context, TabularTextListItemTileConfiguration configuration) : base(context, configuration)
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

        public void UpdateTile(string title, object data)
        {
            _titleLabel.Text = title ?? "";
            // Clears the old lines first, so calling UpdateTile again replaces the rows instead of
            // adding to them.
            _rowsView.RemoveAllViews();

            var rows = TabularConfiguration?.TextConfiguration?.RowColumns;
            if (rows == null)
                return;

            foreach (var row in rows)
            {
                var label = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size);
                // A row's column texts are joined with two spaces. Columns "1" and "Team" give "1
                // Team". A null column adds an empty text, and a null row gives an empty line.
                label.Text = string.Join("  ", (row ?? new()).Select(x => x?.Text ?? ""));
                _rowsView.AddView(label);
            }
        }
    }
}
