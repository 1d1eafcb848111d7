/*
 * Builds an edit page for writing a new comment-stream entry or changing an existing one. The page
 * has a title field, a multiline body field, a tappable image preview, and Cancel and Create/Save
 * buttons. All input comes from the CommentStreamComposerViewInteraction given to the constructor,
 * and all output goes back to it. ViewDidLoad wires the interaction's Exit to Dismiss, builds the
 * view, then calls SetupRX. For an existing entry, the stored title, body and image are copied
 * into the fields first. Save copies the field text and an image value into the interaction before
 * calling its Save.
 */
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.Styling;
using Android.Content;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Android.Animation;
using Android.Views.Animations;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using Android.Graphics;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Util;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL;
using Orientation = AlreTor.BLL.Orientation;
using Geometry = AlreTor.BLL.Geometry;
using Media = AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    public class CommentStreamComposerFragment : EditPageFragmentBase
    {
        /// <summary>
        /// Set only by the constructor that takes an interaction; the parameterless constructor
        /// leaves it unset.
        /// </summary>
        private CommentStreamComposerViewInteraction _viewInteraction;

        private FDKTextField _titleField;
        private FDKTextField _bodyField;

        private SSConstraintLayout _imageViewContainer;
        private ImagePickerPreviewControl _imagePickerView;

        /// <summary>
        /// The interaction's ViewTitle becomes the page title through the base constructor.
        /// </summary>
        public CommentStreamComposerFragment(CommentStreamComposerViewInteraction viewInteraction) : base(viewInteraction.ViewTitle)
        {
            _viewInteraction = viewInteraction;
        }

        public CommentStreamComposerFragment() : base()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Anyone holding the interaction can close this page by calling Exit, which dismisses
            // with a null argument.
            _viewInteraction.Exit = () => Dismiss(null);

            InitView();

            SetupRX();
        }

        private void NotifyWillDismissIfNeeded()
        {
        }

        private void NotifyDidDismissIfNeeded()
        {
        }

        private void InitView()
        {
            var padding = StyleManager.Dimension.TileOuterPadding;

            // The placeholder falls back to TXT.Headline when there is no title configuration or
            // its Placeholder is null.
            _titleField = FDKTextField.CreateMOTextField(Context, _viewInteraction.TitleConfiguration?.Placeholder ?? TXT.Headline);
            _titleField.ControlConfiguration = _viewInteraction.TitleConfiguration;
            ScrollView.AddStackedSubview(_titleField);
            _titleField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(padding, 0, padding, 0));

            ScrollView.AddStackedSpacer(20);

            _bodyField = TextFieldFactory.AddMultiline(ScrollView, _viewInteraction.BodyConfiguration);
            // Keeps the body field at least 125 units tall after Px() conversion, even while it is
            // empty.
            _bodyField.SetMinimumHeight(125.Px());
            _bodyField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(padding, 0, padding, 0));
            ScrollView.AddStackedSpacer(20);

            _imageViewContainer = new SSConstraintLayout(Context);
            ScrollView.AddStackedSubview(_imageViewContainer);
            _imageViewContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(padding.Px(), 0, padding.Px(), 0));

            _imagePickerView = new ImagePickerPreviewControl(Context);
            _imageViewContainer.Add(_imagePickerView);
            _imagePickerView.Click += (s, e) => PickImage();
            // The preview fills the container's width and wraps its own height, so the
            // wrap-content container grows with the preview.
            ANLayoutConstraints.Activate(_imagePickerView.ConstrainFillWidth(), _imagePickerView.ConstrainWrapHeight());

            ScrollView.AddStackedSpacer(30);

            // Only existing entries are pre-filled; a new entry starts with empty fields and no
            // preview.
            if (!_viewInteraction.IsNew)
                FillView();

            var buttonGroupConfig = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, Orientation.Horizontal, new ButtonConfiguration[]
                {
                    new ButtonConfiguration(TXT.Cancel, ButtonConfiguration.ColorStyle.BlackGhost, SizeCategory.Large, () => Dismiss()),
                    new ButtonConfiguration(_viewInteraction.IsNew ? TXT.Create : TXT.Save, ButtonConfiguration.ColorStyle.Primary, SizeCategory.Large, () => {

						_viewInteraction.TitleText = _titleField.Text;
                        _viewInteraction.BodyText = _bodyField.Text;

                        // With a preview, the image goes out as Base64 text. Without one, the
                        // value is "-1" when IsDeleted is set and null otherwise. A fresh pick
                        // after a delete therefore still sends Base64.
                        _viewInteraction.ImageData = _imagePickerView.HasPreview ? _imagePickerView.PreviewImage.ToBase64String() : _viewInteraction.IsDeleted ? "-1" : null;

                        // Save runs only after title, body and image value are copied, so it sees
                        // what is on screen.
                        _viewInteraction.Save();
                    })
                }
            );

            buttonGroupConfig.GroupSideMargin = 20;
                

			var buttonLayout = ButtonGroupViewFactory.Add(ScrollView, buttonGroupConfig);

            ScrollView.AddStackedSpacer(20);

            ScrollView.FadeTo(1f);
        }

        private void FillView()
        {
            _titleField.Text = _viewInteraction.TitleText;
            _bodyField.Text = _viewInteraction.BodyText;

            // Only a value that IsImagePath accepts is previewed; otherwise the preview stays
            // empty.
            if (_viewInteraction.ImageUrl.IsImagePath())
            {
                _imagePickerView.SetPreview(_viewInteraction.ImageUrl);
            }
        }


        /// <summary>
        /// A picked image replaces the preview. Deleting resets the preview, and for an existing
        /// entry sets IsDeleted so that Save sends "-1" for the image. For a new entry, IsDeleted
        /// is set to false.
        /// </summary>
        private void PickImage()
        {
            RequestImageFromMediaPicker
            (
                onComplete  : pickerImage => _imagePickerView.SetPreview(pickerImage.Image),
                onDelete    : () =>
                {
                    _imagePickerView.Reset();
                    _viewInteraction.IsDeleted = !_viewInteraction.IsNew;
                },
                settings    : Media.MediaPickerSettings.Default
            );
        }
    }
}
