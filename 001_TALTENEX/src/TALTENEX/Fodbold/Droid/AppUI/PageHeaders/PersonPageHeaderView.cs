/*
 * Person header view: a circular or waist-up top picture, an upper-case title and a subtitle label
 * whose lines come from a summary string, plus header controls from the configuration. The
 * configuration constructor copies title, summary, image URL and placeholder into fields. It also
 * wires CommitUpdates so that later edits to the configuration redraw the texts. Reactive
 * subscriptions redraw picture and texts when the view model's Person changes or the signed-in
 * user is updated. The public Update methods change fields and redraw only the parts they touch.
 */
using Android.Content.Res;
using Android.Media;
using Android.Widget;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using System.Linq;
using System.Collections.Generic;
using System;
using Android.Views;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using Splat;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    /// <summary>
    /// Person header view; it redraws on changes to the view model's Person and, when it shows
    /// the signed-in user, on successful updates of that user.
    /// </summary>
    public class PersonPageHeaderView : EntityModuleView, IViewFor<PersonPageHeaderViewModel>
    {
        #region Fields
        /// <summary>
        /// Never null when the view is built from a configuration, because a missing Person is
        /// replaced with an empty one.
        /// </summary>
        private UnifiedPerson _person;

        private string _headerTitle;

        private string _headerInfo;

        /// <summary>
        /// An explicit picture URL. When it has visible characters, it takes precedence over every
        /// person-derived picture source.
        /// </summary>
        private string _imageUrl;

        /// <summary>
        /// Placeholder for every remote load. When no URL is found at all, it is shown on its own
        /// as an embedded resource; a configuration without one falls back to the dummy profile
        /// image.
        /// </summary>
        private string _placeholderImageResource;

        private readonly PersonPageHeaderConfiguration _configuration;

        private FDKLabel _subtitleLabel;
        #endregion
        #region Public Properties

        #region Interface ReactiveUI.IViewFor
        public PersonPageHeaderViewModel ViewModel { get; set; }
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PersonPageHeaderViewModel)value;
        }
        #endregion

        public UnifiedPerson Person
        {
            get => _person;
            set => _person = value;
        }

        public string HeaderTitle
        {
            get => _headerTitle;
            set => _headerTitle = value;
        }
        public string HeaderInfo
        {
            get => _headerInfo;
            set => _headerInfo = value;
        }
        #endregion

        public PersonPageHeaderView(Context context) : base(context)
        {
            ViewModel = new PersonPageHeaderViewModel(_person);
            CircularTopLogo = true;
            SetupRX();
        }

        public PersonPageHeaderView(Context context, PersonPageHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;
            _person = configuration.Person ?? new UnifiedPerson();
            _headerTitle = configuration.Title;
            _headerInfo = configuration.Summary;
            _imageUrl = configuration.ImageUrl;
            _placeholderImageResource = configuration.PlaceholderImageResource ?? AppResources.GetProfileDummyImageResName();
            ViewModel = new PersonPageHeaderViewModel(_person);
            CircularTopLogo = true;
            WaistUpPortrait = _configuration.WaistUpPortrait;
            // The configuration can push new Title and Summary values through this callback later.
            // Only the texts are redrawn, not the picture.
            _configuration.CommitUpdates = () => 
            { 
                _headerTitle = configuration.Title; 
                _headerInfo = configuration.Summary;
                UpdateTexts();
            };
            SetupRX();
        }

        #region Overrides EntityModuleView
        protected override void SetupRXValueObservables()
        {
            // SkipWhile drops values only until the first non-null Person; after that, every
            // change triggers UpdateHeaderView, including a change to null.
            // SynchronizationContext.Current is read when this chain is built, so redraws run on
            // the context of the thread that set up the bindings.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Person)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    UpdateHeaderView();
                }));
            // After the signed-in user has been updated, a header showing that user takes the
            // user's new name and picture; a header of another person or a club keeps its own.
            valueObservables.Add(MessageBus.Current.Listen<bool>("DidFinishUpdatingUserSuccessfully")
                .Where(b => _person.ID == AuthorizationUtils.LocalPerson.ID)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(b =>
                {
                    // The bool payload is not read, and the ID check runs on each message against
                    // the current _person. Setting _imageUrl here makes the user's profile image
                    // win over the person's stored images in UpdateHeaderView.
                    _headerTitle = TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount.GetFullName();
                    _imageUrl = AuthorizationUtils.LocalUser.ProfileImage;
                    UpdateHeaderView();
                }));
        }
        #endregion

        #region Overrides BaseLayoutView
        protected override void InitContent()
        {
            base.InitContent();
            // The label starts with the placeholder text "Subtitle", which UpdateTexts clears
            // before drawing the real summary.
            _subtitleLabel = LabelFactory.Create(Context, true);
            _subtitleLabel.Gravity = Android.Views.GravityFlags.Center;
            _subtitleLabel.AddAttributedText("Subtitle", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            _subtitleLabel.RenderAttributedText();

            HeaderView.AddViewWithId(_subtitleLabel);

            // The label spans the width with inner-spacing margins and sits one spacing below
            // TitleLabel. Its height and bottom constraint are set later by UpdateTexts.
            new[]
            {
                    _subtitleLabel.ConstrainFillWidth(StyleManager.Dimension.TileInnerSpacing),
                    _subtitleLabel.ConstrainTopToBottom(TitleLabel, StyleManager.Dimension.TileInnerSpacing),
                    _subtitleLabel.ConstrainWrapHeight()
            }.Activate();

            AddPageHeaderControls(_configuration.ChildControlConfigurations);

            SetupRX();
        }
        #endregion

        #region Private Methods
        private void UpdateHeaderView()
        {
            // The view model's person name is preferred for the inspection title; an empty name
            // falls back to _headerTitle.
            TopLogoImageView.InspectionTitle = ViewModel.Person.FullName.HasCharacters() ? ViewModel.Person.FullName : _headerTitle;
            if (TopLogoImageView.WaistUpPortrait)
            {
                TopLogoImageView.SetScaleType(ImageView.ScaleType.FitCenter);
            }
            else
            {
                TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            }
            // Picture sources are tried in order: _imageUrl, then the field person's ImageUrl and
            // user ProfileImagePath, then the same two on the view model's person. The first with
            // visible characters is loaded remotely. For example, with no explicit URL and an
            // empty ImageUrl but a user path set, the user path is used. If none is found, the
            // placeholder is shown as an embedded resource and inspection is turned off.
            if (_imageUrl.HasVisibleCharacters())
            {
               TopLogoImageView.SetImageReference(new ImageReference(_imageUrl, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
            }
            else if (_person.ImageUrl.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(_person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
            }
            else if (_person.User != null && _person.User.ProfileImagePath.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(_person.User.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
            }
            else if (ViewModel.Person.ImageUrl.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(ViewModel.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
            }
            else if (ViewModel.Person.User != null && ViewModel.Person.User.ProfileImagePath.HasVisibleCharacters())
            {
                TopLogoImageView.SetImageReference(new ImageReference(ViewModel.Person.User.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
            }
            else
            {
                TopLogoImageView.Inspectable = false;
                TopLogoImageView.SetImageReference(new ImageReference(_placeholderImageResource, ImageReference.ReferenceType.EmbeddedResource));
            }
            // When an explicit URL is set, UpdateImage sets the image again from _imageUrl with the
            // placeholder as fallback, so an explicit URL set here takes effect.
            if (_imageUrl.HasVisibleCharacters())
            {
                UpdateImage();
            }
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // Both labels are reset first, so each call redraws from the fields instead of
            // appending. _subtitleLabel is null until InitContent, so before then only the title
            // is drawn.
            TitleLabel.ResetAll();
            _subtitleLabel?.ResetAll();
            if (_headerTitle.HasVisibleCharacters())
            {
                TitleLabel.AddAttributedText($"{_headerTitle.ToUpper()}", TitleFont, TitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            }
            if (_headerInfo.HasVisibleCharacters())
            {
                var firstLine = true;
                // Lines are split on carriage returns only, and a new line goes before every line
                // except the first. "A\rB" gives two lines. "A\r\nB" leaves a leading line feed on
                // the second line.
                _headerInfo.Split("\r").ForEach(line =>
                {
                    if (!firstLine)
                    {
                        _subtitleLabel?.AddAttributedNewLine();
                    }
                    _subtitleLabel?.AddAttributedText($"{line}", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
                    firstLine = false;
                });
                // With a summary, the label wraps its content above a bottom margin. Without one,
                // its height is forced to 0 so it takes no space, while the bottom margin stays.
                if (_subtitleLabel != null)
                {
                    new[]
                    {
                        _subtitleLabel.ConstrainWrapHeight(),
                        _subtitleLabel.ConstrainBottom(StyleManager.Dimension.TileInnerSpacing)
                    }.Activate();
                }
            }
            else if (_subtitleLabel != null)
            {
                new[]
                {
                    _subtitleLabel.ConstrainHeight(0),
                    _subtitleLabel.ConstrainBottom(StyleManager.Dimension.TileInnerSpacing)
                }.Activate();
            }
            TitleLabel.RenderAttributedText();
            _subtitleLabel?.RenderAttributedText();
        }

        /// <summary>
        /// Loads _imageUrl as given, without the fallback chain of UpdateHeaderView, after copying
        /// the view's waist-up flag onto the image view.
        /// </summary>
        public void UpdateImage()
        {
            TopLogoImageView.InspectionTitle = _headerTitle;
            TopLogoImageView.WaistUpPortrait = WaistUpPortrait;
            TopLogoImageView.SetImageReference(new ImageReference(_imageUrl, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
        }

        /// <summary>
        /// Works like UpdateImage() but with the given URL, which is not kept in _imageUrl. A later
        /// UpdateHeaderView uses the stored sources again.
        /// </summary>
        public void UpdateImage(string imageUrl)
        {
            TopLogoImageView.InspectionTitle = _headerTitle;
            TopLogoImageView.WaistUpPortrait = WaistUpPortrait;
            TopLogoImageView.SetImageReference(new ImageReference(imageUrl, ImageReference.ReferenceType.RemoteUrl, _placeholderImageResource));
        }

        public void UpdateTexts(string title, string summary)
        {
            _headerTitle = title;
            _headerInfo = summary;

            UpdateTexts();
        }

        /// <summary>
        /// Replaces only the summary; the current title is kept and both labels are redrawn.
        /// </summary>
        public void UpdateSummary(string summary)
        {
            _headerInfo = summary;
            UpdateTexts();
        }

        /// <summary>
        /// The texts are redrawn before the new URL and waist-up flag are stored. The flag defaults
        /// to false, so a caller that leaves it out turns waist-up off.
        /// </summary>
        public void UpdateTextsAndImage(string title, string summary, string imageUrl, bool isWaistUpPortrait = false)
        {
            _headerTitle = title;
            _headerInfo = summary;
            UpdateTexts();
            _imageUrl = imageUrl;
            WaistUpPortrait = isWaistUpPortrait;
            UpdateImage();
        }

        /// <summary>
        /// Hands the new control configurations to the base view's UpdatePageHeaderControls.
        /// </summary>
        public void UpdatePageHeaderControlsAcces(List<IControlConfiguration> configurations)
        {
            UpdatePageHeaderControls(configurations);
        }
        #endregion
    }
}
