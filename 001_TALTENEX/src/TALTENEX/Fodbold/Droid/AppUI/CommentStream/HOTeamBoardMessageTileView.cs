/*
 * Renders one team board entry in a list, either as a top-level message or as a reply under it,
 * depending on configuration.IsComment. InitTile creates the child views, wires their click
 * handlers and fills two constraint sets, one per layout. UpdateTile is then given a data item: it
 * stores it in _messageModel, shows or hides parts, fills the labels and applies the matching
 * constraint set. Every click handler reads _messageModel when it fires, so UpdateTile must have
 * run before the user can tap anything. For messages, configuration.IsShowingMessage selects
 * between a compact list form and a detail form with an inline image, clickable links and an
 * add-comment row.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

using NativeLayoutConstraint = AlreTor.BLL.CurrentPlatform.ANLayoutConstraints;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    using FullScreenOverlayView = TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView.FullScreenOverlayView;
    /// <summary>
    /// A reused list tile keeps the visibility, heights and constraint edits from its previous
    /// UpdateTile, so every update sets each of these again for both the message and reply cases.
    /// </summary>
    public class HOTeamBoardMessageTileView : ListItemTileView
    {
        /// <summary>
        /// Looked up again on every access through the provider id held by Configuration. The
        /// handlers call it with ?., so a null result only skips the notification, but a model of
        /// another registered type makes the cast throw.
        /// </summary>
        HOTeamBoardViewModel ViewModel => (HOTeamBoardViewModel)ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);

        FDKCircularImageView _profileImageView;
        FDKLabel _nameLabel;
        FDKLabel _commentLabel;
        FDKLabel _timeCreatedLabel;
        SSConstraintLayout _commentBox;
        SSConstraintLayout _footerView;
        CommentStreamDummyInputTileView _addCommentDummyView;
        SSConstraintLayout _messageDivider;
        SSConstraintLayout _messageDivider2;
        LinearLayout _contactButtonsStack;
        LinearLayout _footerRightButtonsStack;
        SSIconButtonView _smsButton;
        SSIconButtonView _phoneButton;
        SSIconButtonView _deleteButton;
        SSIconButtonView _editButton;
        SSIconButtonView _attachmentThumbButton;
        ImageView _attachmentImageView;
        ImageView _deleteCommentButton;
        ImageView _commentCountIcon;
        FDKLabel _commentCountLabel;
        FrameLayout _commentSpacer;
        FrameLayout _commentBottomSpacer;

        /// <summary>
        /// Gap between the profile image's right edge and the name label, passed through Px() in
        /// both constraint sets.
        /// </summary>
        float _nameLabelLeftConstraintConstantRootComment = 16f;
        float _nameLabelLeftConstraintConstantReplyComment = 56f;

        /// <summary>
        /// Replaced by each UpdateTile; the click handlers and callbacks below always pass along
        /// the item shown at the time of the tap.
        /// </summary>
        TeamBoardMessageModel _messageModel;

        /// <summary>
        /// Two prepared layouts, one for messages and one for replies. UpdateTile edits them with
        /// Clear/Constrain before applying one of them, and those edits stay in the set for later
        /// updates of the same tile.
        /// </summary>
        SSConstraintSet _constraintSetMessage = new SSConstraintSet();
        SSConstraintSet _constraintSetComment = new SSConstraintSet();

        /// <summary>
        /// Gray tint shared by the edit and delete icons and by every icon set on the attachment,
        /// SMS and phone buttons.
        /// </summary>
        Color _iconButtonTintColor = StyleManager.AppColor.Gray.Color;

        /// <summary>
        /// Default height of the reply's bottom spacer; UpdateTile uses 20 instead for the last
        /// reply of a thread.
        /// </summary>
        int bottomSpacer = 1.Px();

        public HOTeamBoardMessageTileView(Context context, TeamBoardMessageTileConfiguration configuration) : base(context, configuration)
        {
            // Turns off the whole-tile press highlight; every action on this tile comes from a
            // child view's own Click handler.
            TouchDownVisualEffect = TouchVisualEffect.None;
        }

        protected override void InitTile()
        {
            // The cast makes this tile usable only with a TeamBoardMessageTileConfiguration; the
            // other handlers rely on the same type through "as".
            var configuration = (TeamBoardMessageTileConfiguration)Configuration;

            // Person
            _profileImageView = new FDKCircularImageView(Context, StyleManager.Dimension.Images.PersonList, true, inspectable: configuration.LeftSideImageInspectionEnabled , title: configuration.LeftSideImageInspectionTitle);
            ContentView.AddViewWithId(_profileImageView);

            _nameLabel = LabelFactory.Create(Context, true);
            _nameLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_nameLabel);

            _commentBox = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_commentBox);

            _commentLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14.0f, true);
            _commentLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            // Web URLs in the label's text become link spans. Whether they react to taps is
            // decided per update through LinksClickable in UpdateTile.
            _commentLabel.AutoLinkMask = MatchOptions.WebUrls;
            _commentBox.Add(_commentLabel);

            _attachmentImageView = new ImageView(Context);
            _commentBox.Add(_attachmentImageView); 
            // Tapping the inline image first reports the press to the view model, then opens the
            // full-screen viewer on the message's FileUrl. Both the viewer's negative button and a
            // tap anywhere on it close it.
            _attachmentImageView.Click += delegate {
                ViewModel?.SetListItemAccessoryViewPressed(_messageModel);

                Context.ConfigureAndShowFullScreenImageViewer(o =>
                {
                    o.SetContentType(FullScreenOverlayView.ContentType.ImageUrl);
                    o.SetSource(_messageModel.Message?.FileUrl);
                    o.SetLayout(FullScreenOverlayView.Layout.Default);
                    o.NegativeButtonClick += delegate {
                        o.Close();
                    };
                    o.Click += delegate {
                        o.Close();
                    };
                    o.Show();
                });
            };

            // Small spacer inside the comment box under the comment label. UpdateTile sets its
            // height to 8 for replies and 0 for messages, which adds bottom padding only to the
            // grey reply bubble.
            _commentSpacer = new FrameLayout(Context);
            _commentBox.AddViewWithId(_commentSpacer);

            _deleteCommentButton = new ImageView(Context);
            // Reply-level delete bin, tinted mid grey with RGB 150,150,150.
            _deleteCommentButton.SetResourceImageWithTint("RecycleBin_80", new ColorInfo(150, 150, 150).ToColor());
            ContentView.AddViewWithId(_deleteCommentButton);
            // Passes only the reply's id, taken from _messageModel.Comment. It is meant for reply
            // tiles, which are the only tiles where UpdateTile can make this bin visible.
            _deleteCommentButton.Click += delegate {
                (Configuration as TeamBoardMessageTileConfiguration).DeleteCommentButtonClicked?.Invoke(_messageModel.Comment.Id);
            };

            _timeCreatedLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 10.0f);
            _timeCreatedLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_timeCreatedLabel);

            // Spacer under the time label. UpdateTile sizes its height to set the gap below a
            // reply: 20 after the last reply, bottomSpacer otherwise, 0 for messages.
            _commentBottomSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(_commentBottomSpacer);

            // Phone/SMS Button
            _contactButtonsStack = new LinearLayout(Context);
            // Phone and SMS buttons sit side by side in this stack. Both constraint sets place it
            // at the right, aligned with the top of the name label.
            _contactButtonsStack.Orientation = Orientation.Horizontal;
            _contactButtonsStack.SetGravity(GravityFlags.Center);
            ContentView.AddViewWithId(_contactButtonsStack);

            // The phone icon is 22 and the SMS icon 24, both in 40x40 cells. Neither gets an image
            // here; UpdateTile loads each one the first time its button is visible.
            _phoneButton = new SSIconButtonView(Context, 22.Px());
            _contactButtonsStack.Add(_phoneButton);
            _phoneButton.SetLinearLayoutParameters(40.Px(), 40.Px());
            _phoneButton.Build();
            _phoneButton.Click += delegate (object s, EventArgs e) {
                (Configuration as TeamBoardMessageTileConfiguration).PhoneButtonClicked?.Invoke(_messageModel);
            };

            _smsButton = new SSIconButtonView(Context, 24.Px());
            _contactButtonsStack.Add(_smsButton);
            _smsButton.SetLinearLayoutParameters(40.Px(), 40.Px());
            _smsButton.Build();
            _smsButton.Click += delegate (object s, EventArgs e) {
                (Configuration as TeamBoardMessageTileConfiguration).SmsButtonClicked?.Invoke(_messageModel);
            };

            // Footer
            _footerView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_footerView);

            _footerRightButtonsStack = new LinearLayout(Context);
            _footerRightButtonsStack.Orientation = Orientation.Horizontal;
            _footerRightButtonsStack.SetGravity(GravityFlags.Center);
            _footerView.AddViewWithId(_footerRightButtonsStack);

            _commentCountIcon = new ImageView(Context);
            _commentCountIcon.SetResourceImageWithTint("Comment_80", StyleManager.AppColor.Gray.Color);
            _footerView.AddViewWithId(_commentCountIcon);

            _commentCountLabel = LabelFactory.Create(Context, MontserratFontWeight.Medium, 11.0f);
            _commentCountLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _commentCountLabel.Gravity = GravityFlags.Left;
            _footerView.AddViewWithId(_commentCountLabel);

            _attachmentThumbButton = new SSIconButtonView (Context, 24.Px());
            _footerRightButtonsStack.Add(_attachmentThumbButton);
            _attachmentThumbButton.SetLinearLayoutParameters(45.Px(), 35.Px());
            _attachmentThumbButton.Build();
            // The action is chosen by the file type of FileUrl at the moment of the tap. An image
            // opens the full-screen viewer, and a PDF or Excel path opens an external browser. Any
            // other type only sends the view model notification.
            _attachmentThumbButton.Click += delegate {
                ViewModel?.SetListItemAccessoryViewPressed(_messageModel);
                
                // With a null Message the whole chain is null, so the comparison with true is
                // false and no branch runs.
                if (_messageModel.Message?.FileUrl.IsImagePath() == true)
                {
                    Context.ConfigureAndShowFullScreenImageViewer(o =>
                    {
                        o.SetContentType(FullScreenOverlayView.ContentType.ImageUrl);
                        o.SetSource(_messageModel.Message?.FileUrl);
                        o.SetLayout(FullScreenOverlayView.Layout.Default);
                        o.NegativeButtonClick += delegate {
                            o.Close();
                        };
                        o.Click += delegate {
                            o.Close();
                        };
                        o.Show();
                    });
                }
                else if (_messageModel.Message?.FileUrl.IsPdfPath() == true)
                {
                    BrowserUtils.LaunchExternalBrowserWithDocument(_messageModel.Message?.FileUrl);
                }
                else if(_messageModel.Message?.FileUrl.IsExcelPath() == true)
                {
                    BrowserUtils.LaunchExternalBrowserWithDocument(_messageModel.Message?.FileUrl);
                }
            };
            
            // Edit and delete in the footer forward the whole model. UpdateTile shows them on
            // messages only to the creator of the message.
            _editButton = new SSIconButtonView(Context, 24.Px());
            _footerRightButtonsStack.Add(_editButton);
            _editButton.SetLinearLayoutParameters(45.Px(), 35.Px());
            _editButton.SetIconImage("Pencil_80");
            _editButton.SetTintColor(_iconButtonTintColor);
            _editButton.Build();
            _editButton.Click += delegate (object s, EventArgs e) {
                (Configuration as TeamBoardMessageTileConfiguration).EditButtonClicked?.Invoke(_messageModel);
            };

            _deleteButton = new SSIconButtonView(Context, 24.Px());
            _footerRightButtonsStack.Add(_deleteButton);
            _deleteButton.SetLinearLayoutParameters(45.Px(), 35.Px());
            _deleteButton.SetIconImage("RecycleBin_80");
            _deleteButton.SetTintColor(_iconButtonTintColor);
            _deleteButton.Build();
            _deleteButton.Click += delegate (object s, EventArgs e) {
                (Configuration as TeamBoardMessageTileConfiguration).DeleteButtonClicked?.Invoke(_messageModel);
            };

            // Footer and Dividers
            _messageDivider = new SSConstraintLayout(Context);
            _messageDivider.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            ContentView.Add(_messageDivider);

            // Second divider, bottom-aligned with the footer, created at alpha 0 and given zero
            // height in the message constraint set. Its visibility follows IsShowingMessage.
            _messageDivider2 = new SSConstraintLayout(Context);
            _messageDivider2.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            _messageDivider2.Alpha = 0;
            ContentView.Add(_messageDivider2);

            // Fake input row that shows the signed-in user's avatar and name. A tap on it forwards
            // the current message to CommentButtonClicked. It is hidden at creation for reply
            // tiles and hidden again on every update of a reply.
            _addCommentDummyView = new CommentStreamDummyInputTileView(Context, new ListItemTileConfiguration(TileIdentifier.CommentStreamDummyInputListItem) {
                LeftSideImage = new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()),
                LeftSideImageInspectionEnabled = true,
                LeftSideImageInspectionTitle = AuthorizationUtils.LocalUser.FullName()
            });
            _addCommentDummyView.TouchDownVisualEffect = TouchVisualEffect.None;
            ContentView.AddViewWithId(_addCommentDummyView);
            _addCommentDummyView.Hidden(configuration.IsComment);
            _addCommentDummyView.Clickable = true;
            _addCommentDummyView.Click += delegate (object sender, EventArgs e) {
                configuration.CommentButtonClicked?.Invoke(_messageModel);
            };

            // Set up the constraint sets
            _constraintSetComment.With(cs => {
                cs.ConstrainToParent(_profileImageView, ConstraintAnchor.Left, 20.Px());
                cs.Constrain(_profileImageView, ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Bottom, 1.Px());
                cs.ConstrainSize(_profileImageView, StyleManager.Dimension.Images.PersonList);

                cs.Constrain(_contactButtonsStack, ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Top);
                cs.ConstrainToParent(_contactButtonsStack, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainWrapWidth(_contactButtonsStack);
                cs.ConstrainHeight(_contactButtonsStack, 40.Px());

                cs.ConstrainToParent(_nameLabel, ConstraintAnchor.Top, 5.Px());
                // Both sets use the root gap here, so in each layout the name starts 16 (passed
                // through Px()) right of the avatar.
                cs.Constrain(_nameLabel, ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right, _nameLabelLeftConstraintConstantRootComment.Px());
                cs.ConstrainToParent(_nameLabel, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainHeight(_nameLabel, LP.WrapContent);

                cs.Constrain(_timeCreatedLabel, ConstraintAnchor.Left, _nameLabel, ConstraintAnchor.Left);
                cs.Constrain(_timeCreatedLabel, ConstraintAnchor.Top, _commentBox, ConstraintAnchor.Bottom, 3.Px());
                cs.ConstrainWrap(_timeCreatedLabel);

                cs.Constrain(_commentBox, ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Bottom, 3.Px());
                cs.Constrain(_commentBox, ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right, 8.Px());
                cs.ConstrainToParent(_commentBox, ConstraintAnchor.Right, 20.Px());
                
                cs.ConstrainWrapHeight(_commentBox);

                cs.Constrain(_deleteCommentButton, ConstraintAnchor.Right, _commentBox, ConstraintAnchor.Right, 5.Px());
                cs.ConstrainTopToBottom(_deleteCommentButton, _commentBox, 2.Px());
                cs.ConstrainSize(_deleteCommentButton, 20.Px());
            });

            // Message layout, top to bottom: avatar and name 20 from the top, time 2 under the
            // name, comment box full width 3 under the time, divider 10 below, 35-high footer,
            // then the add-comment row 10 below the footer.
            _constraintSetMessage.With(cs => {

                cs.ConstrainToParent(_profileImageView, ConstraintAnchor.Left, 20.Px());
                cs.ConstrainToParent(_profileImageView, ConstraintAnchor.Top, 20.Px());
                cs.ConstrainSize(_profileImageView, StyleManager.Dimension.Images.PersonList);

                cs.Constrain(_contactButtonsStack, ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Top);
                cs.ConstrainToParent(_contactButtonsStack, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainWrapWidth(_contactButtonsStack);
                cs.ConstrainHeight(_contactButtonsStack, 40.Px());

                cs.ConstrainToParent(_nameLabel, ConstraintAnchor.Top, 20.Px());
                cs.Constrain(_nameLabel, ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right, _nameLabelLeftConstraintConstantRootComment.Px());
                // Unlike the reply layout, the name's right edge stops at the contact buttons, so
                // a long name cannot run under the phone and SMS icons.
                cs.Constrain(_nameLabel, ConstraintAnchor.Right, _contactButtonsStack, ConstraintAnchor.Left);
                cs.ConstrainHeight(_nameLabel, LP.WrapContent);

                cs.Constrain(_timeCreatedLabel, ConstraintAnchor.Left, _nameLabel, ConstraintAnchor.Left);
                cs.Constrain(_timeCreatedLabel, ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Bottom, 2.Px());
                cs.ConstrainWrap(_timeCreatedLabel);


                cs.Constrain(_commentBox, ConstraintAnchor.Top, _timeCreatedLabel, ConstraintAnchor.Bottom, 3.Px());
                cs.ConstrainToParent(_commentBox, ConstraintAnchor.Left, 20.Px());
                cs.ConstrainToParent(_commentBox, ConstraintAnchor.Right, 20.Px());
                cs.ConstrainWrapHeight(_commentBox);

                cs.ConstrainToParent(_messageDivider, ConstraintAnchor.Left, 5.Px());
                cs.ConstrainToParent(_messageDivider, ConstraintAnchor.Right, 5.Px());
                cs.Constrain(_messageDivider, ConstraintAnchor.Top, _commentBox, ConstraintAnchor.Bottom, 10.Px());
                cs.ConstrainHeight(_messageDivider, 1.Px());

                cs.ConstrainToParent(_messageDivider2, ConstraintAnchor.Left, 5.Px());
                cs.ConstrainToParent(_messageDivider2, ConstraintAnchor.Right, 5.Px());
                cs.Constrain(_messageDivider2, ConstraintAnchor.Bottom, _footerView, ConstraintAnchor.Bottom);
                cs.ConstrainHeight(_messageDivider2, 0.Px());

                cs.Constrain(_footerView, ConstraintAnchor.Top, _messageDivider, ConstraintAnchor.Bottom);
                cs.ConstrainToParent(_footerView, ConstraintAnchor.Left);
                cs.ConstrainToParent(_footerView, ConstraintAnchor.Right);
                cs.ConstrainHeight(_footerView, 35.Px());

                cs.ConstrainToParent(_addCommentDummyView, ConstraintAnchor.Left);
                cs.ConstrainToParent(_addCommentDummyView, ConstraintAnchor.Right);
                cs.Constrain(_addCommentDummyView, ConstraintAnchor.Top, _footerView, ConstraintAnchor.Bottom, 10.Px());
                cs.ConstrainWrapHeight(_addCommentDummyView);
                
            });

            // Constraints inside the comment box and footer
            NativeLayoutConstraint.Activate(
                _commentLabel.Constrain(ConstraintAnchor.Top, _commentBox, ConstraintAnchor.Top, configuration.IsComment ? 8.Px() : 0.Px()),
                _commentLabel.Constrain(ConstraintAnchor.Left, _commentBox, ConstraintAnchor.Left, configuration.IsComment ? 8.Px() : 0.Px()),
                _commentLabel.Constrain(ConstraintAnchor.Right, _commentBox, ConstraintAnchor.Right, configuration.IsComment ? 8.Px() : 0.Px()),
                _commentLabel.ConstrainWrapHeight(),

                _attachmentImageView.Constrain(ConstraintAnchor.Left, _commentLabel, ConstraintAnchor.Left),
                _attachmentImageView.Constrain(ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, configuration.IsComment ? 0.Px() : 10.Px()),
                _attachmentImageView.ConstrainWidth(40.Px()),
                _attachmentImageView.ConstrainHeight(40.Px()),

                _footerRightButtonsStack.ConstrainRight(),
                _footerRightButtonsStack.ConstrainWrapWidth(),
                _footerRightButtonsStack.ConstrainFillHeight(),

                _commentCountIcon.ConstrainSize(16.Px()),
                _commentCountIcon.ConstrainLeft(10.Px()),
                _commentCountIcon.ConstrainCenterY(),

                _commentCountLabel.Constrain(ConstraintAnchor.Left, _commentCountIcon, ConstraintAnchor.Right, 5.Px()),
                _commentCountLabel.ConstrainCenterY(),
                _commentCountLabel.ConstrainWrap(),

                _commentSpacer.ConstrainTopToBottom(_commentLabel),
                _commentSpacer.ConstrainWidth(5.Px()),
                _commentSpacer.ConstrainHeight(8.Px()),

                _commentBottomSpacer.ConstrainTopToBottom(_timeCreatedLabel),
                _commentBottomSpacer.ConstrainWidth(5.Px()),
                _commentBottomSpacer.ConstrainHeight(bottomSpacer)
            );
        }
    
        public override void UpdateTile (object data)
        {
            base.UpdateTile(data);

            // Configuration
            _messageModel = (TeamBoardMessageModel)data;
            var configuration = (TeamBoardMessageTileConfiguration)Configuration;

            var messageFileUrl = _messageModel.Message?.FileUrl;
            // isOwner compares the message creator with the signed-in user. isFullTeamPerson
            // compares the reply's creator person with the signed-in person and controls only the
            // reply delete bin.
            var isOwner = _messageModel.CreatedBy.Id == AuthorizationUtils.LocalUser.UserID;
            var isFullTeamPerson = _messageModel.Comment?.CreatedBy.Person.ID == AuthorizationUtils.LocalPerson.ID;

            // Links start out as inert black text on every update. Only the message detail view,
            // further down, makes them tappable and red.
            _commentLabel.LinksClickable = false;
            _commentLabel.SetLinkTextColor(StyleManager.AppColor.FootballBlack.Color.ToColorStateList());

            // Replies hide all message-only parts. The delete bin under a reply is shown only to
            // the reply's author.
            if (configuration.IsComment)
            {
                // Reply branch: every message-only part is hidden and both spacers are shown. The
                // inline image is collapsed to zero height, so it takes no space in the bubble.
                _phoneButton.Hide();
                _smsButton.Hide();
                _messageDivider.Hide();
                _messageDivider2.Hide();
                _footerView.Hide();
                _addCommentDummyView.Hide();
                _editButton.Hide();
                _attachmentImageView.Hide();
                _commentCountIcon.Hide();
                _commentCountLabel.Hide();
                _deleteButton.Show();
                _deleteCommentButton.Hidden(!isFullTeamPerson);
                _commentSpacer.Show();
                _commentBottomSpacer.Show();
              
                NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
            }
            else
            {
                // Message branch: the phone and SMS buttons follow per-item flags on the model.
                // Edit and delete appear only for the owner.
                _phoneButton.Hidden(!_messageModel.ShowPhoneButton);
                _smsButton.Hidden(!_messageModel.ShowSmsButton);
                _messageDivider.Show();
                _footerView.Show();
                _deleteButton.Hidden(!isOwner);
                _editButton.Hidden(!isOwner);
                // The second divider and add-comment row appear only in the detail view. The
                // comment count appears only in the list view.
                _messageDivider2.Hidden(!configuration.IsShowingMessage);
                _addCommentDummyView.Hidden(!configuration.IsShowingMessage);
                _commentCountIcon.Hidden(configuration.IsShowingMessage);
                _commentCountLabel.Hidden(configuration.IsShowingMessage);
                _deleteCommentButton.Hide();
                _commentSpacer.Hide();
                _commentBottomSpacer.Hide();
                
                // Detail view. An image path gives a 40-high inline thumbnail 10 below the text
                // and hides the footer thumb button. A PDF or Excel path collapses the inline
                // image and shows the thumb button with a document icon. Any other URL, including
                // none, unloads the image, collapses it and hides the button.
                if (configuration.IsShowingMessage)
                {
                    if (messageFileUrl.IsImagePath())
                    {
                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(40.Px()));
                        // Clearing the top anchor before constraining again keeps only one top
                        // rule for the image in the message set, whichever branch ran on the
                        // previous update.
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);
                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 10.Px());
                        _attachmentThumbButton.Hidden(true);
                        _attachmentImageView.SetImage(messageFileUrl.ToUri());
                    }
                    else if (messageFileUrl.IsPdfPath())
                    {
                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);
                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 0.Px());
                        _attachmentThumbButton.Hidden(false);

                        _attachmentThumbButton.IconImageView.SetResourceImageWithTint("PdfDoc_80", _iconButtonTintColor);
                    }
                    else if (messageFileUrl.IsExcelPath())
                    {
                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);

                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 0.Px());
                        _attachmentThumbButton.Hidden(false);

                        _attachmentThumbButton.IconImageView.SetResourceImageWithTint("ExcelDoc_80", _iconButtonTintColor);
                    }
                    else
                    {
                        // Unloaded so the tile, when reused, shows no image left over from an
                        // earlier message.
                        _attachmentImageView.UnloadImage();

                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);
                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 0.Px());
                        _attachmentThumbButton.Hidden(true);
                        
                    }
                }
                else
                {
                    // Little attachment indicator; - Otherwise, set height of attachment view to 0.
                    if (messageFileUrl.HasVisibleCharacters())
                    {
                        bool showIndicator = false;

                        if (messageFileUrl.IsImagePath())
                        {
                            _attachmentThumbButton.IconImageView.SetResourceImageWithTint("ImageAttachment_80", _iconButtonTintColor);
                            showIndicator = true;
                        }
                        else if (messageFileUrl.IsPdfPath())
                        {
                            _attachmentThumbButton.IconImageView.SetResourceImageWithTint("PdfDoc_80", _iconButtonTintColor);
                            showIndicator = true;
                        }
                        else if (messageFileUrl.IsExcelPath())
                        {
                            _attachmentThumbButton.IconImageView.SetResourceImageWithTint("ExcelDoc_80", _iconButtonTintColor);
                            showIndicator = true;
                        }

                        // In every list view case the inline image stays at zero height, so the
                        // text is followed directly by the footer divider.
                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);
                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 0.Px());
                        _attachmentThumbButton.Hidden(!showIndicator);
                    }
                    else
                    {
                        // No visible characters in FileUrl: the image is collapsed and the
                        // indicator hidden.
                        NativeLayoutConstraint.Activate(_attachmentImageView.ConstrainHeight(0.Px()));
                        _constraintSetMessage.Clear(_attachmentImageView.Id, ConstraintSet.Top);
                        _constraintSetMessage.Constrain(_attachmentImageView, ConstraintAnchor.Top, _commentLabel, ConstraintAnchor.Bottom, 0.Px());
                        _attachmentThumbButton.Hidden(true);

                    }
                }
            }

            // Data
            _profileImageView.InspectionTitle = _messageModel.CreatedBy.Person.FullName;
            // The remote profile image falls back to the app's dummy profile resource named by
            // AppResources.
            _profileImageView.SetImageReference(new ImageReference(_messageModel.CreatedBy.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));

            // The name label is rebuilt from scratch each time. The bold name uses Body size for
            // replies and BodySmall for messages. The role follows on a second line at size 10,
            // but only when it has visible characters.
            _nameLabel.ResetAll();
            _nameLabel.SetLineSpacingMultiplier(1.05f);
            _nameLabel.AddAttributedText(_messageModel.CreatedBy.Person.FullName, StyleManager.AppFont.Bold(), configuration.IsComment ? StyleManager.AppFont.Body.Size : StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
            if(_messageModel.RoleName.HasVisibleCharacters())
            {
                _nameLabel.AddAttributedNewLine();
                _nameLabel.AddAttributedText(_messageModel.RoleName, StyleManager.AppFont.Regular(), 10.0f, StyleManager.AppColor.FootballBlack.Color);
            }
            _nameLabel.RenderAttributedText();

            // Cleared first so no text or spans from the item previously shown in this reused tile
            // remain.
            _commentLabel.ResetAll();

            if (configuration.IsComment) // IsComment -> Comment
            {
                _commentLabel.Text = _messageModel.Text;
                _constraintSetComment.Clear(_commentLabel.Id, ConstraintSet.Top);
                // An empty reply gets a top inset of 0 instead of 8, so the bubble does not keep a
                // blank padded line. The bottom spacer of the last reply is 20, which separates
                // the thread from the next message; other replies use 1.
                _constraintSetComment.Constrain(_commentLabel, ConstraintAnchor.Top, _commentBox, ConstraintAnchor.Top, _messageModel.Text.HasVisibleCharacters() ? 8.Px() : 0.Px());
                NativeLayoutConstraint.Activate(_commentSpacer.ConstrainHeight(8.Px()), _commentBottomSpacer.ConstrainHeight(_messageModel.Comment.IsLastComment ? 20.Px() : bottomSpacer));

            }
            else // IsMessage -> Copy and Attachment
            {
                // Text
                if (configuration.IsShowingMessage) {
                    _commentLabel.LinksClickable = true;
                    _commentLabel.SetLinkTextColor(StyleManager.AppColor.CtaRed.Color.ToColorStateList());
                }
                // Bold 14 title and a line break, then regular 12 body; each is added only when it
                // has visible characters.
                if (_messageModel.Title.HasVisibleCharacters()){
                    _commentLabel.AddAttributedText(_messageModel.Title, StyleManager.AppFont.Bold(), 14.0f, StyleManager.AppColor.FootballBlack.Color);
                    _commentLabel.AddAttributedNewLine();
                }
                if (_messageModel.Text.HasVisibleCharacters()) {
                    _commentLabel.AddAttributedText(_messageModel.Text, StyleManager.AppFont.Regular(), 12.0f, StyleManager.AppColor.FootballBlack.Color);
                }
                _commentLabel.RenderAttributedText();

                // Attachment
                _constraintSetMessage.Clear(_commentLabel.Id, ConstraintSet.Top);
                _constraintSetMessage.Constrain(_commentLabel, ConstraintAnchor.Top, _commentBox, ConstraintAnchor.Top, 0.Px());
                // Messages need no bubble padding, so both spacers are given zero height.
                NativeLayoutConstraint.Activate(_commentSpacer.ConstrainHeight(0.Px()), _commentBottomSpacer.ConstrainHeight(0.Px()));
            }

            // Time
            _timeCreatedLabel.Text = _messageModel.Created.ToRelativeFuzzyTime(true, "");

           // Phone and SMS Button
            if (!_smsButton.Hidden() && !_smsButton.IconImageView.HasImage())
            {
                _smsButton.IconImageView.SetResourceImageWithTint("Feedback_80", _iconButtonTintColor);
            }

            if (!_phoneButton.Hidden() && !_phoneButton.IconImageView.HasImage())
            {
                _phoneButton.IconImageView.SetResourceImageWithTint("Telephone_80", _iconButtonTintColor);
            }
         
            // Comment and Attachment Backgrounds
            var commentBgColorInfo = configuration.IsComment ? new ColorInfo(240, 240, 240) : ColorInfo.Transparent;
            _commentBox.Background = ShapeFactory.RoundedRect.CreateDrawable(commentBgColorInfo.NativeColor(), 10.Px());

            // Danish singular and plural: a count of 1 gives "1 kommentar", and 0 or 2 give "0
            // kommentarer" or "2 kommentarer". For messages this reads Message.CommentsCount
            // directly, so message tiles need Message to be set.
            _commentCountLabel.Text = configuration.IsComment ? "" : (_messageModel.Message.CommentsCount == 1 ? $"{_messageModel.Message.CommentsCount} kommentar" : $"{_messageModel.Message.CommentsCount} kommentarer");           

            if(configuration.IsComment)
            {
                // The set is applied only after every Clear/Constrain edit made above in this
                // update, so those edits take effect now.
                _constraintSetComment.ApplyTo(ContentView as SSConstraintLayout);
                _addCommentDummyView.Hide();
            }   
            else
            {
                _constraintSetMessage.ApplyTo(ContentView as SSConstraintLayout);
                // Applied again after the constraint set, so the row is visible only for messages
                // in the detail view.
                _addCommentDummyView.Hidden(!configuration.IsShowingMessage);

                if (configuration.IsShowingMessage)
                {
                    // In the detail view the footer keeps its full 35 height only for the owner,
                    // whose edit and delete buttons live there; for anyone else it collapses to 1.
                    // The list view always keeps 35, which holds the comment count.
                    _footerView.SetHeight(isOwner ? 35.Px() : 1.Px());
                }
                else
                {
                    _footerView.SetHeight(35.Px());
                }
            } 
        }
    }
}
