/*
 * Builds a dialog body that stacks an info text, a username input and a centered OK button from
 * top to bottom in a relative layout. When OK is clicked, it hands the typed text to a callback
 * that the caller supplies. The constructor stores the callback and then lays out the three views.
 * Each view gets its id before a later view's Below rule refers to it.
 */
using System;
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;
using Styling = TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    public class ACardShareDialog : HODialogBaseContent
    {
        /// <summary>
        /// Called with the field's current text on each OK click. It may be null, and then clicks
        /// do nothing.
        /// </summary>
        Action<string> submitAction;

        FDKTextField usernameField;
        Android.Widget.TextView infoLabel;
        HOButton<Android.Widget.RelativeLayout.LayoutParams> submitButton;

        public ACardShareDialog(Context context, string info, Action<string> submitAction) : base(context)
        {
            this.submitAction = submitAction;
            InitView(info);
        }

        void InitView(string info)
        {
            this.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(CurrentPlatform.LP.WrapContent, CurrentPlatform.LP.WrapContent);

            // The label spans the full width with centered text, so long info text wraps inside
            // the side margins set just below.
            infoLabel = new TextViewFactory<Android.Widget.RelativeLayout.LayoutParams>().Create(Context, info, 0, 15, CurrentPlatform.LP.MatchParent, CurrentPlatform.LP.WrapContent, Styling.StyleManager.AppColor.Black.Color, 14, false, GravityFlags.Center, false);
            (infoLabel.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
            {
                lp.LeftMargin = 10.Pixels();
                lp.RightMargin = 10.Pixels();
                lp.TopMargin = 15.Pixels();
            });
            // Multi-line mode lets longer info text wrap instead of being cut to one line.
            infoLabel.SetSingleLine(false);
            // The id must be set before the username field's Below rule reads infoLabel.Id, or
            // that rule has no valid anchor.
            infoLabel.Id = NextControlId();
            AddView(infoLabel);

            usernameField = FDKTextField.CreateMOTextField(Context, TXT.Get("type_username"));
            usernameField.SetRelativeLayoutParameters(CurrentPlatform.LP.MatchParent, CurrentPlatform.LP.WrapContent);
            usernameField.Id = NextControlId();
            (usernameField.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
            {
                lp.AddRule(Android.Widget.LayoutRules.Below, infoLabel.Id);
                lp.LeftMargin = 15.Pixels();
                lp.RightMargin = 15.Pixels();
                lp.TopMargin = 25.Pixels();
            });
            AddView(usernameField);

            submitButton = new HOButton<Android.Widget.RelativeLayout.LayoutParams>(Context, 0, 0, 150.Pixels(), 35.Pixels(), TXT.Get("ok"), titleFontSize: 13, titleTextAlignmentMode: HOButton<Android.Widget.RelativeLayout.LayoutParams>.TitleTextAlignmentMode.Center, colorScheme: HOButton<Android.Widget.RelativeLayout.LayoutParams>.ColorScheme.Green, icon: HOButton<Android.Widget.RelativeLayout.LayoutParams>.Icon.WhiteCheckmark);
            (submitButton.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
            {
                lp.AddRule(Android.Widget.LayoutRules.CenterHorizontal);
                lp.AddRule(Android.Widget.LayoutRules.Below, usernameField.Id);
                lp.TopMargin = 30.Pixels();
            });
            // The text is neither validated nor trimmed, so an empty field passes an empty string.
            // Each repeated click calls the callback again, and this handler does not close any
            // dialog.
            submitButton.Clicked += (a, b) =>
            {
                if (submitAction != null)
                    submitAction(usernameField.Text);
            };
            AddView(submitButton);
        }
    }
}
