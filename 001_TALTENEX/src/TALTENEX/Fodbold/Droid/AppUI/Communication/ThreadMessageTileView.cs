/*
 * Shows one chat message in a thread list as a tile: a centred date, an optional sender line, and
 * a rounded bubble with the trimmed text and at most one visible attachment (image, file chip or
 * video). InitTile builds the view tree once, and UpdateTile rebinds it for each message. Because
 * the views are reused, UpdateTile resets every attachment and the bubble's side before applying
 * the new message. A message with a visible union name is shown as received: on the left, in
 * white. Otherwise it is shown as sent: on the right, in deep red. The video view is created on
 * the first video message, exposed through the configuration's TogglePlayResume and ResetPlayer
 * callbacks, and paused, stopped or resumed by the cell lifecycle overrides.
 */
using System;

using Color = Android.Graphics.Color;
using Android.Views;
using AlreTor.BLL;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Styling;

using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.Droid.AppLogic;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using LinearLayout = Android.Widget.LinearLayout;
using Task = System.Threading.Tasks.Task;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Communication
{
    public class ThreadMessageTileView : ListItemTileView
    {
        /// <summary>
        /// Casts the base Configuration on every access; the constructor only accepts this
        /// configuration type, so the cast matches what was passed in.
        /// </summary>
        ThreadMessageTileConfiguration _config => (ThreadMessageTileConfiguration)Configuration;

		/// <summary>
		/// Set by UpdateTile. The attachment click handlers read its Id, so they depend on a
		/// message having been bound first.
		/// </summary>
		ThreadMessageModel _message;

        // GUI

        LinearLayout _contentStack;

		FDKLabel _dateLabel;

		FDKLabel _senderLabel;

		SSConstraintLayout _messageContainer;

		SSConstraintLayout _messageBox;

		LinearLayout _messageStackView;

		FDKLabel _messageLabel;

		ImageView _attachmentImageView;

		SSConstraintLayout _attachmentFileView;

        ImageView _attachmentFileIconView;

        FDKLabel _attachmentFileLabel;

        SSVideoView _attachmentVideoView;

        /// <summary>
        /// Upper bound for the bubble width: 80 percent of the screen width minus 40.Px(). For
        /// example, a screen width of 1000 with 40.Px() giving 40 yields 800 - 40 = 760.
        /// </summary>
        int _tileWidth = Screen.Width.Percent(80) - 40.Px();

        /// <summary>
        /// Bubble width minus the inner spacing on both sides, so an image or video fits inside
        /// _messageBox's left and right padding.
        /// </summary>
        int _tileAttachmentWidth = Screen.Width.Percent(80) - 40.Px() - StyleManager.Dimension.TileInnerSpacing * 2;

        public ThreadMessageTileView(Context context, ThreadMessageTileConfiguration configuration) : base(context, configuration)
        {

        }

        /// <summary>
        /// Transparent so that only the bubble carries colour and the list background shows around
        /// it.
        /// </summary>
        protected override void OnSetContentViewBackground()
        {
            ContentView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        }

        /// <summary>
        /// Creates every view before activating the constraints at the end, because the constraints
        /// refer to views that must already be in their parents.
        /// </summary>
        protected override void InitTile()
        {
            _contentStack = new LinearLayout(Context);
            _contentStack.SetSpacing(5.Px());
            _contentStack.Orientation = Orientation.Vertical;
            _contentStack.Id = NextControlId();
            ContentView.AddViewWithId(_contentStack);

			_dateLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size);
			_dateLabel.Id = NextControlId();
			_dateLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			_dateLabel.Gravity = GravityFlags.CenterHorizontal;
			_contentStack.AddSubview(_dateLabel);
            _dateLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

			_senderLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
			_senderLabel.Id = NextControlId();
			_senderLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _senderLabel.Gravity = GravityFlags.Left;
			_contentStack.AddSubview(_senderLabel);
            _senderLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _messageContainer = new SSConstraintLayout(Context);
            _messageContainer.Id = NextControlId();
            _contentStack.AddSubview(_messageContainer);
            _messageContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _messageBox = new SSConstraintLayout(Context);
            // Padding is applied on the top, left and right only. The bottom gap comes from the 10
            // px view that is constrained below _messageStackView.
            _messageBox.SetPadding(StyleManager.Dimension.TileInnerSpacing, StyleManager.Dimension.TileInnerSpacing, StyleManager.Dimension.TileInnerSpacing, 0);
            _messageContainer.AddViewWithId(_messageBox);

            _messageStackView = new LinearLayout(Context);
            _messageStackView.Orientation = Orientation.Vertical;
            _messageStackView.SetSpacing(10.Px());
            _messageBox.AddViewWithId(_messageStackView);

			_messageLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
			_messageLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            // Turns web addresses, e-mail addresses and phone numbers in the text into links;
            // LinksClickable lets a tap follow them.
            _messageLabel.AutoLinkMask = Android.Text.Util.MatchOptions.All;
            _messageLabel.LinksClickable = true;
			_messageStackView.AddSubview(_messageLabel);
            _messageLabel.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

			_attachmentImageView = new ImageView(Context);
			_attachmentImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
			_attachmentImageView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, 10.Px());
			// The image and the file chip both report the bound message's Id through the same
			// callback; the video view has no click handler here.
			_attachmentImageView.Click += (s, e) => _config.OnAttachmentClicked?.Invoke(_message.Id);
			// All attachments start hidden; UpdateTile shows at most the one that matches the file
			// type.
			_attachmentImageView.Hide();
			_messageStackView.AddSubview(_attachmentImageView);
            // The height is the 16:9 height of the attachment width; for example, a width of 720
            // gives 405.
            _attachmentImageView.SetLinearLayoutParameters(_tileAttachmentWidth, SizeFormat.StandardDisplay_16_9.GetHeight(_tileAttachmentWidth).ToInt());

            _attachmentFileView = new SSConstraintLayout(Context);
            _attachmentFileView.Click += (s, e) => _config.OnAttachmentClicked?.Invoke(_message.Id);
            _attachmentFileView.Hide();
            _messageStackView.AddSubview(_attachmentFileView);
            // A fixed 120 by 24 px chip that holds a 16 px icon and the label to its right.
            _attachmentFileView.SetLinearLayoutParameters(120.Px(), 24.Px());

            _attachmentFileIconView = new ImageView(Context);
            _attachmentFileIconView.SetImageReference(new ImageReference("ic_attachment_flipped_36pt", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo));
            _attachmentFileView.AddViewWithId(_attachmentFileIconView);

            _attachmentFileLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
			_attachmentFileLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            _attachmentFileLabel.Text = "Vedhæftning";
            _attachmentFileView.AddViewWithId(_attachmentFileLabel);

            // Add small space under message container
            FrameLayout view = new FrameLayout(Context);
            _messageBox.AddViewWithId(view);

            // Adds 15 px after the message container in the outer stack, separating this tile from
            // the next.
            LinearLayoutExtensions.AddSpacerView(_contentStack, 15.Px());

            // _messageBox gets only a top anchor, a maximum width and a wrapped height here;
            // UpdateTile adds either a left or a right anchor depending on the message direction.
            ANLayoutConstraints.Activate(
                // _contentStack
                _contentStack.ConstrainTop(),
                _contentStack.ConstrainFillWidth(),
                _contentStack.ConstrainWrapHeight(),
                // _messageBox
                _messageBox.ConstrainTop(),
                _messageBox.ConstrainMaxWidth(_tileWidth),
                _messageBox.ConstrainWrapHeight(),
                // _messageStackView
                _messageStackView.ConstrainTop(),
                _messageStackView.ConstrainWrap(),
                // _attachmentFileView
                _attachmentFileIconView.ConstrainTop(4.Px()),
                _attachmentFileIconView.ConstrainLeft(),
                _attachmentFileIconView.ConstrainSize(16.Px()),
                // _attachmentLabel
                _attachmentFileLabel.ConstrainLeftToRight(_attachmentFileIconView, 5.Px()),
                _attachmentFileLabel.ConstrainRight(),
                _attachmentFileLabel.ConstrainCenterY(_attachmentFileIconView),
                _attachmentFileLabel.ConstrainWrapHeight(),
                // _smallVSpace
                view.ConstrainTopToBottom(_messageStackView),
                view.ConstrainHeight(10.Px()),
                view.ConstrainFillWidth());
        }

		/// <summary>
		/// Data that is not a ThreadMessageModel is ignored, and the tile keeps whatever it showed
		/// before.
		/// </summary>
		public override void UpdateTile(object data)
		{
            if (data is ThreadMessageModel message)
			{
				_message = message;

				// Message date
				if (_message.Created.Date == DateTime.Now.Date)
					_dateLabel.Text = $"I dag {_message.Created.FormatTimeHHMM("kl.", true)}";
				else if (_message.Created.Date == DateTime.Now.AddDays(-1).Date)
					_dateLabel.Text = $"I går {_message.Created.FormatTimeHHMM("kl.", true)}";
				else
					_dateLabel.Text = $"{_message.Created.FormatDayMonthTimeVerboseShort()}";

                // Message sender
                if (_message.UnionName.HasVisibleCharacters())
                {
                    // Visibility is decided by UnionName, but the label shows the combined
                    // UnionAndPersonName.
                    _senderLabel.Text = _message.UnionAndPersonName;
					_senderLabel.Show();

					// Message received
					_messageBox.SetRoundedBackground(StyleManager.AppColor.White.Color, 10.Px());
					_messageLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
                    // Both horizontal anchors are removed before one is added. Without this, a
                    // reused tile could keep the other side's anchor from its previous message and
                    // end up constrained on both sides.
                    _messageBox.Deactivate(ConstraintAnchor.Left);
					_messageBox.Deactivate(ConstraintAnchor.Right);
					ANLayoutConstraints.Activate(_messageBox.ConstrainLeft());
				}
                else
                {
                    // Clearing and hiding the label leaves no sender gap above a sent message.
                    _senderLabel.Text = "";
                    _senderLabel.Hide();

					//  Message sent
					_messageBox.SetRoundedBackground(StyleManager.AppColor.DeepRed.Color, 10.Px());
					_messageLabel.SetTextColor(StyleManager.AppColor.White.Color);
					_messageBox.Deactivate(ConstraintAnchor.Left);
					_messageBox.Deactivate(ConstraintAnchor.Right);
					ANLayoutConstraints.Activate(_messageBox.ConstrainRight());

				}

				// The null-conditional Trim keeps a null MessageText null instead of throwing.
				_messageLabel.Text = _message.MessageText?.Trim();

                _attachmentImageView.Hide();
                // Clearing the image reference stops a reused tile from showing the previous
                // message's picture.
                _attachmentImageView.SetImageReference(null);

                _attachmentFileView.Hide();

                // Null-conditional because the video view exists only after the first video
                // message.
                _attachmentVideoView?.Hide();

                // Any file type not listed here leaves all attachments hidden.
                switch (message.FileType)
                {
                    case ThreadMessageFileType.Image:
                        _attachmentImageView.Show();
                        _attachmentImageView.SetImageReference(new ImageReference(_message.FileUrl, ImageReference.ReferenceType.RemoteUrl));
                        break;
                    case ThreadMessageFileType.File:
                        _attachmentFileView.Show();
                        break;
                    case ThreadMessageFileType.Video:
                        // UpdateVideoPlayer creates the view when needed, so _attachmentVideoView
                        // is non-null by the time Show is called.
                        UpdateVideoPlayer(_message.VideoReference);
                        _attachmentVideoView.Show();
                        break;
                }
            }
        }

        /// <summary>
        /// The player has the same fixed 16:9 size as the image and is added at the end of
        /// _messageStackView. The configuration callbacks let the list owner toggle or reset this
        /// tile's player.
        /// </summary>
        void InitVideoPlayer()
        {
            _attachmentVideoView = new SSVideoView(Context)
            {
                FixedSize = new SizeF(_tileAttachmentWidth, SizeFormat.StandardDisplay_16_9.GetHeight(_tileAttachmentWidth).ToInt()),
                PlayerBackgroundColor = _config.PlayerBackgroundColor.NativeColor()
            };
            _attachmentVideoView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, 10.Px());
            _config.TogglePlayResume = () => _attachmentVideoView.TogglePlayPause();
            _config.ResetPlayer = () => _attachmentVideoView.Reset();
            _messageStackView.AddSubview(_attachmentVideoView);
            _attachmentVideoView.SetLinearLayoutParameters(_attachmentVideoView.FixedSize.Width.ToInt(), _attachmentVideoView.FixedSize.Height.ToInt());
        }

        /// <summary>
        /// The view is created only once per tile; later calls just pass the new reference to the
        /// existing player.
        /// </summary>
        protected virtual void UpdateVideoPlayer(VideoReference videoReference)
        {
            if (_attachmentVideoView == null)
                InitVideoPlayer();
            _attachmentVideoView.Set(videoReference);
        }

        /// <summary>
        /// Does nothing on tiles that never showed a video.
        /// </summary>
        public override void CellDidPause()
        {
            _attachmentVideoView?.Pause(true);
        }

        /// <summary>
        /// Stops playback when the cell stops being displayed.
        /// </summary>
        public override void CellWillEnd()
        {
            _attachmentVideoView?.Stop();
        }

        public override void CellWillDisplay()
        {
            // Resumes only a player that reports itself as paused, such as one paused by
            // CellDidPause.
            if (_attachmentVideoView != null && _attachmentVideoView.IsPaused)
                _attachmentVideoView?.Resume();
        }
    }
}
