/*
 * Builds the body of a dialog in which the user picks whether to enter the team card for the home
 * team or the away team of one match. The constructor only stores the match and the two side
 * callbacks. InitView, reached through the base class, fills a vertical stack pinned to the top of
 * the dialog with a description, a thin separator, a centred label naming both teams and a
 * horizontal pair of buttons. Each button runs the callback given for its side, so the caller
 * decides what happens after the choice.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard
{
    /// <summary>
    /// TeamCardChooseSideDialogContent indholder.
    /// Brugeren kan fra denne dialog vælge at indtaste holdkort for hjemmeholdet eller udeholdet.
    /// </summary>
    public class TeamCardChooseSideDialogContent : FootballDialogContentViewBase
    {
        #region Props
        private LinearLayout? _stackView;
        /// <summary>
        /// Read only once, in InitView, for HomeTeamName and AwayTeamName; replacing the match
        /// afterwards does not refresh the label.
        /// </summary>
        private UnifiedMatch _match;
        private Action? _homeButtonClickedAction;
        private Action? _awayButtonClickedAction;
        private Action? _cancelButtonClickedAction;
        private FrameLayout _bottomSpacer;
        #endregion

        #region Lifecycle
        /// <summary>
        /// The fields must be set here because InitView reads them when it builds the buttons; a
        /// null side callback is handed to its button unchanged.
        /// </summary>
        public TeamCardChooseSideDialogContent(Context context, UnifiedMatch match, Action? homeButtonClickedAction, Action? awayButtonClickedAction, Action? cancelButtonClickedAction) : base(context)
        {
            _match = match;
            _homeButtonClickedAction = homeButtonClickedAction;
            _awayButtonClickedAction = awayButtonClickedAction;
        }
        #endregion

        #region Overrides
        protected override void InitView()
        {
            base.InitView();

            // Every element is added to this stack in order, top to bottom, so the order of the
            // AddView and AddSpacerView calls below is the visual order.
            _stackView = new LinearLayout(Context);
            _stackView.Orientation = Android.Widget.Orientation.Vertical;
            base.AddViewWithId(_stackView);
            // Top and both sides are inset by SSDialogSettings.ContentPadding, and the height
            // wraps its content, so the stack grows with the description text and the team names.
            ANLayoutConstraints.Activate(
                _stackView.ConstrainTop(SSDialogSettings.ContentPadding),
                _stackView.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                _stackView.ConstrainWrapHeight())
                ;

            var descLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, 14, true);
            _stackView.AddView(descLabel);
            descLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            descLabel.Text = "Du har mulighed for at sætte holdkort for begge hold til denne kamp. Vælg hjemmeholdet eller udeholdet.";
            // Gives a 10 high gap, then a 1 high light gray line as a separator, then a 20 high
            // gap before the team names.
            _stackView.AddSpacerView(10); 
            _stackView.AddSpacerView(1, StyleManager.AppColor.LightGray.Color); 
            _stackView.AddSpacerView(20); 

            //  Visnavn for hjemme og udehold
            var matchLbl = LabelFactory.Create(Context, true);
            matchLbl.Gravity = GravityFlags.Center;
            // Segments are collected and only shown by RenderAttributedText; each team gets a
            // small regular caption over its name in larger semibold, with two line breaks between
            // the two teams.
            matchLbl.AddAttributedText(TXT.Get("the_hometeam"), StyleManager.AppFont.Regular(), 11, StyleManager.AppColor.FootballBlack.Color);
            matchLbl.AddAttributedNewLine();
            matchLbl.AddAttributedText(_match.HomeTeamName, StyleManager.AppFont.SemiBold(), 13, StyleManager.AppColor.FootballBlack.Color);
            matchLbl.AddAttributedNewLines(2);
            matchLbl.AddAttributedText(TXT.Get("the_awayteam"), StyleManager.AppFont.Regular(), 11, StyleManager.AppColor.FootballBlack.Color);
            matchLbl.AddAttributedNewLine();
            matchLbl.AddAttributedText(_match.AwayTeamName, StyleManager.AppFont.SemiBold(), 13, StyleManager.AppColor.FootballBlack.Color);
            // Must come after the last segment, since segments added later are not part of the
            // rendered text.
            matchLbl.RenderAttributedText();
            _stackView.AddView(matchLbl);
            matchLbl.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            _stackView.AddSpacerView(20); 

            // Both buttons use the Primary style and reuse the caption texts, and they sit side by
            // side at the bottom of the stack.
            ButtonGroupViewFactory.Add(_stackView, new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, new ButtonConfiguration[] 
                {
                    new ButtonConfiguration(TXT.Get("the_hometeam"),  ButtonConfiguration.ColorStyle.Primary, _homeButtonClickedAction),
                    new ButtonConfiguration(TXT.Get("the_awayteam"),  ButtonConfiguration.ColorStyle.Primary, _awayButtonClickedAction)
                }));
        }
        #endregion
    }
}
