/*
 * Base activity for sheet-style screens. It loads a shared layout with a navigation bar, title
 * label and content area, forces portrait orientation, tints the status bar and closes the screen
 * on a downward fling. Subclasses call base.OnCreate first, then add views to NavigationBarLayout
 * and SheetView, and can use GetDelimiterLine for thin gray separators. InitView is an empty hook
 * that subclasses override and call themselves.
 */
using System.Drawing;
using System.Reactive.Disposables;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Drawing;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool
{
    [Android.App.Activity(Label = "SheetActivityBase")]
    public class SheetActivityBase : ReactiveAppCompatActivityBase<RelativeLayout>
    {
        GestureDetector gestureDetector;

        #region Properties

        protected GradientShader.ColorScheme Colors { get; set; }

        #endregion
        #region Protected Propeties
        protected RelativeLayout NavigationBarLayout { get; set; }

        protected TextView TitleLabel { get; set; }

        protected RelativeLayout SheetView { get; private set; }
        #endregion

        #region Override
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Portrait is forced on every Android version except API 26 (8.0), where the
            // orientation is left unset.
            if (Build.VERSION.SdkInt != BuildVersionCodes.O)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }

            SetContentView(Resource.Layout.SheetActivityBaseLayout);

            // Content controls
            SheetView = this.FindViewById<RelativeLayout>(Resource.Id.BaseLayout);
            // SheetView is also handed to the base class as contentLayout.
            contentLayout = SheetView;

            // Navigation bar
            this.NavigationBarLayout = this.FindViewById<RelativeLayout>(Resource.Id.NavigationBarLayout);
            TitleLabel = this.NavigationBarLayout.FindViewById<TextView>(Resource.Id.titleLabel);
            TitleLabel.SetTextColor(ColorInfo.FromRGB(85, 85, 85).ToColor());

            // The detector is fed from OnTouchEvent, and its listener forwards flings to
            // HandleOnFling.
            var gListener = new GestureListener(this);
            this.gestureDetector = new GestureDetector(this, gListener);

            // StatusBar Coloring 
            ColorizeStatusBar(new Android.Graphics.Color(108, 161, 001,010), 
                TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The detector only observes the event; the return value still comes from the base
            // handler.
            gestureDetector.OnTouchEvent(e);
            return base.OnTouchEvent(e);
        }

        #endregion
        #region Protected

        /// <summary>
        /// Full-width, one-pixel gray line with a fresh control id, so other views can be laid out
        /// relative to it.
        /// </summary>
        protected Android.Widget.FrameLayout GetDelimiterLine()
        {
            var delimiter = new Android.Widget.FrameLayout(this) { Id = NextControlId(), };
            delimiter.SetBackgroundColor(ColorInfo.FromRGB(200, 200, 200).ToColor());
            delimiter.Alpha = 1.0f;
            delimiter.SetRelativeLayoutParameters(LP.MatchParent, 1.Pixels());
            return delimiter;
        }

        protected FrameLayout GetDelimiterLine(int alignBelowLayout)
        {
            var delimiter = this.GetDelimiterLine();
            // Ids of zero or below skip the Below rule and leave the line unanchored.
            if (alignBelowLayout > 0)
            {
                ((RelativeLayout.LayoutParams)delimiter.LayoutParameters).AddRule(LayoutRules.Below, alignBelowLayout);
            }
            return delimiter;
        }
        /// <summary>
        /// Uses the view's current Id, so the view needs a positive id for the rule to apply.
        /// </summary>
        protected FrameLayout GetDelimiterLine(View alignBelowView)
        {
            return this.GetDelimiterLine(alignBelowView.Id);
        }

        protected virtual void InitView()
        {
        }

        #endregion
        #region Private helper methods

        /// <summary>
        /// Any fling with positive vertical velocity (downward on screen) finishes the activity;
        /// horizontal speed is ignored.
        /// </summary>
        void HandleOnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (velocityY > 0)
            {
                this.Finish();
            }
        }

        #endregion
        #region Subclass

        class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            SheetActivityBase activity;

            public GestureListener(SheetActivityBase activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Always reports the fling as handled.
            /// </summary>
            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                activity.HandleOnFling(e1, e2, velocityX, velocityY);
                return true;
            }
        }
        #endregion
    }
}
