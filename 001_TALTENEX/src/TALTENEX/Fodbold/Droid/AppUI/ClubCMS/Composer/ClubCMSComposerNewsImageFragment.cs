/*
 * Builds the image step of a club news composer on Android, along with a picker-sheet row view,
 * its view holder and shared border helpers. The fragment shows a bordered image frame, a
 * focus-point dropdown, a caption field and a help label, and keeps them in step with the composer
 * view model. Tapping the frame opens the media picker, and the chosen image is shown and stored
 * on the working item as Base64. Two reactive subscriptions drive redraws: a new working item
 * resets the focus point and refills the view, and a new focus point relabels the dropdown and
 * re-anchors the image vertically inside the fixed-height frame.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;

using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;

using ReactiveUI;
using Android.Content;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

using Size = System.Drawing.Size;
using Rect = Android.Graphics.Rect;

using AndroidX.RecyclerView.Widget;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubCMS.Composer
{
    /// <summary>
    /// Implements IViewFor so ReactiveUI can reach the typed view model. The typed property casts
    /// the base class's view model, so a view model of another type throws InvalidCastException.
    /// </summary>
    public class ClubCMSComposerImageFragment : FragmentBase, IViewFor<ClubCMSComposerViewModel>
    {
        public new ClubCMSComposerViewModel ViewModel
        {
            get => (ClubCMSComposerViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCMSComposerViewModel)value;
        }

        /// <summary>
        /// Computed once per instance as the screen width minus the side margin on both sides, e.g.
        /// 1080 - 2 * 16 = 1048. It sets the width of the frame and the width used to scale every
        /// displayed bitmap.
        /// </summary>
        int ImageWidth = CurrentPlatform.Screen.Width - StyleManager.Dimension.FormControlSideMargin * 2;

        public ClubCMSComposerImageFragment(ClubCMSComposerViewModel vm) : base()
        {
            ViewModel = vm;
            UIFeatures = new UIFeature[]{ 
                UIFeature.MediaPicker 
            };
        }
        /// <summary>
        /// Leaves ViewModel unset, yet InitView and both subscriptions dereference it, so one must
        /// be assigned before the view loads.
        /// </summary>
        public ClubCMSComposerImageFragment() : base() { }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Watches WorkingItem, not the focus point.
            var vSelectedFocusPoint = ViewModel.WhenAnyValue(vm => vm.WorkingItem);

            // SkipWhile drops only the leading nulls, not later ones. ObserveOn uses the context
            // current at subscription time, so callbacks touch views on that thread.
            // InitSelectedFocusPoint runs before FillView because DisplayImage reads
            // SelectedFocusPoint.Position.
            valueObservables.Add(
                vSelectedFocusPoint.SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => 
                    {
                        ViewModel.InitSelectedFocusPoint();
                        FillView();
                    }));
            // WhereNotNull drops every null here. Redrawing the image reapplies the vertical
            // anchor for the new position.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedFocusPoint)
                    .WhereNotNull()
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => 
                    {
                        _imageFocusPoint.Update(x.Name);
                        if (ViewModel.WorkingItem.Image != null)
                        {
                            DisplayImage(ViewModel.WorkingItem.Image);
                        }

                    }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // InitView runs before SetupRX, so the controls used by the subscription callbacks
            // already exist.
            InitView();

            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        private SSConstraintLayout _imageViewContainer;    // Frame in screen design
        private ImageView _imageView;                      // Image in screen design
        private ImageView _imageThumbnailAddIcon;          // + symbol in screen design
        private DropdownButton _imageFocusPoint;
        private FDKTextField _imageTextView;
        private FDKLabel _imageTextDescriptionLabel;


        /// <summary>
        /// Stacks, in order, a slim header whose summary joins the two info-text parts with CRLF,
        /// the image frame, the focus dropdown, the caption field and its help label.
        /// </summary>
        private void InitView()
        {
            // Scrollview
            ScrollView = ScrollViewFactory.Add(SafeView);
            // Scrollview fix
            ScrollView.Alpha = 1f;
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

            PageHeaderFactory.AddSlim(ScrollView, 
                new SlimPageHeaderConfiguration { 
                    Title = ViewModel.ImageSelectionViewTitle, 
                    Summary = ViewModel.ImageSelectionTopInfoText.Item1 + "\r\n" + ViewModel.ImageSelectionTopInfoText.Item2, 
                    TextOnlyBottomPadding = 0 

                }, 0);

            _imageViewContainer = new SSConstraintLayout(Context);
            _imageViewContainer.SetBackgroundColor(StyleManager.AppColor.White.Color);
            _imageViewContainer.ClipToOutline = true;
            ClubCMSComposerUtils.SetEditorFieldBorder(_imageViewContainer);

            ScrollView.AddStackedSubview(_imageViewContainer);
            // Frame height is ImageWidth times ImageProportion, truncated. For example, 1048 *
            // 0.5625 = 589.5 becomes 589.
            _imageViewContainer.SetLinearLayoutParameters(
                ImageWidth, 
                (int)(ImageWidth * ViewModel.ImageProportion),
                StyleManager.Dimension.FormControlSideMargins);
            // Both the frame and the image view open the picker, so a tap anywhere in the frame
            // works, whether or not an image covers it.
            _imageViewContainer.Clickable = true;
            _imageViewContainer.Click += (s,e) => 
            {
                PickImage();
            };

            _imageView = new ImageView(Context);
            // FitXy stretches the bitmap to the view's bounds. DisplayImage sizes the view to the
            // bitmap's aspect, so the image is not distorted.
            _imageView.SetScaleType(ImageView.ScaleType.FitXy);
            
            _imageViewContainer.Add(_imageView);
            _imageView.Click += (s,e) => PickImage();

            _imageThumbnailAddIcon = new ImageView(Context);
            _imageThumbnailAddIcon.SetResourceImageWithTint("ic_add_circle_outline_48pt", StyleManager.AppColor.LightGray.Color);
            _imageViewContainer.Add(_imageThumbnailAddIcon);

            _imageFocusPoint = ButtonFactory.CreateDropdownButton(
                Context, 
                new ButtonConfiguration().SetName(TXT.Get("imageFocusPoint")).SetAction(ViewModel.PickFocusPoint));
            ScrollView.AddStackedSubview(_imageFocusPoint);
            _imageFocusPoint.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, StyleManager.Dimension.FormControlSideMargins);
            _imageFocusPoint.Build();


            _imageTextView = FDKTextField.CreateRoundedBordered(Context, "Billedtekst");
            // Every edit is written straight to the working item's ImageText.
            _imageTextView.ControlConfiguration = new TextInputConfiguration().SetTextChangedAction(text => 
            {
                ViewModel.WorkingItem.ImageText = text;
            });
            ScrollView.AddStackedSubview(_imageTextView);
            _imageTextView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, StyleManager.Dimension.FormControlSideMargins);

            _imageTextDescriptionLabel = new FDKLabel(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size, true);
            _imageTextDescriptionLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _imageTextDescriptionLabel.Text = ViewModel.ImageTextDescription;

            ScrollView.AddStackedSubview(_imageTextDescriptionLabel);
            _imageTextDescriptionLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, StyleManager.Dimension.FormControlSideMargins);

            // Initial layout: the image spans the full width and is centred vertically, and the
            // add icon is centred at 48 px square.
            new ANLayoutConstraint[]{
                _imageView.ConstrainFillWidth(),
                _imageView.ConstrainCenterY(),
                _imageThumbnailAddIcon.ConstrainCenter(),
                _imageThumbnailAddIcon.ConstrainSize(48.Px())
            }.Activate();
        }

        /// <summary>
        /// Syncs the controls to the working item. The add icon shows only when there is no stored
        /// image, and the caption is copied in either case.
        /// </summary>
        private void FillView()
        {
            if (ViewModel.WorkingItem.Image != null)
            {
                DisplayImage(ViewModel.WorkingItem.Image);
                _imageThumbnailAddIcon.VisibleOrGone(false);
            }
            else
            {
                _imageThumbnailAddIcon.VisibleOrGone(true);
            }

            _imageTextView.Text = ViewModel.WorkingItem.ImageText;
        }

        /// <summary>
        /// The picker's Base64 is shown at once, while the stored value comes from
        /// image.Image.ToBase64String().
        /// </summary>
        private void PickImage()
        {
            RequestImageFromMediaPicker(image =>
                {
                    DisplayImage(image.Base64);

                    _imageThumbnailAddIcon.Visibility = ViewStates.Gone;
                    ViewModel.WorkingItem.Image = image.Image.ToBase64String();
                });
        }

        /// <summary>
        /// Decodes the Base64 string. A null bitmap clears the view and shows the add icon.
        /// Otherwise the view height follows the bitmap's aspect at ImageWidth: a 2000x1000 bitmap
        /// at width 1048 gives 524.
        /// </summary>
        private void DisplayImage(string base64)
        {
            Bitmap bitmap = ImageUtils.Base64ToBitmap(base64);
            if (bitmap != null)
            {
                _imageView.SetImageBitmap(bitmap);

                int height = bitmap.SizeWithAspect(GeometricDimension.Width, 
                    ImageWidth).Height;

                new ANLayoutConstraint[] { _imageView.ConstrainHeight(height) }.Activate();
                // Drops the current top and bottom anchors, so only the one added by the switch
                // positions the image vertically.
                _imageView.Deactivate(ConstraintAnchor.Bottom, ConstraintAnchor.Top);

                // The focus point decides which edge of an image taller than the frame stays
                // aligned, or whether it stays centred. Positions other than these three add no
                // vertical anchor.
                switch (ViewModel.SelectedFocusPoint.Position)
                {
                    case ImageAnchor.Top:
                        new ANLayoutConstraint[] { _imageView.ConstrainTop() }.Activate();
                        break;
                    case ImageAnchor.Center:
                        new ANLayoutConstraint[] { _imageView.ConstrainCenterY() }.Activate();
                        break;
                    case ImageAnchor.Bottom:
                        new ANLayoutConstraint[] { _imageView.ConstrainBottom() }.Activate();
                        break;
                }
            }
            else
            {
                _imageView.SetImageBitmap(default(Bitmap));
            }

            _imageThumbnailAddIcon.VisibleOrGone(bitmap == null);
        }
    }

    /// <summary>
    /// Exposes the row view's label and chevron. The `as` cast yields null when ItemView is another
    /// view type, so these properties then throw NullReferenceException.
    /// </summary>
    public class ClubCMSComposerSelectCategoryRecyclerViewHolder : FDKPickerSheetRecyclerViewHolder
    {
        public ClubCMSComposerSelectCategoryRecyclerViewHolder(FDKPickerSheetRecyclerViewHolderViewBase view, System.Action<int> listener) : base(view, listener) { }

        public FDKLabel TextLabel => (base.ItemView as CMSNewsComposeSelectCategoryPickerSheetView).TextLabel;
        public ImageView ItemSelectedImageView => (base.ItemView as CMSNewsComposeSelectCategoryPickerSheetView).ItemSelectedImageView;
    }

    /// <summary>
    /// Picker-sheet row that hides the base label and lays out its own 60 px row: a label on the
    /// left and a red chevron on the right.
    /// </summary>
    public class CMSNewsComposeSelectCategoryPickerSheetView : FDKPickerSheetRecyclerViewHolderViewBase
    {
        public FDKLabel TextLabel { get; private set; }
        public ImageView ItemSelectedImageView { get; private set; }

        SSConstraintLayout constraintLayout;

        public CMSNewsComposeSelectCategoryPickerSheetView(Context context) : base(context)
        {
            Label.Gone();

            constraintLayout = new SSConstraintLayout(context);
            constraintLayout.AddConstraintSet(new SSConstraintSet());
            this.AddView(constraintLayout);
            constraintLayout.SetRelativeLayoutParameters(LP.MatchParent, 60.Pixels());

            TextLabel = new FDKLabel(context, MontserratFontWeight.SemiBold, 14){Id = NextControlId()};
            TextLabel.SetTextColor(StyleManager.AppColor.Black.Color);
            TextLabel.Gravity = GravityFlags.Left;
            constraintLayout.AddView(TextLabel);

            ItemSelectedImageView = new ImageView(context){Id = NextControlId()};
            ItemSelectedImageView.SetImageResource(Resource.Drawable.ic_chevron_right);
            ItemSelectedImageView.Tint(StyleManager.AppColor.CtaRed.Color);
            constraintLayout.AddView(ItemSelectedImageView);

            // The chevron is 28 px square, 10 px from the right edge, and centred by top and
            // bottom anchors. The label starts 15 px from the left and ends 10 px before the
            // chevron. Width 0 and height -2 are ConstraintSet's MATCH_CONSTRAINT and WRAP_CONTENT
            // values.
            constraintLayout.DefaultConstraintSet.With(x => 
            {
                x.Constrain(ItemSelectedImageView, ConstraintAnchor.Right, 0, ConstraintAnchor.Right, 10.Px());
                x.Constrain(ItemSelectedImageView, ConstraintAnchor.Top, 0, ConstraintAnchor.Top);
                x.Constrain(ItemSelectedImageView, ConstraintAnchor.Bottom, 0, ConstraintAnchor.Bottom);
                x.ConstrainWidth(ItemSelectedImageView, 28.Pixels());
                x.ConstrainHeight(ItemSelectedImageView, 28.Pixels());

                x.Constrain(TextLabel, ConstraintAnchor.Left, 0, ConstraintAnchor.Left, 15.Px());
                x.Constrain(TextLabel, ConstraintAnchor.Top, 0, ConstraintAnchor.Top);
                x.Constrain(TextLabel, ConstraintAnchor.Bottom, 0, ConstraintAnchor.Bottom);
                x.Constrain(TextLabel, ConstraintAnchor.Right, ItemSelectedImageView, ConstraintAnchor.Left, 10.Pixels());
                x.ConstrainWidth(TextLabel, 0);
                x.ConstrainHeight(TextLabel, -2);
            });
            // Applies the configured constraints. Without this step the views would keep no
            // positions from the set.
            constraintLayout.ApplyDefaultConstraintSet();

            // Hides the base's selection marker and shows the chevron at full opacity in its
            // place.
            SelectionMarker.Invisible();
            ItemSelectedImageView.Alpha = 1f;
        }
    }

    /// <summary>
    /// Shared border style: a white fill, a 1 px grey (197, 197, 197) stroke and 5 px corners. Each
    /// property read creates a new value.
    /// </summary>
    public static class ClubCMSComposerUtils
    {
        public static Color BorderColor => new (197, 197, 197);
        public static int BorderWidth => 1.Pixels();
        public static int CornerRadius => 5.Pixels();

        public static void SetEditorFieldBorder(ViewGroup viewGroup)
        {
            viewGroup.Background = CreateEditorFieldBorder();
        }

        public static void SetEditorFieldBorder(View view)
        {
            view.Background = CreateEditorFieldBorder();
        }

        /// <summary>
        /// Builds a new drawable on every call, so views never share a background instance.
        /// </summary>
        static Android.Graphics.Drawables.Drawable CreateEditorFieldBorder()
        {
            return ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, BorderColor, BorderWidth, CornerRadius);
        }
    }
}
