/*
 * Shows how many matches a referee has taken part in, by role, as a list tile: a centred header
 * over two rows of three labelled values. The top row holds total matches, main referee and line
 * referee; the bottom row holds futsal, developer and supervisor. InitTile creates each child once
 * and constrains it with a ConstraintSet, so the three columns of both rows are centred on
 * vertical guides at 22, 50 and 78 percent of the width. UpdateTile writes the title to the header
 * and, for a RefereeStatistic, fills each caption and value. It relies on InitTile having created
 * those views first.
 */
using Android.Content;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Statistics.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Charts;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class RefereeMatchStatisticsTileView : ListItemTileView
    {
        /// <summary>
        /// These views are assigned only in InitTile and are null before it runs; UpdateTile
        /// dereferences them directly.
        /// </summary>
        public FDKLabel HeaderLabel { get; private set; }
        public TeamStatisticsSingleValueView MatchesView { get; private set; }
        public TeamStatisticsSingleValueView MainRefereeView { get; private set; }
        public TeamStatisticsSingleValueView LineRefereeView { get; private set; }
        public TeamStatisticsSingleValueView FutsalView { get; private set; }
        public TeamStatisticsSingleValueView DeveloperView { get; private set; }
        public TeamStatisticsSingleValueView SupervisorView { get; private set; }


        public RefereeMatchStatisticsTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        /// <summary>
        /// Base setup runs before anything is added to ContentView. Every child gets its Id through
        /// AddViewWithId before the constraint block, which connects views by Id.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();

            HeaderLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, GravityFlags.CenterHorizontal);
            ContentView.AddViewWithId(HeaderLabel);

            MatchesView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(MatchesView);

            MainRefereeView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(MainRefereeView);

            LineRefereeView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(LineRefereeView);

            FutsalView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(FutsalView);

            DeveloperView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(DeveloperView);

            SupervisorView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(SupervisorView);


            var spacerLayout = new Android.Widget.FrameLayout(Context);
            ContentView.AddViewWithId(spacerLayout);


            // The guides split the width at fixed fractions. On a 1000 px content view they sit at
            // x = 220, 500 and 780, and each column below is centred on one of them.
            var xLeftGuideId = ContentView.AddGuideAtPercent(Axis.X, 22, "xLeft");
            var x50pGuideId = ContentView.AddGuideAtPercent(Axis.X, 50, "x50p");
            var xRightGuideId = ContentView.AddGuideAtPercent(Axis.X, 78, "xRight");

            ContentView.DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(HeaderLabel, LP.WrapContent);
                x.ConstrainHeight(HeaderLabel, LP.WrapContent);
                x.ConstrainTop(HeaderLabel, 25.Px());
                // Tying both the left and right sides to the 50 percent guide centres the header
                // regardless of its text width.
                x.Connect(HeaderLabel.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Left);
                x.Connect(HeaderLabel.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Right);


                x.ConstrainWidth(MatchesView, LP.WrapContent);
                x.ConstrainHeight(MatchesView, LP.WrapContent);
                // The top-row views all start 20.Px() below the header's bottom.
                x.Connect(MatchesView.Id, ConstraintSet.Top, HeaderLabel.Id, ConstraintSet.Bottom, 20.Px());
                // Both sides go to the same guide, so a view 80 px wide on a 1000 px tile spans
                // 180 to 260.
                x.Connect(MatchesView.Id, ConstraintSet.Left, xLeftGuideId, ConstraintSet.Left);
                x.Connect(MatchesView.Id, ConstraintSet.Right, xLeftGuideId, ConstraintSet.Right);

                x.ConstrainWidth(MainRefereeView, LP.WrapContent);
                x.ConstrainHeight(MainRefereeView, LP.WrapContent);
                x.Connect(MainRefereeView.Id, ConstraintSet.Top, HeaderLabel.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(MainRefereeView.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Left);
                x.Connect(MainRefereeView.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Right);

                x.ConstrainWidth(LineRefereeView, LP.WrapContent);
                x.ConstrainHeight(LineRefereeView, LP.WrapContent);
                x.Connect(LineRefereeView.Id, ConstraintSet.Top, HeaderLabel.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(LineRefereeView.Id, ConstraintSet.Left, xRightGuideId, ConstraintSet.Left);
                x.Connect(LineRefereeView.Id, ConstraintSet.Right, xRightGuideId, ConstraintSet.Right);

                x.ConstrainWidth(FutsalView, LP.WrapContent);
                x.ConstrainHeight(FutsalView, LP.WrapContent);
                // All three bottom-row tops follow MatchesView's bottom only. The row's height
                // offset therefore depends on the first column, even if MainRefereeView or
                // LineRefereeView is taller.
                x.Connect(FutsalView.Id, ConstraintSet.Top, MatchesView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(FutsalView.Id, ConstraintSet.Left, xLeftGuideId, ConstraintSet.Left);
                x.Connect(FutsalView.Id, ConstraintSet.Right, xLeftGuideId, ConstraintSet.Right);

                x.ConstrainWidth(DeveloperView, LP.WrapContent);
                x.ConstrainHeight(DeveloperView, LP.WrapContent);
                x.Connect(DeveloperView.Id, ConstraintSet.Top, MatchesView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(DeveloperView.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Left);
                x.Connect(DeveloperView.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Right);

                x.ConstrainWidth(SupervisorView, LP.WrapContent);
                x.ConstrainHeight(SupervisorView, LP.WrapContent);
                x.Connect(SupervisorView.Id, ConstraintSet.Top, MatchesView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(SupervisorView.Id, ConstraintSet.Left, xRightGuideId, ConstraintSet.Left);
                x.Connect(SupervisorView.Id, ConstraintSet.Right, xRightGuideId, ConstraintSet.Right);


                // The 1 by 30 empty frame under FutsalView reserves 30.Px() of room beneath the
                // bottom row.
                x.ConstrainWidth(spacerLayout, 1.Px());
                x.ConstrainHeight(spacerLayout, 30.Px());
                x.Connect(spacerLayout.Id, ConstraintSet.Top, FutsalView.Id, ConstraintSet.Bottom);
                x.Connect(spacerLayout.Id, ConstraintSet.Left, xRightGuideId, ConstraintSet.Left);
                x.Connect(spacerLayout.Id, ConstraintSet.Right, xRightGuideId, ConstraintSet.Right);

                // ApplyTo runs after all constraints are recorded and transfers them to
                // ContentView. Later edits to the set need another apply.
                x.ApplyTo(ContentView);

            });

        }

        public override void UpdateTile(string title, object data)
        {
            // Only the data goes to the base overload; the title is set on the header just below.
            base.UpdateTile(data);

            // The header is updated before the type check, so it changes even when the data is
            // null or not a RefereeStatistic.
            HeaderLabel.Text = title;

            // A null or unrecognised data object leaves the six value views with their previous
            // text.
            if (data is RefereeStatistic)
            {
                var webData = (RefereeStatistic)data;


                // Each caption is rewritten together with its value on every update, and the value
                // text is whatever that field's ToString returns.
                MatchesView.NameLabel.Text = "KAMPE I ALT";
                MatchesView.ValueLabel.Text = webData.Matches.ToString();

                MainRefereeView.NameLabel.Text = "DOMMER";
                MainRefereeView.ValueLabel.Text = webData.MainReferee.ToString();

                LineRefereeView.NameLabel.Text = "LINJEDOM.";
                LineRefereeView.ValueLabel.Text = webData.LineReferee.ToString();

                FutsalView.NameLabel.Text = "FUTSAL-KAMPE";
                FutsalView.ValueLabel.Text = webData.Futsal.ToString();

                DeveloperView.NameLabel.Text = "UDVIKLER";
                DeveloperView.ValueLabel.Text = webData.Developer.ToString();

                SupervisorView.NameLabel.Text = "VEJLEDER";
                SupervisorView.ValueLabel.Text = webData.Supervisor.ToString();

            }
        }

    }
}
