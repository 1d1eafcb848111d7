/*
 * Renders one quarantine list entry by matching the exact runtime type of the data object and
 * sending it to a type-specific renderer. PlayerBooking is split again: a booking with Points goes
 * to the TALTENEX variant and one without goes to the non-TALTENEX variant. Each renderer inflates
 * an Android layout without attaching it, fills its TextViews, and shows or hides RelativeLayout
 * rows. It then adds the view to ContentView. The touch-down visual effect is switched off when
 * the tile is initialised.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using Java.IO;
using Android.Views;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Android.Content.Res;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Media;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.Quarantine
{
    public class QuarantinesListItemTileView : ListItemTileView
    {
        public QuarantinesListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }

        protected override void InitTile()
        {
            base.InitTile();

            var config = (QuarantinesListItemTileConfiguration)Configuration;

            // Tapping the tile gives no pressed-state feedback.
            TouchDownVisualEffect = AlreTor.BLL.TouchVisualEffect.None;
        }
        public override void UpdateTile(object data, ListItemAccessoryConfiguration[] accessories)
        {
            // The base update runs first, and only then is the type-specific content added to
            // ContentView.
            base.UpdateTile(data, accessories);

            var config = (QuarantinesListItemTileConfiguration)Configuration;

            // The check compares exact types rather than using "is", so a subclass of these DTOs
            // matches none of the branches and nothing is added.
            if (data.GetType() == typeof(PlayerBooking))
                RenderMix((PlayerBooking)data);
            else if (data.GetType() == typeof(PoolBooking))
                RenderPoolBookingTALTENEX((PoolBooking)data);
            else if (data.GetType() == typeof(PoolBookingNonTALTENEX))
                RenderPoolBookingNonTALTENEX((PoolBookingNonTALTENEX)data);
        }


        private void RenderPoolBookingTALTENEX(PoolBooking q)
        {
            var layout = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Passing ContentView with attachToRoot false only supplies layout parameters; the
            // view is attached by the ContentView.Add call at the end.
            var view = layout.Inflate(Resource.Layout.layout_pool_quarantine, ContentView, false);
            // If building the person-type text throws, the label falls back to the fixed text
            // "Spiller/Hold".
            try
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantinePersonType).Text = $"{ q.PersonTypeName}/Hold";
            }
            catch (Exception e)
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantinePersonType).Text = $"Spiller/Hold";
            }
            view.FindViewById<TextView>(Resource.Id.labelQuarantinePlayerName).Text = q.PlayerName;
            view.FindViewById<TextView>(Resource.Id.labelQuarantineHomeTeam).Text = q.TeamName;
            // Only a Days value of exactly 1 takes the singular "dag", so 0 shows "0 dage" and 3
            // shows "3 dage".
            view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = q.Days == 1 ? $"{q.Days.ToString()} dag" : $"{q.Days.ToString()} dage";
            view.FindViewById<TextView>(Resource.Id.labelQuarantinePoints).Text = q.SumPoint.ToString();
            view.FindViewById<TextView>(Resource.Id.labelQuarantineDate).Text = q.MatchDate.ToString(DateHelper.DATE_FORMATTER);
            var matchDates = "";
            // Joins the match dates with a newline after every entry except one equal to the last:
            // three matches give three lines separated by two newlines.
            foreach (var m in q.Matches)
            {
                matchDates += m.Date.ToString(DateHelper.DATE_FORMATTER);
                if (m != q.Matches.Last()) matchDates += Environment.NewLine;
            }
            view.FindViewById<TextView>(Resource.Id.labelQuarantineMatchDays).Text = matchDates;

            ContentView.Add(view);
        }

        private void RenderPoolBookingNonTALTENEX(PoolBookingNonTALTENEX q)
        {
            var layout = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // This renderer uses the non-DBU layout, whose IDs include the pool, assign-date,
            // period and start-date rows filled below.
            var view = layout.Inflate(Resource.Layout.layout_pool_quarantine_nondbu, this, false);
            view.FindViewById<TextView>(Resource.Id.labelQuarantinePlayerName).Text = q.PlayerName;
            view.FindViewById<TextView>(Resource.Id.labelQuarantineHomeTeam).Text = q.HomeTeamName;
            view.FindViewById<TextView>(Resource.Id.labelpersonTypeName).Text = $"{ q.PersonTypeName}/Hold";
            // The pool row is shown when either name has visible characters, and both are always
            // printed, so an empty RowName with PoolName "A" shows ", A".
            if (q.RowName.HasVisibleCharacters() || q.PoolName.HasVisibleCharacters())
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantinePoolName).Text = $"{ q.RowName}, { q.PoolName}";
            }
            else
            {
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePool).Visibility = ViewStates.Gone;
            }
            view.FindViewById<TextView>(Resource.Id.labelQuarantineDate).Text = q.MatchDate.ToString(DateHelper.DATE_FORMATTER);
            view.FindViewById<TextView>(Resource.Id.labelQuarantineAssignDate).Text = q.DateOfAssign.ToString(DateHelper.DATE_FORMATTER);

            // A positive day count shows the period row with the number; zero or less switches to
            // the start–end date row, for example "StartDate - EndDate".
            if (q.NumberOfDays > 0)
            {
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantineStartDate).Gone();
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePeriod).Visible();
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = q.NumberOfDays.ToString();
            }
            else
            {
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePeriod).Gone();
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantineStartDate).Visible();
                view.FindViewById<TextView>(Resource.Id.labelQuarantineStartAndEndDate).Text = $"{q.StartDate.ToString(DateHelper.DATE_FORMATTER)} - {q.EndDate.ToString(DateHelper.DATE_FORMATTER)}";
            }

            ContentView.Add(view);
        }

        private void RenderMix(PlayerBooking booking)
        {
            // Points presence alone picks the layout variant; both variants inflate
            // layout_quarantine but fill it differently.
            if (booking.Points.HasValue) RenderPlayerBookingTALTENEX(booking);
            else RenderPlayerBookingNonTALTENEX(booking);
        }

        /// <summary>
        /// Every property is expression-bodied, so each access reads StyleManager or AppResources
        /// again instead of caching a value.
        /// </summary>
        static class TextStyle
        {
            public static float TitleTextSize => 11f;
            public static float ValueTextSize => 12f;

            public static ColorInfo BlackColor => StyleManager.AppColor.FootballBlack.ColorInfo;
            public static ColorInfo RedColor => StyleManager.AppColor.TaltenexRed.ColorInfo;
            public static ColorInfo GrayColor => StyleManager.AppColor.DarkGray.ColorInfo;

            public static Typeface TitleDetailFont => AppResources.GetFont(MontserratFontWeight.Light);
            public static Typeface ValueFont => AppResources.GetFont(MontserratFontWeight.SemiBold);
        }
        private void RenderPlayerBookingTALTENEX(PlayerBooking q)
        {
            var layout = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            var view = layout.Inflate(Resource.Layout.layout_quarantine, this, false);

            // Dates equal to this parsed year-one sentinel count as unassigned, and their labels
            // keep whatever text the layout defines.
            var nonAssignDate = DateHelper.ParseISO8601ExtendedDateString("0001-01-01T00:00:00");

            view.FindViewById<TextView>(Resource.Id.labelQuarantinePlayerName).Text = q.PlayerName;
            view.FindViewById<TextView>(Resource.Id.labelQuarantineHomeTeam).Text = q.TeamName;
            view.FindViewById<TextView>(Resource.Id.labelpersonTypeName).Text = $"{ q.PersonTypeName}/Hold";
            if (q.RowName.HasVisibleCharacters() || q.PoolName.HasVisibleCharacters())
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantinePoolName).Text = $"{ q.RowName}, { q.PoolName}";
            }
            else
            {
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePool).Visibility = ViewStates.Gone;
            }
            view.FindViewById<TextView>(Resource.Id.labelQuarantinePoints).Text = q.Points.ToString();


            if (q.MatchDate != nonAssignDate)
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDate).Text = q.MatchDate.ToString(DateHelper.DATE_FORMATTER);

            var matchDates = view.FindViewById<TextView>(Resource.Id.labelQuarantineMatchDays);
            // When match dates exist, each one is appended in bold with the fixed RGB colour (206,
            // 24, 30), with a line break between dates except after an entry equal to the last
            // one.
            if (q.MatchDates.NotNullAndAny())
            {
                var textBuilder = new SpannableTextBuilder();
                q.MatchDates.ForEach(x =>
                {
                    textBuilder.Append(x.ToString(DateHelper.DATE_FORMATTER), new StyleSpan(TypefaceStyle.Bold), new ForegroundColorSpan(new Android.Graphics.Color(206, 24, 30)));
                    if (x != q.MatchDates.Last())
                        textBuilder.AppendNewLine();
                });
                matchDates.TextFormatted = textBuilder.Build();
            }
            else
            {
                // With no match dates, the label shows EndDate instead; a null EndDate sets null
                // text through the null-conditional call.
                matchDates.Text = q.EndDate?.ToString(DateHelper.DATE_FORMATTER);
            }

            // This variant always hides the start-date row and shows the period row, whatever the
            // booking holds.
            view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantineStartDate).Gone();
            view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePeriod).Visible();

            if (q.NumberOfDays != null)
            {
                // The singular "dag" is used for values of 1 or less, so 0 shows "0 dag" and 2
                // shows "2 dage"; a null count shows "Ikke angivet".
                var dayText = q.NumberOfDays.Value > 1 ? "dage" : "dag";
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = $"{q.NumberOfDays.Value} {dayText}";
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = $"Ikke angivet";
            }

            ContentView.Add(view);
        }

        private void RenderPlayerBookingNonTALTENEX(PlayerBooking q)
        {
            var layout = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            var view = layout.Inflate(Resource.Layout.layout_quarantine, this, false);

            var nonAssignDate = DateHelper.ParseISO8601ExtendedDateString("0001-01-01T00:00:00");

            // The same layout is reused for non-TALTENEX bookings. The total-points row is hidden
            // and two captions are relabelled, and the match-days label then carries the assign
            // date (see below).
            view.FindViewById<RelativeLayout>(Resource.Id.rlTotalPoints).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.tvNumOfDaysPeriodLabel).Text = "Karantænedage";
            view.FindViewById<TextView>(Resource.Id.tvAssignDateLabel).Text = "Tildelingsdato";


            view.FindViewById<TextView>(Resource.Id.labelQuarantinePlayerName).Text = q.PlayerName;
            view.FindViewById<TextView>(Resource.Id.labelQuarantineHomeTeam).Text = q.TeamName;
            view.FindViewById<TextView>(Resource.Id.labelpersonTypeName).Text = $"{ q.PersonTypeName}/Hold";
            if (q.RowName.HasVisibleCharacters() || q.PoolName.HasVisibleCharacters())
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantinePoolName).Text = $"{ q.RowName}, { q.PoolName}";
            }
            else
            {
                view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePool).Visibility = ViewStates.Gone;
            }

            if (q.MatchDate != nonAssignDate)
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDate).Text = q.MatchDate.ToString(DateHelper.DATE_FORMATTER);

            // AssignDate is nullable. A null value is not equal to the sentinel, so it passes this
            // check and sets null text on the label.
            if (q.AssignDate != nonAssignDate)
                view.FindViewById<TextView>(Resource.Id.labelQuarantineMatchDays).Text = q.AssignDate?.ToString(DateHelper.DATE_FORMATTER);

            // Only the period row is made visible here; unlike the TALTENEX variant, the
            // start-date row keeps the visibility the layout gives it.
            view.FindViewById<RelativeLayout>(Resource.Id.rlQuarantinePeriod).Visible();

            // The day text follows the same rule as the TALTENEX variant: singular for values of 1
            // or less, and "Ikke angivet" when there is no count.
            if (q.NumberOfDays != null)
            {
                var dayText = q.NumberOfDays.Value > 1 ? "dage" : "dag";
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = $"{q.NumberOfDays.Value} {dayText}";
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.labelQuarantineDays).Text = $"Ikke angivet";
            }

            ContentView.Add(view);
        }
    }
}
