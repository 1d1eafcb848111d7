/*
 * Builds and fills a list tile of referee statistics: a centered title above a row of three
 * caption-and-value views. InitTile creates the views and places vertical guides at 22, 50 and 78
 * percent of the width. It then centers the title on the middle guide and one value view on each
 * guide. UpdateTile later writes the title and, when the data is a RefereeStatistic, the captions
 * and values. UpdateTile relies on the views that InitTile creates, so InitTile must have run
 * first.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Statistics.Views;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Charts;
using ConstraintSide = AlreTor.BLL.CurrentPlatform.ConstraintAnchor;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class RefereeOtherStatisticsTileView : ListItemTileView
    {
        // Properties
        public FDKLabel HeaderLabel { get; private set; }
        public TeamStatisticsSingleValueView MostMatchWeekDayView { get; private set; }
        public TeamStatisticsSingleValueView HaulageView { get; private set; }
        public TeamStatisticsSingleValueView MatchSelectedView { get; private set; }

        public RefereeOtherStatisticsTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();

            HeaderLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, GravityFlags.CenterHorizontal);
            ContentView.AddViewWithId(HeaderLabel);

            MostMatchWeekDayView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(MostMatchWeekDayView);

            HaulageView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(HaulageView);

            MatchSelectedView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(MatchSelectedView);

            var spacerLayout = new Android.Widget.FrameLayout(Context);
            ContentView.AddViewWithId(spacerLayout);

            // These guide ids are the only horizontal anchors used below. With a 1000 px wide
            // content view the guides sit at 220, 500 and 780, giving three columns whose centers
            // are 280 apart.
            var xLeftGuideId = ContentView.AddGuideAtPercent(Axis.X, 22, "xLeft");
            var x50pGuideId = ContentView.AddGuideAtPercent(Axis.X, 50, "x50p");
            var xRightGuideId = ContentView.AddGuideAtPercent(Axis.X, 78, "xRight");

            // Every view is added to ContentView before this block, because the constraints below
            // refer to the views by their Id.
            ContentView.DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(HeaderLabel, LP.WrapContent);
                x.ConstrainHeight(HeaderLabel, LP.WrapContent);
                x.ConstrainTop(HeaderLabel, 25.Px());
                // Tying both the left and right edges of a wrap-content view to the same guide
                // centers it on that guide. The same pattern places each statistic view below.
                x.Connect(HeaderLabel.Id, (int)ConstraintSide.Left, x50pGuideId, (int)ConstraintSide.Left);
                x.Connect(HeaderLabel.Id, (int)ConstraintSide.Right, x50pGuideId, (int)ConstraintSide.Right);

                x.ConstrainWidth(MostMatchWeekDayView, LP.WrapContent);
                x.ConstrainHeight(MostMatchWeekDayView, LP.WrapContent);
                // All three statistic views hang from the header's bottom with the same margin, so
                // their tops line up in one row.
                x.Connect(MostMatchWeekDayView.Id, (int)ConstraintSide.Top, HeaderLabel.Id, (int)ConstraintSide.Bottom, 20.Px());
                x.Connect(MostMatchWeekDayView.Id, (int)ConstraintSide.Left, xLeftGuideId, (int)ConstraintSide.Left);
                x.Connect(MostMatchWeekDayView.Id, (int)ConstraintSide.Right, xLeftGuideId, (int)ConstraintSide.Right);

                x.ConstrainWidth(HaulageView, LP.WrapContent);
                x.ConstrainHeight(HaulageView, LP.WrapContent);
                x.Connect(HaulageView.Id, (int)ConstraintSide.Top, HeaderLabel.Id, (int)ConstraintSide.Bottom, 20.Px());
                x.Connect(HaulageView.Id, (int)ConstraintSide.Left, x50pGuideId, (int)ConstraintSide.Left);
                x.Connect(HaulageView.Id, (int)ConstraintSide.Right, x50pGuideId, (int)ConstraintSide.Right);

                x.ConstrainWidth(MatchSelectedView, LP.WrapContent);
                x.ConstrainHeight(MatchSelectedView, LP.WrapContent);
                x.Connect(MatchSelectedView.Id, (int)ConstraintSide.Top, HeaderLabel.Id, (int)ConstraintSide.Bottom, 20.Px());
                x.Connect(MatchSelectedView.Id, (int)ConstraintSide.Left, xRightGuideId, (int)ConstraintSide.Left);
                x.Connect(MatchSelectedView.Id, (int)ConstraintSide.Right, xRightGuideId, (int)ConstraintSide.Right);

                // The thin spacer extends a fixed height below the bottom of MostMatchWeekDayView,
                // centered on the right guide. It has no content and only occupies space in the
                // layout.
                x.ConstrainWidth(spacerLayout, 1.Px());
                x.ConstrainHeight(spacerLayout, 30.Px());
                x.Connect(spacerLayout.Id, (int)ConstraintSide.Top, MostMatchWeekDayView.Id, (int)ConstraintSide.Bottom);
                x.Connect(spacerLayout.Id, (int)ConstraintSide.Left, xRightGuideId, (int)ConstraintSide.Left);
                x.Connect(spacerLayout.Id, (int)ConstraintSide.Right, xRightGuideId, (int)ConstraintSide.Right);

                // Finaliser layouttet
                x.ApplyTo(ContentView);
            });
        }

        public override void UpdateTile(string title, object data)
        {
            // Only the data goes to the base overload; the title is written to HeaderLabel here.
            base.UpdateTile(data);

            HeaderLabel.Text = title;

            // For any other data type, only the header changes and the three value views keep
            // whatever text they already show.
            if (data is RefereeStatistic item)
            {
                // The embedded line break splits the caption over two lines.
                MostMatchWeekDayView.NameLabel.Text = "FLEST KAMPE\r\nPÅ UGEDAG";
                // A null weekday shows "-". Otherwise it is upper-cased with the current culture,
                // so "monday" becomes "MONDAY".
                MostMatchWeekDayView.ValueLabel.Text = item.MostMatchWeekDay?.ToUpper() ?? "-";
                // The weekday value is a word rather than a number, so its font size is set to the
                // body size, cast to int for the property.
                MostMatchWeekDayView.ValueLabelFontSize = (int)StyleManager.AppFont.Body.Size;
                HaulageView.NameLabel.Text = "KØRTE KM.";
                HaulageView.ValueLabel.Text = item.Haulage.ToString();
                MatchSelectedView.NameLabel.Text = "VÆLG-SELV\r\nKAMPE";
                MatchSelectedView.ValueLabel.Text = item.MatchSelected.ToString();
            }
        }
    }
}
