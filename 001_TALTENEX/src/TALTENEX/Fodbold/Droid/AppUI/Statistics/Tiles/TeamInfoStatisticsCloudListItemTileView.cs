/*
 * Builds a list tile that shows six team statistics as stat cards, two per row in three rows.
 * InitTile inflates the row layout into a constraint holder and puts a 10px spacer under it.
 * UpdateTile, given a TeamStatisticsDTO, fills the rows only on its first call, guarded by the
 * rendered flag. Each card comes from one of two GetGeneralStatView overloads: one paints a yellow
 * or red card background and hides the icon, the other shows an icon and a unit and hides the card
 * holder. Counts and averages of zero or less are shown as "-".
 */
using Android.Content;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using Android.Runtime;
using AlreTor.BLL.CurrentPlatform.Views;
using System.Drawing;
using Microsoft.Maui.Graphics;
using Android.Content.Res;
using Color = Android.Graphics.Color;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AndroidX.Core.Content;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Android.Views.Animations;
using Object = Java.Lang.Object;
using Android.Util;
using AlreTor.BLL;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Graphics;
using AndroidX.Core.Graphics.Drawable;
using MDrawable = AndroidX.Core.Graphics.Drawable.DrawableCompat;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Android.Widget;
using TextAlignment = Android.Views.TextAlignment;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using JetBrains.Annotations;
using Styling = TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class TeamInfoStatisticsCloudListItemTileView : ListItemTileView
    {
        /// <summary>
        /// Flag to determine if the view has been rendered to avoid building the tile multiple times due to re-rendering.
        /// </summary>
        bool rendered = false;


        public TeamInfoStatisticsCloudListItemTileView(global::Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }


        /// <summary>
        /// Builds the fixed frame once: the inflated rows fill the width at the top left, and a
        /// spacer 1 wide and 10px tall sits directly below as bottom padding.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();

            SSConstraintLayout contentHolder = new SSConstraintLayout(Context);
            // The holder is added before the constraint set is built, because the Connect call
            // below refers to contentHolder.Id.
            ContentView.AddViewWithId(contentHolder);
            ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.team_stats_statistics_cloud_item, contentHolder);

            FrameLayout bottomSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(bottomSpacer);

            ContentView.DefaultConstraintSet.With(x =>
            {
                //Title taking full width
                ConstraintExtensions.ConstrainWidth(x, contentHolder, LP.MatchParent);

                //Title taking as much vertical space it needs
                ConstraintExtensions.ConstrainHeight(x, contentHolder, LP.WrapContent);

                //Title having no margin to top 
                ConstraintExtensions.ConstrainTop(x, contentHolder);
                ConstraintExtensions.ConstrainLeft(x, contentHolder);


                ConstraintExtensions.ConstrainWidth(x, bottomSpacer, 1);
                ConstraintExtensions.ConstrainHeight(x, bottomSpacer, 10.Px());
                // Ties the spacer's top to the holder's bottom with no gap, so the spacer moves
                // down as the rows grow.
                x.Connect(bottomSpacer.Id, ConstraintSet.Top, contentHolder.Id, ConstraintSet.Bottom, 0.Pixels());
                ConstraintExtensions.ConstrainLeft(x, bottomSpacer);
            });
        }

        /// <summary>
        /// The cast needs a TeamStatisticsDTO and throws InvalidCastException for any other type.
        /// After the first call, later calls do not change the shown values, because no existing
        /// card is updated.
        /// </summary>
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            TeamStatisticsDTO item = (TeamStatisticsDTO)data;
            if (!rendered)
            {
                // Each row is a LinearLayout from the inflated layout and gets a 20px top margin
                // before its two cards are added.
                FindViewById<LinearLayout>(Resource.Id.firstRow).With(x =>
                {
                    (x.LayoutParameters as LinearLayout.LayoutParams).TopMargin = 20.Pixels();
                    x.AddView(GetGeneralStatView("KAMPE", ToPlayerStisticsValueString(item.Matches), Resource.Drawable.team_stats_icon_matches));
                    x.AddView(GetGeneralStatView("MÅL", ToPlayerStisticsValueString(item.Goals), Resource.Drawable.team_stats_icon_admin));
                });
                FindViewById<LinearLayout>(Resource.Id.secondRow).With(x =>
                {
                    (x.LayoutParameters as LinearLayout.LayoutParams).TopMargin = 20.Pixels();
                    x.AddView(GetGeneralStatView("HØJDE GNS.", ToPlayerStisticsValueString(item.AvgHeight), Resource.Drawable.team_stats_icon_height, "cm"));
                    // The height unit is the fixed text "cm", while the age unit is the localized
                    // "years" text in lower case.
                    x.AddView(GetGeneralStatView("ALDER GNS.", ToPlayerStisticsValueString(item.AvgAge), Resource.Drawable.team_stats_icon_age, TXT.Get("years").ToLower()));
                });
                FindViewById<LinearLayout>(Resource.Id.thirdRow).With(x =>
                {
                    (x.LayoutParameters as LinearLayout.LayoutParams).TopMargin = 20.Pixels();
                    // These cards use the string overload, so "yellow" and "red" choose the card
                    // background instead of an icon.
                    x.AddView(GetGeneralStatView("GULE KORT", ToPlayerStisticsValueString(item.YellowCards), "yellow"));
                    x.AddView(GetGeneralStatView("RØDE KORT", ToPlayerStisticsValueString(item.RedCards), "red"));

                });

                // Set only after all three rows are filled, so a second call cannot add a
                // duplicate set of cards.
                rendered = true;
            }
        }

        /// <summary>
        /// Gives 12 as "12", and both 0 and -3 as "-".
        /// </summary>
        public static string ToPlayerStisticsValueString(int v)
        {
            return v > 0 ? v.ToString() : "-";
        }
        /// <summary>
        /// A decimal such as 181.5 is formatted with the current culture, so it may show as
        /// "181,5". Zero or a negative value gives "-".
        /// </summary>
        public static string ToPlayerStisticsValueString(decimal v)
        {
            return v > 0 ? v.ToString() : "-";
        }

        /// <summary>
        /// Inflates a stat card with no parent and gives it layout weight 1 in its row. Title,
        /// value and lower text are styled at 12, 30 and 15 sp.
        /// </summary>
        LinearLayout GetGeneralStatView(string title, string value, string card)
        {
            LinearLayout cardView = (LinearLayout)((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.team_statistics_cloud_stat_item, null);
            cardView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.MatchParent, 1);
            cardView.FindViewById<TextView>(Resource.Id.upperText).Typeface = Styling.StyleManager.AppFont.Bold();
            cardView.FindViewById<TextView>(Resource.Id.upperText).SetTextSize(ComplexUnitType.Sp, 12);
            cardView.FindViewById<TextView>(Resource.Id.midText).Typeface = Styling.StyleManager.AppFont.Bold();
            cardView.FindViewById<TextView>(Resource.Id.midText).SetTextSize(ComplexUnitType.Sp, 30);
            cardView.FindViewById<TextView>(Resource.Id.lowerText).Typeface = Styling.StyleManager.AppFont.Black();
            cardView.FindViewById<TextView>(Resource.Id.lowerText).SetTextSize(ComplexUnitType.Sp, 15);
            cardView.FindViewById<TextView>(Resource.Id.upperText).Text = title;
            // A value of "-1" is also shown as "-".
            cardView.FindViewById<TextView>(Resource.Id.midText).Text = value == "-1" ? "-" : value;
            cardView.FindViewById<TextView>(Resource.Id.lowerText).Text = "";
            cardView.FindViewById<ImageView>(Resource.Id.imageView).Gone();

            // Only "yellow" and "red" set a background, so any other string keeps the background
            // from the layout.
            if (card == "yellow") cardView.FindViewById<RelativeLayout>(Resource.Id.cardHolder).Background = ContextCompat.GetDrawable(Context, Resource.Drawable.cloud_yellow_card);
            else if (card == "red") cardView.FindViewById<RelativeLayout>(Resource.Id.cardHolder).Background = ContextCompat.GetDrawable(Context, Resource.Drawable.cloud_red_card);

            return cardView;
        }
        /// <summary>
        /// Inflates the same stat card, hides the card holder and shows an icon with the unit under
        /// the value.
        /// </summary>
        LinearLayout GetGeneralStatView(string title, string value, int iconRes, string unit = "")
        {
            LinearLayout cardView = (LinearLayout)((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.team_statistics_cloud_stat_item, null);
            cardView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.MatchParent, 1);
            cardView.FindViewById<TextView>(Resource.Id.upperText).Typeface = Styling.StyleManager.AppFont.Bold();
            cardView.FindViewById<TextView>(Resource.Id.upperText).SetTextSize(ComplexUnitType.Sp, 12);
            cardView.FindViewById<TextView>(Resource.Id.midText).Typeface = Styling.StyleManager.AppFont.Bold();
            cardView.FindViewById<TextView>(Resource.Id.midText).SetTextSize(ComplexUnitType.Sp, 30);
            cardView.FindViewById<TextView>(Resource.Id.lowerText).Typeface = Styling.StyleManager.AppFont.Black();
            cardView.FindViewById<TextView>(Resource.Id.lowerText).SetTextSize(ComplexUnitType.Sp, 15);
            cardView.FindViewById<TextView>(Resource.Id.upperText).Text = title;
            cardView.FindViewById<TextView>(Resource.Id.midText).Text = value == "-1" ? "-" : value;
            // The unit is dropped only for "-1". A value already turned into "-" still shows its
            // unit, for example "-" above "cm".
            cardView.FindViewById<TextView>(Resource.Id.lowerText).Text = value == "-1" ? "" : unit;
            cardView.FindViewById<RelativeLayout>(Resource.Id.cardHolder).Gone();

            cardView.FindViewById<ImageView>(Resource.Id.imageView).With(x =>
            {
                // Any exception while setting the image is caught and ignored, so the card is
                // still returned.
                try
                {
                    // A resource id of 0 hides the icon instead of loading it.
                    if (iconRes == 0)
                    {
                        x.Gone();
                    }
                    else
                    {
                        x.SetImageResource(iconRes);
                    }
                }
                catch (Exception e) { }
            });

            return cardView;
        }

    }
}
