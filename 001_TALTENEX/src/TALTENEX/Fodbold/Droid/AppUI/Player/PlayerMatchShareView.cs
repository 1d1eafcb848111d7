/*
 * Builds a white layout for one player's match statistics: the local user's profile image, the
 * "MINE KAMPE" headline, a thin separator and a horizontal row of icon and count pairs.
 * BeginRendering creates every view and then activates one chain of constraints that stacks them
 * top to bottom. Which counts appear depends on the runtime type of the object passed in.
 * Rendering completion is reported through OnRendered once the profile image path has finished and
 * a short delay has passed.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using System;
using System.Threading.Tasks;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Player
{
    public class PlayerMatchShareView : SSConstraintLayout
    {
        /// <summary>
        /// Read only after the 100 ms delay in ImageHandlingDone, then set to null, so one
        /// assignment is invoked at most once even if image handling completes again later.
        /// </summary>
        public Action OnRendered { get; set; }

        public PlayerMatchShareView(Context context) : base(context) {}

        /// <summary>
        /// data is an untyped object. A PlayerMatchModel gets five stats, a
        /// PlayerNationalMatchModel gets three, and any other value, null included, leaves the
        /// stats row empty, though it is still added and constrained.
        /// </summary>
        public void BeginRendering(Object data)
        {
            this.SetBackgroundColor(StyleManager.AppColor.White.Color);

            FDKCircularImageView profileImage = new FDKCircularImageView(Context, 80.Px(), true, false, "", false);
            AddViewWithId(profileImage);
            // The placeholder is set before any load starts, so it is what the circle shows when
            // the user has no profile image URL.
            profileImage.SetImageReference(new ImageReference("ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource));
            if (AuthorizationUtils.LocalUser.ProfileImage.HasVisibleCharacters())
            {
                // Both the success callback and the error callback lead to ImageHandlingDone, so
                // OnRendered still fires when the download fails.
                profileImage.LoadFromUriCached(Context, AuthorizationUtils.LocalUser.ProfileImage.ToUri(), true, ImageView.ScaleType.CenterInside, () => ImageHandlingDone() , (e) => { ImageHandlingDone();});
            }
            else {
                // With nothing to load, this still goes through ImageHandlingDone, so callers
                // waiting on OnRendered are notified in every case.
                ImageHandlingDone();
            }

            var headline = LabelFactory.Create(Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, GravityFlags.CenterHorizontal);
            headline.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            headline.Text = "MINE KAMPE";

            AddViewWithId(headline);
           
            SSConstraintLayout separator = new SSConstraintLayout(Context);
            separator.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            AddViewWithId(separator);

            // Icons are appended in AddTo order, and that order is their left-to-right order in
            // this row.
            LinearLayout statsView = new LinearLayout(Context);
            statsView.Orientation = Orientation.Horizontal;
            statsView.SetSpacing(0);

            if (data is PlayerMatchModel matchData)
            {
                IconValueView goalView = new IconValueView(Context);
                goalView.AddTo(statsView);
                // The ball, assist and MOM icons are tinted FootballBlack. The yellow and red card
                // references below are built without a colour argument.
                goalView.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), matchData.Goals.ToString());

                IconValueView assistsView = new IconValueView(Context);
                assistsView.AddTo(statsView);
                assistsView.Update(new ImageReference("Assist_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), matchData.Assists.ToString());

                IconValueView momView = new IconValueView(Context);
                momView.AddTo(statsView);
                momView.Update(new ImageReference("MomBadge_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), matchData.MOMs.ToString());

                IconValueView yellowView = new IconValueView(Context);
                yellowView.AddTo(statsView);
                yellowView.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), matchData.YellowCards.ToString());

                IconValueView redView = new IconValueView(Context);
                redView.AddTo(statsView);
                redView.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), matchData.RedCards.ToString());
            }
            else if (data is PlayerNationalMatchModel nationalMatchData)
            {
                // National matches have no assist or MOM counts, so only three entries are added.
                // Their properties are NumberOfGoals and the two card counts.
                IconValueView goalView = new IconValueView(Context);
                goalView.AddTo(statsView);
                goalView.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), nationalMatchData.NumberOfGoals.ToString());

                IconValueView yellowView = new IconValueView(Context);
                yellowView.AddTo(statsView);
                yellowView.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), nationalMatchData.NumberOfYellowCards.ToString());

                IconValueView redView = new IconValueView(Context);
                redView.AddTo(statsView);
                redView.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), nationalMatchData.NumberOfRedCards.ToString());
            }
            AddViewWithId(statsView);

            // An empty 20 px frame is the last link in the vertical constraint chain, pinned below
            // the stats row. The chain runs: image at 20 px from the top, then headline +10,
            // separator +10, stats +15, then this frame.
            FrameLayout hardstop = new FrameLayout(Context);
            AddViewWithId(hardstop);

            // Activate constraints.
            new ANLayoutConstraint[]
            {
                profileImage.ConstrainTop(20.Px()),
                profileImage.ConstrainCenterX(),
                profileImage.ConstrainSize(80.Px()),

                headline.ConstrainTopToBottom(profileImage, 10.Px()),
                headline.ConstrainFillWidth(20.Px()),
                headline.ConstrainWrapHeight(),

                separator.ConstrainTopToBottom(headline, 10.Px()),
                separator.ConstrainCenterX(),
                separator.ConstrainWidth(300.Px()),
                separator.ConstrainHeight(1.Px()),

                statsView.ConstrainTopToBottom(separator, 15.Px()),
                statsView.ConstrainCenterX(),
                statsView.ConstrainWidth(300.Px()),
                statsView.ConstrainWrapHeight(),

                hardstop.ConstrainTopToBottom(statsView),
                hardstop.ConstrainFillWidth(),
                hardstop.ConstrainHeight(20.Px())

            }.Activate();
        }

        /// <summary>
        /// Because this method is async void, its first await returns control at once.
        /// BeginRendering therefore continues building views before OnRendered runs, and callers
        /// cannot await it or catch its exceptions.
        /// </summary>
        private async void ImageHandlingDone()
        {
            // Hack to make sure the image has time to draw. 
            await Task.Delay(100);

            OnRendered?.Invoke();
            // Clearing after the invoke means a later completion finds null, and the ?. skips the
            // call.
            OnRendered = null;
        }
    }
}
