/*
 * Shows a status as a text label next to a small coloured circle, with an optional smaller grey
 * subtitle under the title. Callers set Title, Subtitle, Style and CircleBeforeText, then call
 * Build once to create the child views. Update, and every SetActivityPersonStatus overload, draw
 * into those views, so Build must come first. Each SetActivityPersonStatus overload maps a sign-up
 * status to a title, a subtitle and a style. It writes them back into the public properties before
 * calling Update, so the properties always match what is on screen.
 */
using Android.Content;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.TextViewExtensions;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Geometry;
using Android.Widget;
using Android.Views;
using AlreTor.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class StatusLabel : SSConstraintLayout
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public LabelStyle Style { get; set; }
        /// <summary>
        /// Success and DKGreen share Positive's value, and Red shares Negative's value, so Update's
        /// switch colours them exactly like Positive and Negative.
        /// </summary>
        public enum LabelStyle
        {
            Default,
            Positive,
            Negative,
            Neutral,
            Success = Positive,
            DKGreen = Positive,
            Red = Negative
        }

        /// <summary>
        /// Read only in Build, so it must be set before Build. A later change does not move the
        /// circle or the text.
        /// </summary>
        public bool CircleBeforeText { get; set; }

        FrameLayout _container;
        FDKLabel _label;
        FrameLayout _statusCircle;

        public StatusLabel(Context context) : this(context, string.Empty, LabelStyle.Default) { }
        public StatusLabel(Context context, string text) : this(context, text, LabelStyle.Default) { }

        /// <summary>
        /// TitleSize, TitleFont and TitleColor are read on every Update, so a change shows on the
        /// next Update or SetActivityPersonStatus call.
        /// </summary>
        public int TitleSize { get; set; } = 11;
        public Android.Graphics.Typeface TitleFont { get; set; } = StyleManager.AppFont.SemiBold();
        public Android.Graphics.Color TitleColor { get; set; } = StyleManager.AppColor.FootballBlack.Color;

        public StatusLabel(Context context, string text, LabelStyle style) : base(context)
        {
            Title = text;
            Style = style;
        }

        /// <summary>
        /// The configuration's Status value is converted to a LabelStyle by ToEnum, and its
        /// TitleText becomes the title.
        /// </summary>
        public StatusLabel(Context context, StatusLabelConfiguration configuration) : this(context, configuration.TitleText, configuration.Status.ToEnum<LabelStyle>())
        {

        }

        /// <summary>
        /// Creates the container, the label and the circle, then renders the current properties
        /// once through Update.
        /// </summary>
        public void Build()
        {
            _container = new FrameLayout(Context);
            AddViewWithId(_container);
            // The 20-pixel margin sits on the side facing the circle. With CircleBeforeText false,
            // the circle is at the right edge and the label keeps 20 px free on its right, so text
            // never runs under the 12-pixel circle.
            var textMargin = CircleBeforeText ? new Margins(20.Px(), 0, 0, 0) : new Margins(0, 0, 20.Px(), 0);
            var textGravity = CircleBeforeText ? GravityFlags.Right : GravityFlags.Left;
            // The label frame is pinned to the side away from the circle, while the text inside it
            // is aligned toward the circle. For example, with the circle first, the frame hugs the
            // right and the text lines start on the left.
            var textContainerGravity = CircleBeforeText ? GravityFlags.Left : GravityFlags.Right;
            var circleGravity = CircleBeforeText ? GravityFlags.CenterVertical | GravityFlags.Left : GravityFlags.CenterVertical | GravityFlags.Right;

            _label = LabelFactory.Create(Context, GravityFlags.Left, true);
            _container.AddView(_label);
            _label.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, textGravity, textMargin);
            _label.Gravity = textContainerGravity;
            _label.SetLineSpacingMultiplier(1f);

            _statusCircle = new FrameLayout(Context);
            _container.AddView(_statusCircle);
            // The circle is a 12.Px() frame. Update gives it a corner radius of 6.Px(), half that
            // size, so it draws as a round dot.
            _statusCircle.SetFrameLayoutParameters(12.Px(), circleGravity);

            Update(Title, Subtitle, Style);
        }

        /// <summary>
        /// Rebuilds the label text from scratch and recolours the circle. _label and _statusCircle
        /// exist only after Build.
        /// </summary>
        public void Update(string title, string subtitle, LabelStyle style)
        {
            // Clears earlier attributed text so repeated updates do not append to it.
            _label.ResetAll();
            if (title.HasVisibleCharacters())
            {
                _label.AddAttributedText(title, TitleFont, TitleSize, TitleColor);
                // The subtitle is added only under a visible title. An empty title with a
                // non-empty subtitle renders no text, but the circle is still coloured.
                if (subtitle.HasVisibleCharacters())
                {
                    _label.AddAttributedNewLine();
                    _label.AddAttributedText(subtitle, StyleManager.AppFont.Regular(), 9, StyleManager.AppColor.DarkGray.Color);
                }
            }

            _label.RenderAttributedText();
            switch (style)
            {
                case LabelStyle.Positive:
                    _statusCircle.SetRoundedBackground(StyleManager.AppColor.PositiveButton.Color, 6.Px());
                    break;
                case LabelStyle.Negative:
                    _statusCircle.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 6.Px());

                    break;
                case LabelStyle.Neutral:
                    _statusCircle.SetRoundedBackground(StyleManager.AppColor.DangerYellow.Color, 6.Px());

                    break;
                // Default, and any value that is not Positive, Negative or Neutral, gets a dark
                // grey circle.
                default:
                    _statusCircle.SetRoundedBackground(StyleManager.AppColor.DarkGray.Color, 6.Px());
                    break;
            }
        }

        /// <summary>
        /// For Selected, the result depends on both flags. With confirmSelection true and confirmed
        /// true, the label is positive with a confirmed subtitle. With confirmSelection true and
        /// confirmed false or null, it is Default with a not-confirmed subtitle. With
        /// confirmSelection false, it is positive with no subtitle.
        /// </summary>
        public void SetActivityPersonStatus(SignUpStatusKind status, bool confirmSelection = false, bool? confirmed = null)
        {
            switch (status)
            {
                case SignUpStatusKind.Unsubscribed:
                    Title = "Frameldt";
                    Subtitle = "";
                    Style = LabelStyle.Negative;
                    break;
                case SignUpStatusKind.Subscribed:
                    Title = "Tilmeldt";
                    Subtitle = "";
                    Style = LabelStyle.Positive;
                    break;
                case SignUpStatusKind.Available:
                    Title = "Til rådighed";
                    Subtitle = "";
                    Style = LabelStyle.Neutral;
                    break;
                case SignUpStatusKind.Selected:
                    if (confirmSelection)
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            Title = "Udtaget";
                            Subtitle = "Bekræftet";
                            Style = LabelStyle.Positive;
                        }
                        else
                        {
                            Title = "Udtaget";
                            Subtitle = "Ikke bekræftet";
                            Style = LabelStyle.Default;
                        }
                    }
                    else
                    {
                        Title = "Udtaget";
                        Subtitle = "";
                        Style = LabelStyle.Positive;
                    }
                    break;
                // These two kinds carry the confirmation in the status itself, so they ignore
                // confirmSelection and confirmed.
                case SignUpStatusKind.SelectedConfirmed:
                    Title = "Udtaget";
                    Subtitle = "Bekræftet";
                    Style = LabelStyle.Positive;
                    break;
                case SignUpStatusKind.SelectedNotConfirmed:
                    Title = "Udtaget";
                    Subtitle = "Ikke bekræftet";
                    Style = LabelStyle.Default;
                    break;
                // Every status not listed above falls back to the not-answered text with a grey
                // circle.
                default:
                    Title = "Ikke svaret";
                    Subtitle = "";
                    Style = LabelStyle.Default;
                    break;
            }

            Update(Title, Subtitle, Style);
        }

        /// <summary>
        /// Same mapping as the SignUpStatusKind overload, but for the DTO's status kind. This
        /// switch has no separate confirmed or not-confirmed cases, so any other kind uses the
        /// default branch.
        /// </summary>
        public void SetActivityPersonStatus(HOTeamActivitySignUpStatusDTO.StatusKind status, bool confirmSelection = false, bool? confirmed = null)
        {
            switch (status)
            {
                case HOTeamActivitySignUpStatusDTO.StatusKind.Unsubscribed:
                    Title = "Frameldt";
                    Subtitle = "";
                    Style = LabelStyle.Negative;
                    break;
                case HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed:
                    Title = "Tilmeldt";
                    Subtitle = "";
                    Style = LabelStyle.Positive;
                    break;
                case HOTeamActivitySignUpStatusDTO.StatusKind.Available:
                    Title = "Til rådighed";
                    Subtitle = "";
                    Style = LabelStyle.Neutral;
                    break;
                case HOTeamActivitySignUpStatusDTO.StatusKind.Selected:
                    if (confirmSelection)
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            Title = "Udtaget";
                            Subtitle = "Bekræftet";
                            Style = LabelStyle.Positive;
                        }
                        else
                        {
                            Title = "Udtaget";
                            Subtitle = "Ikke bekræftet";
                            Style = LabelStyle.Default;
                        }
                    }
                    else
                    {
                        Title = "Udtaget";
                        Subtitle = "";
                        Style = LabelStyle.Positive;
                    }
                    break;
                default:
                    Title = "Ikke svaret";
                    Subtitle = "";
                    Style = LabelStyle.Default;
                    break;
            }

            Update(Title, Subtitle, Style);
        }

        /// <summary>
        /// Takes the title and subtitle text from the model as given, and derives only the circle
        /// colour from statusKind.
        /// </summary>
        public void SetActivityPersonStatus (SignUpStatusKind statusKind, SignUpStatusModel status)
        {
            Title = status.Name; 
            Subtitle = status.ConfirmedText;
            switch (statusKind)
            {
                case SignUpStatusKind.Unsubscribed:
                    Style = LabelStyle.Negative;
                    break;
                case SignUpStatusKind.Subscribed:
                    Style = LabelStyle.Positive;
                    break;
                case SignUpStatusKind.Available:
                    Style = LabelStyle.Neutral;
                    break;
                case SignUpStatusKind.Selected:
                    // Unlike the flag-based overloads, an unknown confirmation (null) counts as
                    // positive here. Only an explicit false gives the grey Default circle.
                    if (status.IsConfirmed.HasValue)
                    {
                        if (status.IsConfirmed.Value)
                        {
                            Style = LabelStyle.Positive;
                        }
                        else
                        {
                            Style = LabelStyle.Default;
                        }
                    } else
                    {
                        Style = LabelStyle.Positive;
                    }
                    break;
                default:
                    Style = LabelStyle.Default;
                    break;
            }

            Update(Title, Subtitle, Style);
        }
    }
}
