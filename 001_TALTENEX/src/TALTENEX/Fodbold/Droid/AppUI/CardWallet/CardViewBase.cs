/*
 * Base Android card view for the card wallet: it keeps the card width and the layout sizes derived
 * from it, turns view clicks into a Tapped event that can be delayed by 50 ms, and offers helpers
 * to show and hide subviews. Subclasses override Build and the content show/hide hooks; the base
 * versions only set DidBuild or do nothing. The full-screen info toast is added by
 * InitFullScreenInfoToastView, while the sharing overlay is created the first time it is shown. A
 * single Handler field holds any pending delayed tap, and it is cancelled before each new click is
 * handled.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.LocalDB.SQLite.Droid;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL;
using WalletLib.BLL;
using WalletLib.BLL.Models;

using AndroidDrawable = Android.Graphics.Drawables.Drawable;
using AndroidColor = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public partial class CardViewBase : SSConstraintLayout, ICardView
    {
        #region Constants

        /// <summary>
        /// Defaults to the app's white, and can be changed through CardPrimaryTextColor.
        /// </summary>
        AndroidColor cardPrimaryTextColor = StyleManager.AppColor.White.Color;
        /// <summary>
        /// Handler carrying the pending delayed tap; null when no tap is waiting.
        /// </summary>
        Handler _tapDelayedCall;

        #endregion

        #region Properties

        public SSConstraintSet ContentHiddenConstraintSet { get; set; }
        public SSConstraintSet ContentDisplayedConstraintSet { get; set; }

        public CardViewMode ViewMode { get; set; }
        protected CardFullScreenInfoToastView FullScreenInfoToastView { get; private set; }
        protected CardSharingOverlayView SharedCardOverlayView { get; private set; }

        public bool DidBuild { get; set; }

        protected bool DelaysTaps { get; set; }

        public bool ShouldSetProfileImage { get; set; }

        protected bool DidShowFullScreenInfoToast { get; set; }

        /// <summary>
        /// Set only by the width constructor; with the context-only constructor it stays 0, every
        /// derived size is 0, and no click handler is attached.
        /// </summary>
        protected int CardWidth { get; private set; }

        protected int WatermarkImageSideMargin => CardWidth.Percent(9);

        /// <summary>
        /// Height follows from the width and the credit-card aspect ratio, rounded to a whole
        /// pixel.
        /// </summary>
        protected int CardHeight => (CardWidth / SizeFormat.CreditCard.AspectRatio()).RoundedInt();

        /// <summary>
        /// Display mode gets a wider inset than the other modes.
        /// </summary>
        protected int LeftPadding => ViewMode == CardViewMode.Display ? CardWidth.Percent(8) : CardWidth.Percent(1);

        public AndroidColor CardPrimaryTextColor { get => cardPrimaryTextColor; set => cardPrimaryTextColor = value; }

        #endregion

        #region Actions

        public Action OnFlipButtonTapped { get; set; }
        public Action OnProfileImageTapped { get; set; }

        #endregion

        #region Events

        // We need to implement EventHandler instead of Action, 
        // so that it becomes possible to distinguish between different listeners
        // and dispose of them properly.
        public event EventHandler Tapped;

        #endregion

        #region Lifecycle

        public CardViewBase(Context context)
            : base(context, true)
        {
        }

        public CardViewBase(Context context, int cardWidth)
            : base(context, true)
        {
            CardWidth = cardWidth;
            PrepareTappedEvent();
        }

        void PrepareTappedEvent()
        {
            // Each click first cancels any pending delayed tap, so clicks closer together than 50
            // ms raise Tapped only for the last one.
            this.Click += (s, e) =>
            {
                CancelDelayedTap();

                if (DelaysTaps)
                {
                    // With DelaysTaps on, Tapped fires 50 ms later on the main looper, and
                    // CancelDelayedTap can suppress it within that window.
                    _tapDelayedCall = new Handler(Looper.MainLooper).With(x => x.PostDelayed(() => 
                    {
                        Tapped?.Invoke(this, EventArgs.Empty);
                    }, 50));
                }
                else
                {
                    Tapped?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        protected void CancelDelayedTap()
        {
            if (_tapDelayedCall != null)
            {
                // Passing null removes every callback and message on this handler, which only ever
                // carries the one delayed tap.
                _tapDelayedCall.RemoveCallbacksAndMessages(null);
                _tapDelayedCall.Dispose();
                _tapDelayedCall = null;
            }
        }

        #endregion

        #region Building

        /// <summary>
        /// Base implementations only record that a build happened.
        /// </summary>
        public virtual void Build() => DidBuild = true;
        public virtual void BuildDisplayed() => DidBuild = true;

        #endregion

        #region Subviews

        protected void ShowSubview(View view, bool animated = false)
        {
            if (view == null) return;
            // A view that is already visible is left untouched, so showing it again does not
            // restart or reset its alpha.
            if (view.Visibility == ViewStates.Visible) return;

            // The view is made visible before its alpha rises, so the fade-in can be seen.
            view.Visible();

            if (animated)
            {
                view?.FadeAlphaTo(1);
            }
            else
            {
                view.Alpha = 1;
            }
        }

        /// <summary>
        /// Counterpart of ShowSubview: a hidden view is left alone; otherwise it fades out (or drops
        /// to alpha 0 at once) and ends up gone.
        /// </summary>
        protected void HideSubview(View view, bool animated = false)
        {
            if (view == null) return;
            if (view.Visibility != ViewStates.Visible) return;

            if (animated)
            {
                view.FadeAlphaTo(0, 350, ViewStates.Gone);
            }
            else
            {
                view.Alpha = 0;
                view.Gone();
            }
        }

        public virtual void ShowCollapsedContent() { }
        public virtual void HideCollapsedContent() { }

        public virtual void ShowExpandedContent() { }
        public virtual void HideExpandedContent() { }

        public virtual void ShowDisplayedContent() { }
        public virtual void HideDisplayedContent() { }

        #endregion

        #region Preview

        public virtual void PanDidBegin() { }

        #endregion

        #region Card Data

        public virtual void ReloadProfileImageIfNeeded(CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID) { }
        public virtual void PreviewSettled() { }

        #endregion

        #region Full Screen Info Toast

        protected virtual void InitFullScreenInfoToastView()
        {
            // The toast is sized to 40 percent of the card width and stays hidden until
            // ShowFullScreenInfoToastView runs.
            FullScreenInfoToastView = new CardFullScreenInfoToastView(Context, "Tryk på kortet for at\r\nåbne det i fuld skærm", CardWidth.Percent(40));
            AddViewWithId(FullScreenInfoToastView);
        }

        protected virtual void ShowFullScreenInfoToastView(bool animated = true)
        {
            // The flag is never reset in this class, so the toast appears at most once for each
            // card view.
            if (DidShowFullScreenInfoToast) return;

            DidShowFullScreenInfoToast = true;

            // InitFullScreenInfoToastView must have run first; otherwise ShowSubview returns at
            // once because the view is null.
            ShowSubview(FullScreenInfoToastView, animated);

            // Hide after a delay
            new Handler(Looper.MainLooper).PostDelayed(() => {
                // This only fades the alpha; Visibility stays Visible, so a later HideSubview
                // still acts on the toast.
                FullScreenInfoToastView.FadeAlphaTo(0);
            }, 4000);
        }

        protected virtual void HideFullScreenInfoToastView(bool animated = false) => HideSubview(FullScreenInfoToastView, animated);

        #endregion

        #region Card Sharing Overlay

        protected virtual void InitCardSharingOverlayView()
        {
            SharedCardOverlayView = new CardSharingOverlayView(Context);

            AddViewWithId(SharedCardOverlayView);

            SharedCardOverlayView.FillLayout();
        }

        public virtual void ShowCardSharingOverlayView(bool isCardOwner = true, bool isSingleCard = true)
        {
            // The overlay is created when it is first shown; HideCardSharingOverlayView does
            // nothing until it exists.
            if (SharedCardOverlayView == null)
            {
                InitCardSharingOverlayView();
            }

            SharedCardOverlayView.UpdateOwnershipImage(isCardOwner, isSingleCard);
            // The overlay is brought to the front on every show so it covers subviews added after
            // it.
            SharedCardOverlayView.BringToFront();
            SharedCardOverlayView.FadeTo(1);
        }
        public virtual void HideCardSharingOverlayView()
        {
            if (SharedCardOverlayView == null) return;
            // The overlay only fades to transparent and remains in the layout for the next show.
            SharedCardOverlayView.FadeTo(0);
        }

        #endregion
    }
}
