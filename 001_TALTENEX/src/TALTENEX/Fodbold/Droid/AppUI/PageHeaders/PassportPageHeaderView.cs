/*
 * Header view for a person's passport: a circular top picture above a text block with a passport
 * title, the person's full name and a coloured status. The view model wraps the configuration's
 * person. When the view is added to a parent, Fill chooses the picture and then renders the text.
 * UpdateTitle and UpdateImage let the owning fragment redraw the text or switch the picture to the
 * signed-in user's.
 */
using Android.Content.Res;
using Android.Media;
using Android.Widget;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using Splat;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class PassportPageHeaderView : EntityModuleView, IViewFor<PersonPageHeaderViewModel>
    {
        private PassportHeaderConfiguration _configuration;
        private string _imageUrl;


        #region Interface ReactiveUI.IViewFor
        public PersonPageHeaderViewModel ViewModel { get; set; }
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PersonPageHeaderViewModel)value;
        }
        #endregion

        public PassportPageHeaderView(Context context, PassportHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;
            ShowTopLogo = true;
            ViewModel = new PersonPageHeaderViewModel(configuration.Person);
            CircularTopLogo = true;
            SetupRX();
        }

        /// <summary>
        /// Adds a 15-pixel gap below the base content. The picture and text are filled in only once
        /// the view has a parent.
        /// </summary>
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            StackView.AddSpacerView(15.Px());
            Fill();
        }

        private void Fill()
        {
            // The picture comes from the first source with visible characters: _imageUrl, then the
            // person's ImageUrl, then the user's ProfileImagePath. Each is loaded as a remote URL
            // with the dummy profile image as placeholder. If there is none, the dummy is shown
            // from embedded resources and the picture is made non-inspectable.
            if (_imageUrl.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(_imageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            }
            else if (ViewModel.Person.ImageUrl.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(ViewModel.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            }
            else if (ViewModel.Person.User != null && ViewModel.Person.User.ProfileImagePath.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(ViewModel.Person.User.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            }
            else
            {
                TopLogoImageView.Inspectable = false;
                TopLogoImageView.SetImageReference(new ImageReference(AppResources.GetProfileDummyImageResName(), ImageReference.ReferenceType.EmbeddedResource));
            }
            TopLogoImageView.InspectionTitle = ViewModel.Person?.FullName;
            // CenterCrop fills the circular frame by cropping the picture's edges instead of
            // letterboxing it.
            TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            UpdateTitle();
        }

        public void UpdateTitle()
        {
            // Clearing first means repeated calls redraw the text rather than append a second
            // copy.
            TitleLabel.ResetAll();
            TitleLabel.AddAttributedText(TXT.PassportTitle, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine(10);
            TitleLabel.AddAttributedText(_configuration.Person.FullName, StyleManager.AppFont.H3.Font, StyleManager.AppFont.H3.Size, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText("Status", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            // The status value is green only when it equals "Aktivt" exactly, compared
            // case-sensitively. Any other value, null included, is drawn in red.
            TitleLabel.AddAttributedText(_configuration.Status, AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.Body.Size, _configuration.Status == "Aktivt" ? StyleManager.AppColor.AppleGreen.Color : StyleManager.AppColor.CtaRed.Color);
            TitleLabel.RenderAttributedText();
        }

        public void UpdateImage()
        {
            // Shows the signed-in user's name and profile image, not the configured person's, with
            // the dummy image as the remote placeholder.
            TopLogoImageView.InspectionTitle = AuthorizationUtils.LocalUser.FullName();
            TopLogoImageView.SetImageReference(new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
        }

        #region Overrides BaseLayoutView
        protected override void InitContent()
        {
            // Only a 1-pixel spacer is added at content setup; the picture and text wait for
            // AddedToSuperview.
            StackView.AddSpacerView(1.Px());
        }
        #endregion
    }
}
