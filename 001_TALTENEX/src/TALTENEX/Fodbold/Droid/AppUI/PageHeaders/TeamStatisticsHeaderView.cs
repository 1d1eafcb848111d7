/*
 * Page-header view for a person's team statistics. It shows a circular profile image, a title
 * block naming the selected club and person type, and a team logo beside the title. Once the view
 * is attached, Fill sets the image, creates the logo and a spacer, writes the title from the
 * preselected values, constrains the logo and adds the child controls. UpdateTitle can be called
 * again later to rewrite the title and logo.
 */
using TALTENEX.Fodbold.BLL.Styling;
using Android.Content;
using Android.Runtime;
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static AlreTor.BLL.CurrentPlatform.StringExtensions;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.LinearLayoutExtensions;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.CurrentPlatform.ImageViewExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class TeamStatisticsHeaderView : EntityModuleView
    {
        private TeamStatisticsHeaderConfiguration _configuration;
        /// <summary>
        /// The regular font, bold font and size are all taken from the body style, and they are
        /// used for the lines under the title.
        /// </summary>
        global::Android.Graphics.Typeface _font = StyleManager.AppFont.Body.Font;
        global::Android.Graphics.Typeface _fontBold = StyleManager.AppFont.Bold();
        float _fontSize = StyleManager.AppFont.Body.Size;

        /// <summary>
        /// Created in Fill before the first UpdateTitle call, because UpdateTitle sets its image.
        /// </summary>
        ImageView _teamLogo;

        public TeamStatisticsHeaderView(Context context, TeamStatisticsHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;

            this.CircularTopLogo = true;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            Fill();
        }

        void Fill()
        {
            // The person's own ImageUrl wins over the linked user's profile image path; with
            // neither, no image reference is set here. Each reference names the profile dummy
            // image as its fallback.
            if (_configuration.Person.ImageUrl.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new AlreTor.BLL.Media.ImageReference(_configuration.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            }
            else if (_configuration.Person.User != null && _configuration.Person.User.ProfileImagePath.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new AlreTor.BLL.Media.ImageReference(_configuration.Person.User.ProfileImagePath, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            }

            TopLogoImageView.InspectionTitle = _configuration.Person.FullName;
            // CenterCrop fills the circular logo without distorting the photo.
            TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterCrop);

            _teamLogo = new ImageView(Context);
            ContentView.AddViewWithId(_teamLogo);

            // An empty frame that the LinearLayout parameters below size to full width and Px(15)
            // high, acting as a spacer in the stack.
            var _teamInfoLayout = new FrameLayout(Context);
            _teamInfoLayout.Id = NextControlId();
            StackView.Add(_teamInfoLayout);

            // Writes the title with the preselected team type in the club slot and the preselected
            // statistic in the person-type slot.
            UpdateTitle(_configuration.PreSelectedTeamType, _configuration.PreSelectedStatistik, _configuration.TeamLogo);

            // The team logo is a Px(50) square, Px(25) from the left edge, with its bottom tied to
            // the title's bottom at an offset of Px(62).
            ContentView.DefaultConstraintSet.With(cs =>
            {
                 cs.Constrain(_teamLogo, ConstraintAnchor.Bottom, TitleLabel, ConstraintAnchor.Bottom, Px(62));
                    cs.ConstrainSize(_teamLogo, Px(50));
                    cs.ConstrainToParent(_teamLogo, ConstraintAnchor.Left, Px(25));

                    cs.ApplyTo(ContentView);
            });

            _teamInfoLayout.SetLinearLayoutParameters(LP.MatchParent, Px(15));

            AddPageHeaderControls(_configuration.ChildControlConfigurations);
        }

        /// <summary>
        /// Clears the label and rebuilds it from scratch. The club, "som" and personType lines,
        /// along with the team logo, are added only when club has visible characters. If club has
        /// none, the logo keeps its previous image.
        /// </summary>
        public void UpdateTitle(string club, string personType, string teamLogoUrl)
        {
            TitleLabel.ResetAll();
            // On Pie and later each run gets an explicit line height: Px(25) for the heading,
            // Px(15) for the intro line and Px(20) for the club. Older versions use plain
            // attributed text.
            if (VersionUtils.AndroidSdk.Check(VersionUtils.Api.PIE))
            {
                TitleLabel.AddAttributedTextWithHeight(_configuration.Title.ToUpper(), StyleManager.AppFont.PageHeaderTitle.Size, StyleManager.AppFont.PageHeaderTitle.Font, StyleManager.AppColor.FootballBlack.Color, Px(25));

                if (club.HasVisibleCharacters())
                {
                    TitleLabel.AddAttributedNewLine(5);
                    TitleLabel.AddAttributedTextWithHeight("Du ser nu statistik for", _fontSize, _font, StyleManager.AppColor.FootballBlack.Color, Px(15));
                    TitleLabel.AddAttributedNewLine();

                    TitleLabel.AddAttributedTextWithHeight(club, _fontSize, _fontBold, StyleManager.AppColor.FootballBlack.Color, Px(20));

                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText("som ", _font, _fontSize, StyleManager.AppColor.FootballBlack.Color);
                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText(personType, _fontBold, _fontSize, StyleManager.AppColor.FootballBlack.Color);

                    // ToUri is called on teamLogoUrl whenever club is visible, even though the URL
                    // itself is never checked.
                    _teamLogo.SetImage(teamLogoUrl.ToUri());
                }
            }
            else
            {
                TitleLabel.AddAttributedText(_configuration.Title.ToUpper(), StyleManager.AppFont.PageHeaderTitle.Font, StyleManager.AppFont.PageHeaderTitle.Size, StyleManager.AppColor.FootballBlack.Color);

                if (club.HasVisibleCharacters())
                {
                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText("Du ser nu statistik for", _font, _fontSize, StyleManager.AppColor.FootballBlack.Color);
                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText(club, _fontBold, _fontSize, StyleManager.AppColor.FootballBlack.Color);
                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText("som", _font, _fontSize, StyleManager.AppColor.FootballBlack.Color);
                    TitleLabel.AddAttributedNewLine();
                    TitleLabel.AddAttributedText(personType, _fontBold, _fontSize, StyleManager.AppColor.FootballBlack.Color);

                    _teamLogo.SetImage(teamLogoUrl.ToUri());
                }
            }
            TitleLabel.RenderAttributedText();
        }

        /// <summary>
        /// Adds a Px(1) spacer to the stack.
        /// </summary>
        protected override void InitContent()
        {
            StackView.AddSpacerView(Px(1));
        }
    }
}
