/*
 * Shows a team's recent match form as up to five result slots, each made of an image and a letter.
 * InitTile inflates the form layout into formView, styles its upper label, and places a 10px
 * spacer below it. UpdateTile fills the slots from the DTO's Form list whenever formView exists
 * and the list has entries. Each entry is turned into a TeamMatchResult, which picks the win, draw
 * or loss drawable and the letter V, U or T.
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

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class TeamInfoStatisticsFormListItemTileView : ListItemTileView
    {
        bool rendered = false;

        /// <summary>
        /// Kept as a field so that UpdateTile can find the slot views that InitTile inflated.
        /// </summary>
        SSConstraintLayout formView;

        public TeamInfoStatisticsFormListItemTileView(global::Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }


        protected override void InitTile()
        {
            base.InitTile();

            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            formView = new SSConstraintLayout(Context);
            // The layout is inflated into formView as its root, so the slot views become children
            // of formView.
            inflater.Inflate(Resource.Layout.team_stats_form_view, formView);
            ContentView.AddViewWithId(formView);

            // The upper label is styled once here and is not touched again in UpdateTile.
            formView.FindViewById<TextView>(Resource.Id.upperText).Typeface = StyleManager.AppFont.Bold();
            formView.FindViewById<TextView>(Resource.Id.upperText).SetTextSize(ComplexUnitType.Sp, 12);

            FrameLayout bottomSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(bottomSpacer);

            ContentView.DefaultConstraintSet.With(x =>
            {
                //Title taking full width
                ConstraintExtensions.ConstrainWidth(x, formView, LP.MatchParent);

                //Title taking as much vertical space it needs
                ConstraintExtensions.ConstrainHeight(x, formView, LP.WrapContent);

                // Unlike the holder's plain top constraint, the form view is placed 10px below the
                // top.
                ConstraintExtensions.ConstrainTop(x, formView, 10.Px());
                ConstraintExtensions.ConstrainLeft(x, formView);


                ConstraintExtensions.ConstrainWidth(x, bottomSpacer, 1);
                ConstraintExtensions.ConstrainHeight(x, bottomSpacer, 10.Px());
                // The spacer hangs directly under formView to pad the bottom of the tile.
                x.Connect(bottomSpacer.Id, ConstraintSet.Top, formView.Id, ConstraintSet.Bottom, 0.Pixels());
                ConstraintExtensions.ConstrainLeft(x, bottomSpacer);
            });
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            TeamStatisticsDTO item = (TeamStatisticsDTO)data;
            // Skips all work when Form is null or empty, or when formView has not been created by
            // InitTile.
            if (!rendered && formView != null && item.Form.NotNullAndAny())
            {
                // The form view is made visible only when there is form data to show.
                formView.Visible();

                // The slot ids are listed in order, and index walks both arrays together. A Form
                // list with more than five entries would throw IndexOutOfRangeException at the
                // sixth entry.
                int[] imageViewResources = new[] { Resource.Id.firstFormImageView, Resource.Id.secondFormImageView, Resource.Id.thirdFormImageView, Resource.Id.fourthFormImageView, Resource.Id.fifthFormImageView };
                int[] textViewResources = new[] { Resource.Id.firstFormText, Resource.Id.secondFormText, Resource.Id.thirdFormText, Resource.Id.fourthFormText, Resource.Id.fifthFormText };
                int index = 0;

                item.Form.ForEach(x =>
                {
                    // The first Form entry goes to the first slot, the second to the second, and
                    // so on.
                    TeamMatchResult res = x.ToEnum<TeamMatchResult>();
                    ImageView v = formView.FindViewById<ImageView>(imageViewResources[index]);
                    TextView t = formView.FindViewById<TextView>(textViewResources[index]);
                    // The letter is cleared first, so a result other than Win, Draw or Loss leaves
                    // an empty letter and keeps the slot's current image.
                    t.Text = "";
                    switch (res)
                    {
                        case TeamMatchResult.Win: v.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.win_form)); t.Text = "V"; break;
                        case TeamMatchResult.Draw: v.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.draw_form)); t.Text = "U"; break;
                        case TeamMatchResult.Loss: v.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.loss_form)); t.Text = "T"; break;
                    }
                    // Advanced for every entry, matched or not, so the slots stay in step with the
                    // positions in Form.
                    index++;
                });
            }
        }
    }
}
