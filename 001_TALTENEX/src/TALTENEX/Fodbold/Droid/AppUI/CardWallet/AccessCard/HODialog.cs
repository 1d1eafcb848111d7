/*
 * Wraps an Android AlertDialog around a single content view and adds an optional styled title bar
 * from an inflated layout. Callers construct it with the content view, may set the title, size or
 * visibility options, and then call Show. Show runs the virtual Build to inflate the layout,
 * attach the content and set up the builder, and then shows a centered window that is full width
 * and as tall as its content. Dismiss raises WillClose and closes the dialog, and any dismissal
 * reaches Dismissed through DialogDismissListener.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;
using Styling = TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    public class HODialog<TContentView> where TContentView : View
    {
        public enum SheetTitleSize { Small, Normal, Large }

        /// <summary>
        /// Raised with true only by Dismiss, just before closing. Back presses and outside taps
        /// close the dialog without raising it.
        /// </summary>
        public Action<bool> WillClose;
        protected Context context;
        AlertDialog dialog;

        public AlertDialog Dialog
        {
            get
            {
                return dialog;
            }
        }

        AlertDialog.Builder builder;
        protected LinearLayout rootLayout;
        protected RelativeLayout contentLayout;
        protected RelativeLayout titleLayout; //top layout in dialog
        string title;
        /// <summary>
        /// Build also sets this to true whenever the title has visible characters, so setting it to
        /// false cannot hide a non-empty title. Setting it to true with no title shows an empty
        /// title bar.
        /// </summary>
        public bool TitleVisible { get; set; }
        FDKLabel titleLabel;
        FrameLayout closeButton;
        public bool CloseButtonVisible { get; set; } = true;
        ImageView closeIcon;
        /// <summary>
        /// NextControlId increments before returning, so the first id it hands out is 29001.
        /// </summary>
        protected int controlId = 29000; 
        /// <summary>
        /// Only Build reads this, so a subclass must set it before Show for it to take effect.
        /// </summary>
        protected SheetTitleSize titleSize = SheetTitleSize.Normal;

        public TContentView ContentView { get; private set; }

        public Action<AlertDialog> Dismissed { get; set; }

        public string Title
        {
            get
            {
                return title;
            }
            // Until Build has found the label, only the stored value changes. After that the
            // visible label updates too, and null is shown as empty text.
            set
            {
                title = value;
                if (titleLabel != null)
                    titleLabel.Text = title ?? "";
            }
        }

        #region Constructors

        public HODialog(Context context, View contentView)
        {
            this.context = context;
            // The cast throws InvalidCastException if the view is not a TContentView.
            ContentView = (TContentView)contentView;
        }

        public HODialog(Context context, string title, View contentView)
        {
            this.context = context;
            this.title = title;
            ContentView = (TContentView)contentView;
        }

        #endregion

        #region Public methods

        public void Show()
        {
            Build();
            dialog = builder.Show();

            dialog.Window.With(w =>
            {
                w.SetGravity(GravityFlags.Center);
                w.SetLayout(CurrentPlatform.LP.MatchParent, CurrentPlatform.LP.WrapContent);
            });
        }

        public void Dismiss()
        {
            // Calling this before Show does nothing, and WillClose is not raised.
            if (dialog != null)
            {
                WillClose?.Invoke(true);
                dialog.Dismiss();
            }
        }

        protected virtual void Build()
        {
            builder = new AlertDialog.Builder(context);
            View layout = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.layout_dialog, null);
            rootLayout = layout.FindViewById<LinearLayout>(Resource.Id.root_layout);
            titleLayout = layout.FindViewById<RelativeLayout>(Resource.Id.title_layout);

            rootLayout.SetHeight(CurrentPlatform.LP.WrapContent);

            if (title.HasVisibleCharacters())
                TitleVisible = true;

            if (TitleVisible)
            {
                // The close button is looked up only in this branch, so it stays null when no
                // title is shown.
                closeButton = layout.FindViewById<FrameLayout>(Resource.Id.close_button);
                closeButton.Visibility = ViewStates.Gone;
                titleLabel = layout.FindViewById<FDKLabel>(Resource.Id.title_label);

                switch (titleSize)
                {
                    case SheetTitleSize.Large:
                        titleLabel.SetFont(MontserratFontWeight.Bold, 18, true);
                        titleLabel.SetTextColor(AppResources.GetDriblrBaseRed().ToColor());
                        break;
                    case SheetTitleSize.Normal:
                        titleLabel.SetFont(MontserratFontWeight.SemiBold, 15);
                        titleLabel.SetTextColor(Styling.StyleManager.AppColor.DarkGray.Color);
                        break;
                    case SheetTitleSize.Small:
                        titleLabel.SetFont(MontserratFontWeight.Regular, 12);
                        titleLabel.SetTextColor(Styling.StyleManager.AppColor.FootballBlack.Color);
                        break;
                }

                titleLabel.Gravity = GravityFlags.Center;
                // Going through the Title setter applies the null-to-empty rule now that
                // titleLabel is assigned.
                Title = title;
            }
            else
            {
                titleLayout.Gone();
            }

            contentLayout = layout.FindViewById<RelativeLayout>(Resource.Id.content_layout); // bottom content
            // A content view can have only one parent, so it is detached from the layout of any
            // earlier Show before being added to this one.
            (ContentView.Parent as ViewGroup)?.RemoveView(ContentView);
            contentLayout.AddView(ContentView);
            ContentView.SetRelativeLayoutParameters(CurrentPlatform.LP.WrapContent, CurrentPlatform.LP.WrapContent, new Margins(0, 0, 0, 20.Pixels()), new LayoutRuleInfo(LayoutRules.CenterHorizontal));

            builder.SetView(layout);
            // Being cancelable lets back presses and outside taps close the dialog. That path
            // skips Dismiss and WillClose but still reaches Dismissed.
            builder.SetCancelable(true);

            builder.SetOnDismissListener(new DialogDismissListener(() =>
            {
                // The dialog field is read at dismissal time, so the handler gets the dialog that
                // the latest Show assigned.
                Dismissed?.Invoke(dialog);
            }));
        }

        protected void HideTitleStroke()
        {
            // Needs the titleLayout that Build assigns. A layout without the stroke view is left
            // unchanged.
            FrameLayout stroke = titleLayout.FindViewById<FrameLayout>(Resource.Id.title_stroke);
            if (stroke == null)
                return;

            stroke.Gone();
        }

        protected void MoveCloseButtonToLeftSide()
        {
            // Works only after Build has run with a visible title, because closeButton is assigned
            // only in that case.
            RelativeLayout.LayoutParams lp = (RelativeLayout.LayoutParams)closeButton.LayoutParameters;
            lp.RemoveRule(LayoutRules.AlignParentRight);
            lp.AddRule(LayoutRules.AlignParentLeft);
            closeButton.LayoutParameters = lp;
        }

        #endregion

        protected int NextControlId()
        {
            controlId++;
            return controlId;
        }

        /// <summary>
        /// Returns the last id from NextControlId, or 29000 if none has been issued yet.
        /// </summary>
        protected int PreviousControlId()
        {
            return controlId;
        }
    }



    #region Listeners
    /// <summary>
    /// Derives from Java.Lang.Object so Android can hold it as a native dismiss listener and call
    /// back into the managed action.
    /// </summary>
    public class DialogDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
    {
        Action dismissed;

        public DialogDismissListener(Action dismissed)
        {
            this.dismissed = dismissed;
        }

        public void OnDismiss(IDialogInterface dialog)
        {
            dismissed?.Invoke();
        }
    }
    #endregion
}
