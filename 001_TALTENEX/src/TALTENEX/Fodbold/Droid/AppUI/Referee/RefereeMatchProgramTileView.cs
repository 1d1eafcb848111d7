/*
 * Shows a referee's match in the match-program tile layout. It builds two detail rows and fills
 * them with the match text and the referee's role. The time label shows the short match state, or
 * falls back to the match's display time text.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    public class RefereeMatchProgramTileView : MatchProgramTileView
    {

        public RefereeMatchProgramTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            
        }

        protected override void InitDetails()
        {
            // The first row splits 60/40 between DisplayText4 and the referee role name. The
            // second row gives DisplayText1 the full width.
            DetailsViewStack.Add(new TwoColumnTextContainerView(Context, 0.6f, 0.4f));
            DetailsViewStack.Add(new TwoColumnTextContainerView(Context, 1.0f, 0.0f));

            DetailsViewStack.Children().ForEach(x => x.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent));
        }

        protected override void UpdateTime(UnifiedMatch match)
        {
            string defaultDisplayText = "";

            // The short match state wins whenever it has visible characters.
            defaultDisplayText = match.MatchStateShort;

            if (!defaultDisplayText.HasVisibleCharacters())
            {
                // The fallback strips the "Kl. " prefix and turns a midnight time into a
                // placeholder. For example, "Kl. 14:30" becomes "14:30", and "Kl. 00:00" becomes
                // "--:--".
                defaultDisplayText = match.RefMatch.DisplayText3;
                defaultDisplayText = defaultDisplayText.Replace("Kl. ", "");
                defaultDisplayText = defaultDisplayText.Replace("00:00", "--:--");
            }

            if (defaultDisplayText.Contains("\r\n"))
            {
                // Text containing a CRLF line break goes to the overload that also takes a size of
                // 90 px.
                UpdateTime(defaultDisplayText, 90.Px());
            }
            else
            {
                UpdateTime(defaultDisplayText);
            }
        }

        protected override void UpdateDetails(UnifiedMatch match)
        {

            TextDetailRowViewAt(0).With<TwoColumnTextContainerView>(x =>
            {
                x.LeftTextView.ResetAll();
                x.LeftTextView.AddAttributedText(match.RefMatch.DisplayText4, DetailRegularFont, DetailFontSize, TextColor);
                x.LeftTextView.RenderAttributedText();


                x.RightTextView.ResetAll();
                x.RightTextView.AddAttributedText(match.RefMatch.RefereeRoleName, DetailRegularFont, DetailFontSize, TextColor);
                x.RightTextView.RenderAttributedText();
            });

            TextDetailRowViewAt(1).With<TwoColumnTextContainerView>(x =>
            {
                x.LeftTextView.ResetAll();
                x.LeftTextView.AddAttributedText(match.RefMatch.DisplayText1, DetailRegularFont, DetailFontSize, TextColor);
                x.LeftTextView.RenderAttributedText();

                // The right column of the second row has zero width, so it is only reset and left
                // empty.
                x.RightTextView.ResetAll();
            });
        }
    }
}
