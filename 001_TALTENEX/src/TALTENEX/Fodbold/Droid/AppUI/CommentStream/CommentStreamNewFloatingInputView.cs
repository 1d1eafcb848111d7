/*
 * A floating comment composer that Show builds and attaches to the bottom of a page's root layout.
 * It contains a multiline text field, a send button, an optional profile image and plus button on
 * the left, optional extra input controls below the field, an optional attached-image thumbnail
 * above it, and a divider on top. It works with its owner through an AddCommentViewInteraction:
 * the constructor assigns that object's Exit, Resume, Reset and ShowAttachedImage callbacks, typed
 * text is written into its Comment, and the send and plus buttons call its Save and
 * ShowCustomActions. Show must run before the other public methods, because they use the views it
 * creates. Sending is locked after one tap until Reset unlocks it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static TALTENEX.Fodbold.BLL.ViewModels.CommentStreamViewModel;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
	public class CommentStreamNewFloatingInputView : SSConstraintLayout
	{
		/// <summary>
		/// Shared with the owner. The constructor overwrites its callbacks, so the last view built
		/// on the same interaction is the one those callbacks reach.
		/// </summary>
		readonly AddCommentViewInteraction _viewInteraction;
		FDKTextField _inputField;
		SSIconButtonView _sendButton;
		LinearLayout _leftAlignedFeaturesStackView;

		/// <summary>
		/// Built only when image posting is enabled or custom actions exist, and stays null
		/// otherwise.
		/// </summary>
		SSIconButtonView _plusButton;

		// Null until Show is called
		ViewGroup _pageRootLayout;
		/// <summary>
		/// Its height is ExtraBottomInset while the keyboard is hidden and 0 while the keyboard is
		/// shown (see AdjustForKeyboard).
		/// </summary>
		FrameLayout _extraBottomInsetView;
		ImageView _profileImageView;
		ImageView _attachedImageThumbnailView;

		public ColorInfo BackgroundColorInfo { get; set; }
		Color ActionButtonColor => StyleManager.AppColor.DarkGray.Color;

		/// <summary>
		/// Read when Show runs and again in AdjustForKeyboard, so it must be set before Show to
		/// take effect on the first layout.
		/// </summary>
		public int ExtraBottomInset { get; set; }
		public static int TotalBaseHeight => 100.Px();
		public Margins OuterPadding { get; set; } = new Margins(10.Px());
		public int InnerVerticalSpacing { get; set; } = 10.Px();
		public int BaseControlSize { get; set; } = 34.Px();

		FormControlStackView _additionalInputControlStack;

		public CommentStreamNewFloatingInputView(Context context, AddCommentViewInteraction viewInteraction) : base(context)
		{
			_viewInteraction = viewInteraction;

			this.BackgroundColorInfo = ColorInfo.FromColorInfo(StyleManager.AppColor.BackgroundGray.ColorInfo, .92f);

			this.SetBackgroundColor(this.BackgroundColorInfo.NativeColor());

			// Exit always dismisses without the delete confirmation.
			_viewInteraction.Exit = () => BeginDismiss();

			_viewInteraction.Resume = () =>
			{
				// Null-conditional because Resume can fire before Show creates the field or after
				// Destroy clears it.
				_inputField?.TextField.RequestFocus();
			};

			_viewInteraction.Reset = Reset;
			_viewInteraction.ShowAttachedImage = ShowAttachedImage;
		}

		public async void Show(ViewGroup pageRootLayout)
		{
			_pageRootLayout = pageRootLayout;

			// Starts fully transparent. Only the AlwaysVisible branch below fades it in, and
			// nothing else in this class raises alpha.
			this.Alpha = 0;

			// An spacer that squishes when the keyboard shows up, causes the entire stack (including the text field) to be pushed up above the keyboard
			_extraBottomInsetView = new FrameLayout(Context);
			this.Add(_extraBottomInsetView);
			ANLayoutConstraints.Activate(
				_extraBottomInsetView.ConstrainBottom(),
				_extraBottomInsetView.ConstrainFillWidth(),
				_extraBottomInsetView.ConstrainHeight(ExtraBottomInset));

			var textInputConfiguration = new TextInputConfiguration(
				"input",
				"",
				TextInputConfiguration.EditModes.Inline,
				t => _viewInteraction.Comment.Comment = t)
			{
				IsMultiline = true
			};

			textInputConfiguration.Inset = new MarginsF(4.Px(), 8.Px(), 4.Px(), 8.Px());

			_inputField = FDKTextField.CreateRoundedBordered(Context, textInputConfiguration.Placeholder);
			_inputField.DisableHint();
			_inputField.ControlConfiguration = textInputConfiguration;
			// With no IME action and horizontal scrolling off, text wraps onto new lines. The
			// field grows to at most five lines before it scrolls.
			_inputField.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.None;
			_inputField.TextField.SetHorizontallyScrolling(false);
			_inputField.TextField.SetMaxLines(5);
			this.Add(_inputField);

			_additionalInputControlStack = new FormControlStackView(Context);
			this.Add(_additionalInputControlStack);
			// The extra controls sit between the field and the bottom spacer and share the field's
			// left and right edges. A minimum height of 0 lets the stack collapse when it has no
			// inputs.
			ANLayoutConstraints.Activate(
				_additionalInputControlStack.ConstrainLeft(_inputField),
				_additionalInputControlStack.ConstrainRight(_inputField),
				_additionalInputControlStack.ConstrainBottomToTop(_extraBottomInsetView),
				_additionalInputControlStack.ConstrainHeightGreaterThanOrEqualTo(0));

			if (_viewInteraction.AdditionalInputControls.NotNullAndAny())
			{
				_additionalInputControlStack.AddInputs(_viewInteraction.AdditionalInputControls);
			}

			_sendButton = new SSIconButtonView(Context)
				.SetIconImage("Send_80")
				.SetIconSize(24.Px())
				.SetTintColor(StyleManager.AppColor.Gray.Color)
				.SetClickAction(x => BeginSaveComment())
				.Build();
			this.Add(_sendButton);
			// The button's bottom is tied to the field's bottom (5 px), so it stays beside the
			// last line as the field grows upward.
			ANLayoutConstraints.Activate(
				_sendButton.ConstrainBottom(_inputField, 5.Px()),
				_sendButton.ConstrainRight(),
				_sendButton.ConstrainWidth(50.Px()),
				_sendButton.ConstrainHeight(BaseControlSize));

			_leftAlignedFeaturesStackView = new LinearLayout(Context);
			_leftAlignedFeaturesStackView.Orientation = Orientation.Horizontal;
			this.Add(_leftAlignedFeaturesStackView);
			ANLayoutConstraints.Activate(
				_leftAlignedFeaturesStackView.ConstrainLeft(),
				_leftAlignedFeaturesStackView.ConstrainBottom(_inputField, 5.Px()),
				_leftAlignedFeaturesStackView.ConstrainHeight(BaseControlSize),
				_leftAlignedFeaturesStackView.ConstrainWidthGreaterThanOrEqualTo(0)); // The stack grows as more elements are added

			if (_viewInteraction.ProfileImage != null)
			{
				_profileImageView = new ImageView(Context);
				_profileImageView.SetImageReference(_viewInteraction.ProfileImage);
				_leftAlignedFeaturesStackView.Add(_profileImageView);
				ANLayoutConstraints.Activate(_profileImageView.ConstrainSize(BaseControlSize));
			}

			var hasBuiltInImageAttachmentSupport = _viewInteraction.CommentFeatures.HasFlag(CommentFeatureFlags.PostImage);

			// With left-side features, the field starts right of the feature stack. Without them,
			// it starts at OuterPadding.Left.
			if (hasBuiltInImageAttachmentSupport || _viewInteraction.CustomActions.Any())
			{
				_plusButton = new SSIconButtonView(Context)
					.SetIconImage("add_circle_filled_80")
					.SetIconSize(BaseControlSize)
					.SetTintColor(ActionButtonColor)
					.SetClickAction(x =>
					{
						_viewInteraction.ShowCustomActions?.Invoke();
					})
					.Build();

				_leftAlignedFeaturesStackView.Add(_plusButton);
				// Fixed at 54 px wide and BaseControlSize tall inside the horizontal linear
				// layout.
				_plusButton.SetLinearLayoutParameters(54.Px(), BaseControlSize);
				ANLayoutConstraints.Activate(
					_inputField.ConstrainLeftToRight(_leftAlignedFeaturesStackView),
					_inputField.ConstrainRightToLeft(_sendButton),
					_inputField.ConstrainBottomToTop(_additionalInputControlStack, InnerVerticalSpacing),
					_inputField.ConstrainHeightGreaterThanOrEqualTo(BaseControlSize));
			}
			else
			{
				ANLayoutConstraints.Activate(
					_inputField.ConstrainLeft(OuterPadding.Left),
					_inputField.ConstrainRightToLeft(_sendButton),
					_inputField.ConstrainBottomToTop(_additionalInputControlStack, InnerVerticalSpacing),
					_inputField.ConstrainHeightGreaterThanOrEqualTo(BaseControlSize));
			}

			if (hasBuiltInImageAttachmentSupport)
			{
				// Created at size 0, so it takes no space until ShowAttachedImage enlarges it.
				_attachedImageThumbnailView = new ImageView(Context);
				this.Add(_attachedImageThumbnailView);
				ANLayoutConstraints.Activate(
					_attachedImageThumbnailView.ConstrainLeft(_inputField),
					_attachedImageThumbnailView.ConstrainBottomToTop(_inputField),
					_attachedImageThumbnailView.ConstrainSize(0));
			}

			var divider = new FrameLayout(Context);
			divider.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
			this.Add(divider);
			// The divider is a 1 px full-width line placed InnerVerticalSpacing above the
			// thumbnail, forming the top edge of the composer.
			ANLayoutConstraints.Activate(
				divider.ConstrainBottomToTop(_attachedImageThumbnailView, InnerVerticalSpacing),
				divider.ConstrainFillWidth(),
				divider.ConstrainHeight(1.Px())
			);

			this.Elevation = 2.Px();
			_pageRootLayout.Add(this);
			// Bottom-aligned, full width and wrap-content height, so the composer grows upward as
			// the field gains lines.
			this.AlignLayout(Alignment.Bottom, new Size(LP.MatchParent, LP.WrapContent));

			if (_viewInteraction.AlwaysVisible)
			{
				this.FadeAlphaTo(1, 250);
			}

			if (_viewInteraction.InitiallyFocused)
			{
				// Waits 100 ms after the view is added before asking for the on-screen keyboard.
				// Because Show is async void, callers resume at this await and cannot wait for the
				// keyboard.
				await Task.Delay(100);
				KeyboardUtils.OnScreenKeyboard.Show(_inputField);
			}
		}

		public void HandleGlobalScrollDownStarted()
		{
			// The keyboard is hidden as soon as a page scroll down begins.
			ResignKeyboard();
		}

		void ShowAttachedImage()
		{
			SSLogger.Log(_viewInteraction.NativeAttachedImage.ToString());
			// Only Bitmap values are displayed. Any other value is logged and otherwise ignored.
			if (_viewInteraction.NativeAttachedImage is Android.Graphics.Bitmap bitmap)
			{
				var size = 75.Px();

				// Grows the thumbnail to a 75 × 75 px square, InnerVerticalSpacing above the
				// field. CenterCrop fills that square without distortion.
				ANLayoutConstraints.Activate(
					_attachedImageThumbnailView.ConstrainBottomToTop(_inputField, InnerVerticalSpacing),
					_attachedImageThumbnailView.ConstrainSize(size, size)
				);

				_attachedImageThumbnailView.SetImageBitmap(bitmap);
				_attachedImageThumbnailView.SetScaleType(ImageView.ScaleType.CenterCrop);
				_attachedImageThumbnailView.SetRoundedBackground(StyleManager.AppColor.White.Color, 5.Px());
			}
		}

		void ClearAttachedImage()
		{
			// Does nothing when the thumbnail was never built. Otherwise it collapses back to size
			// 0 so it stops taking space.
			if (_attachedImageThumbnailView != null)
			{
				_attachedImageThumbnailView.SetImageBitmap(null);
				ANLayoutConstraints.Activate(_attachedImageThumbnailView.ConstrainSize(0));
			}
		}

		public void Dismiss()
		{
			BeginDismiss();
		}

		public void DismissAndDelete()
		{
			BeginDismiss(true);
		}

		void BeginDismiss(bool askToDeleteMessage = false)
		{
			// If a delete is requested and text is present, a confirmation is shown. OK fades the
			// view out over 150 ms and then destroys it; Cancel leaves both the view and the
			// keyboard as they are.
			if (askToDeleteMessage && _inputField.Text.HasCharacters())
			{
				DialogUtils.ShowConfirmation(base.Context, "", "Er du sikker på du vil slette din besked", new SSAction(TXT.Ok, x =>
				{
					this.FadeAlphaTo(0, 150, () => Destroy());
				}),
				new SSAction(TXT.Cancel, x =>
				{
					// Cancel
				}));
			}
			else
			{
				// AlwaysVisible composers are never removed here, but the keyboard is hidden in
				// either case.
				if (!_viewInteraction.AlwaysVisible)
				{
					this.FadeAlphaTo(0, 150, () => Destroy());
				}
				ResignKeyboard();
			}
		}

		public void ResignKeyboard()
		{
			KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField);
		}

		bool _canSave = true;

		/// <summary>
		/// Ignores every tap after the first until Reset sets _canSave back to true. Save is
		/// invoked directly, so it must be assigned.
		/// </summary>
		void BeginSaveComment()
		{
			if (!_canSave)
			{
				return;
			}

			_canSave = false;
			_viewInteraction.Save.Invoke();
		}

		void Reset()
		{
			// The field can be null if Reset runs before Show or after Destroy. The comment data
			// and image are cleared regardless.
			if (_inputField != null)
			{
				_inputField.Text = "";
			}

			_viewInteraction.Comment.Comment = null;
			_viewInteraction.Comment.ImageData = null;
			_viewInteraction.NativeAttachedImage = null;

			ClearAttachedImage();

			_canSave = true;
		}

		void Destroy()
		{
			// The text field is removed and disposed before this view is detached from the root.
			// _pageRootLayout becomes null afterwards.
			_inputField?.RemoveFromSuperview();
			_inputField?.Dispose();
			_inputField = null;

			_pageRootLayout.RemoveView(this);
			_pageRootLayout = null;
		}

		public void AdjustForKeyboard(int height, bool visible)
		{
			// Only height is checked. For example, with ExtraBottomInset 30 px, a 300 px keyboard
			// sets the spacer to 0, letting the content move up; a later height of 0 restores it
			// to 30.
			if (height == 0)
			{
				ANLayoutConstraints.Activate(_extraBottomInsetView.ConstrainHeight(ExtraBottomInset));
			}
			else
			{
				ANLayoutConstraints.Activate(_extraBottomInsetView.ConstrainHeight(0));
			}
		}
	}
}
