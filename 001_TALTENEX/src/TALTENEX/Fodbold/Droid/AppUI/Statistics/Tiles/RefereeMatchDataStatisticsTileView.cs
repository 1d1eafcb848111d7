/*
 * Shows one referee's card and result figures as a list tile: a centred header, a row with yellow
 * and red card counts, then a row with home wins, away wins and goals. InitTile builds every child
 * view once and places it with a ConstraintSet laid over vertical guides at 22, 50 and 78 percent
 * of the width. UpdateTile then puts the title in the header and, when the data is a
 * RefereeStatistic, writes a caption and a value into each count view. UpdateTile relies on the
 * views InitTile created, so InitTile has to run first.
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
    public class RefereeMatchDataStatisticsTileView : ListItemTileView
    {
        /// <summary>
        /// These views are assigned only in InitTile and stay null until then; UpdateTile writes to
        /// them without a null check.
        /// </summary>
        public FDKLabel HeaderLabel { get; private set; }
        public TeamStatisticsCardCountView YellowCardsView { get; private set; }
        public TeamStatisticsCardCountView RedCardsView { get; private set; }


        public TeamStatisticsSingleValueView HomeVictoryView { get; private set; }
        public TeamStatisticsSingleValueView AwayVictoryView { get; private set; }
        public TeamStatisticsSingleValueView GoalsView { get; private set; }


        public RefereeMatchDataStatisticsTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        /// <summary>
        /// Base setup runs first. Each child is then added to ContentView before the constraint
        /// block, because every Connect call below refers to a child's Id.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();

            HeaderLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, GravityFlags.CenterHorizontal);
            ContentView.AddViewWithId(HeaderLabel);

            YellowCardsView = new TeamStatisticsCardCountView(Context);
            ContentView.AddViewWithId(YellowCardsView);

            RedCardsView = new TeamStatisticsCardCountView(Context);
            ContentView.AddViewWithId(RedCardsView);

            HomeVictoryView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(HomeVictoryView);

            AwayVictoryView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(AwayVictoryView);

            GoalsView = new TeamStatisticsSingleValueView(Context);
            ContentView.AddViewWithId(GoalsView);


            var spacerLayout = new Android.Widget.FrameLayout(Context);
            ContentView.AddViewWithId(spacerLayout);


            // Each guide sits at a fixed fraction of the width: on a 1000 px wide content view
            // they lie at x = 220, 500 and 780. A wrap-content view tied on both sides to one
            // guide is centred on it, so a 100 px view on the 22 percent guide spans 170 to 270.
            var xLeftGuideId = ContentView.AddGuideAtPercent(Axis.X, 22, "xLeft");
            var x50pGuideId = ContentView.AddGuideAtPercent(Axis.X, 50, "x50p");
            var xRightGuideId = ContentView.AddGuideAtPercent(Axis.X, 78, "xRight");

            ContentView.DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(HeaderLabel, LP.WrapContent);
                x.ConstrainHeight(HeaderLabel, LP.WrapContent);
                x.ConstrainTop(HeaderLabel, 25.Px());
                // Tying both sides of the header to the same 50 percent guide keeps it centred
                // whatever the width of its text.
                x.Connect(HeaderLabel.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Left);
                x.Connect(HeaderLabel.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Right);

                x.ConstrainWidth(YellowCardsView, LP.WrapContent);
                x.ConstrainHeight(YellowCardsView, LP.WrapContent);
                x.Connect(YellowCardsView.Id, ConstraintSet.Top, HeaderLabel.Id, ConstraintSet.Bottom, 20.Px());
                // The yellow view is centred in the span from the left edge to 25.Px() short of
                // the middle. On 1000 px with a 25 px margin that span is 0 to 475, so the view's
                // centre lands near 237.
                x.Connect(YellowCardsView.Id, ConstraintSet.Left, ContentView.Id, ConstraintSet.Left);
                x.Connect(YellowCardsView.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Left, 25.Px());

                x.ConstrainWidth(RedCardsView, LP.WrapContent);
                x.ConstrainHeight(RedCardsView, LP.WrapContent);
                x.Connect(RedCardsView.Id, ConstraintSet.Top, HeaderLabel.Id, ConstraintSet.Bottom, 20.Px());
                // This mirrors the yellow view: the red view is centred between 25.Px() past the
                // middle and the right edge.
                x.Connect(RedCardsView.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Right, 25.Px());
                x.Connect(RedCardsView.Id, ConstraintSet.Right, ContentView.Id, ConstraintSet.Right);

                x.ConstrainWidth(HomeVictoryView, LP.WrapContent);
                x.ConstrainHeight(HomeVictoryView, LP.WrapContent);
                // All three second-row tops hang off the bottom of YellowCardsView and not
                // RedCardsView, so the row's vertical position follows only the yellow view's
                // height.
                x.Connect(HomeVictoryView.Id, ConstraintSet.Top, YellowCardsView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(HomeVictoryView.Id, ConstraintSet.Left, xLeftGuideId, ConstraintSet.Left);
                x.Connect(HomeVictoryView.Id, ConstraintSet.Right, xLeftGuideId, ConstraintSet.Right);


                x.ConstrainWidth(AwayVictoryView, LP.WrapContent);
                x.ConstrainHeight(AwayVictoryView, LP.WrapContent);
                x.Connect(AwayVictoryView.Id, ConstraintSet.Top, YellowCardsView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(AwayVictoryView.Id, ConstraintSet.Left, x50pGuideId, ConstraintSet.Left);
                x.Connect(AwayVictoryView.Id, ConstraintSet.Right, x50pGuideId, ConstraintSet.Right);

                x.ConstrainWidth(GoalsView, LP.WrapContent);
                x.ConstrainHeight(GoalsView, LP.WrapContent);
                x.Connect(GoalsView.Id, ConstraintSet.Top, YellowCardsView.Id, ConstraintSet.Bottom, 20.Px());
                x.Connect(GoalsView.Id, ConstraintSet.Left, xRightGuideId, ConstraintSet.Left);
                x.Connect(GoalsView.Id, ConstraintSet.Right, xRightGuideId, ConstraintSet.Right);

                // The 1 by 30 empty frame under HomeVictoryView reserves 30.Px() of room below the
                // second row.
                x.ConstrainWidth(spacerLayout, 1.Px());
                x.ConstrainHeight(spacerLayout, 30.Px());
                x.Connect(spacerLayout.Id, ConstraintSet.Top, HomeVictoryView.Id, ConstraintSet.Bottom);
                x.Connect(spacerLayout.Id, ConstraintSet.Left, xRightGuideId, ConstraintSet.Left);
                x.Connect(spacerLayout.Id, ConstraintSet.Right, xRightGuideId, ConstraintSet.Right);

                // ApplyTo is called last, after every constraint above has been recorded, and this
                // call is what gives ContentView the layout. Constraints changed after it only
                // take effect if the set is applied again.
                x.ApplyTo(ContentView);

            });

        }

        public override void UpdateTile(string title, object data)
        {
            // The base overload receives only the data; the title is handled here.
            base.UpdateTile(data);

            // The header is set before the type check, so it changes even when data is null or of
            // another type.
            HeaderLabel.Text = title;

            // For null or any type other than RefereeStatistic, the count views keep whatever text
            // they already held.
            if (data is RefereeStatistic)
            {
                var webData = (RefereeStatistic)data;

                // Captions are rewritten together with the values on each update, and each value
                // is shown through its own ToString.
                YellowCardsView.NameLabel.Text = "GULE KORT";
                YellowCardsView.ValueLabel.Text = webData.YellowCard.ToString();
                // The card views have their card style applied on every update, after their text
                // is set.
                YellowCardsView.ShowYellowCard();

                RedCardsView.NameLabel.Text = "RØDE KORT";
                RedCardsView.ValueLabel.Text = webData.RedCard.ToString();
                RedCardsView.ShowRedCard();

                HomeVictoryView.NameLabel.Text = "HJEMME-SEJRE";
                HomeVictoryView.ValueLabel.Text = webData.HomeVictory.ToString();

                AwayVictoryView.NameLabel.Text = "UDE-SEJRE";
                AwayVictoryView.ValueLabel.Text = webData.AwayVictory.ToString();

                GoalsView.NameLabel.Text = "MÅL";
                GoalsView.ValueLabel.Text = webData.Goals.ToString();
            }
        }

    }
}
