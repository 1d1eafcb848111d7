/*
 * Draws one row of a referee message-thread list: a colored stripe on the left, a header with
 * sender and creation time, a two-line preview of the latest message, a replies line and an
 * attachment icon. InitTile builds the view tree and its constraints. UpdateTile then fills the
 * texts and visibility from a ListItemModel whose payload is a ThreadModel. Unread threads get
 * heavier fonts, a red stripe and a bolder preview, while read ones get regular weights, so
 * styling left from a previous item is overwritten on each update with a ThreadModel payload.
 */
using Android.Content;
using Android.Text;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Helper;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

namespace TALTENEX.Fodbold.Droid.AppUI.RefereeDialog
{
    public class RefereeDialogListItemTileView : ListItemTileView
    {
        SSConstraintLayout _contentView;
        SSConstraintLayout _headerView;
        SSConstraintLayout _messageView;
        SSConstraintLayout _unreadIndicator;
        SSConstraintLayout _filesView;

        FDKLabel _subjectLabel;
        FDKLabel _creationTimestampLabel;
        FDKLabel _messageLabel;
        FDKLabel _repliesLabel;

        ImageView _filesIcon;

        ListItemModel _model;

        /// <summary>
        /// Clickable follows the configuration's ShowVisualClickEffect flag.
        /// </summary>
        public RefereeDialogListItemTileView(Context context, BLL.ControlConfiguration.ListItemTileConfiguration configuration) : base(context, configuration)
        {
            Configuration = configuration;
            UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            CellViewCornerRadius = StyleManager.CornerRadius.ListCell;
            Clickable = Configuration.ShowVisualClickEffect;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
        }

        protected override void InitTile()
        {
            base.InitTile();

            // A 95 px tall container pinned to the top holds the stripe, header, message area and
            // files column.
            _contentView = new SSConstraintLayout(Context);
            ContentView.Add(_contentView);

            // Stays transparent until ShowUnreadIndicator colors it for threads with unread
            // messages.
            _unreadIndicator = new SSConstraintLayout(Context);
            _unreadIndicator.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _unreadIndicator.ClipToOutline = true;
            _contentView.Add(_unreadIndicator);

            _headerView = new SSConstraintLayout(Context);
            _headerView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _headerView.ClipToOutline = true;          
            _contentView.Add(_headerView);

            // This font is only the starting state; ShowUnreadIndicator sets the subject's weight
            // on every update.
            _subjectLabel = new FDKLabel(Context, MontserratFontWeight.Bold, StyleManager.AppFont.Body.Size);          
            _subjectLabel.SetTextColor(StyleManager.AppColor.CtaRed.Color);
            _subjectLabel.HyphenationFrequency = HyphenationFrequency.None;
            _headerView.AddSubview(_subjectLabel);

            _creationTimestampLabel = new FDKLabel(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size);
            _creationTimestampLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _creationTimestampLabel.Gravity = GravityFlags.Right;
            _headerView.AddSubview(_creationTimestampLabel);

            // The stripe takes one FormControlSideMargin of width on the left at full height, and
            // the 20 px header starts one margin to its right. The subject sits at the header's
            // bottom-left and the right-aligned timestamp ties its bottom to the subject's bottom
            // with a 1 px offset, so the two differently sized texts share a lower edge at
            // opposite ends.
            ANLayoutConstraints.Activate(new ANLayoutConstraint[] {
                _contentView.ConstrainTop(0),
                _contentView.ConstrainFillWidth(),
                _contentView.ConstrainHeight(95.Px()),

                _unreadIndicator.ConstrainLeft(),
                _unreadIndicator.ConstrainWidth(StyleManager.Dimension.FormControlSideMargin),
                _unreadIndicator.ConstrainFillHeight(),

                _headerView.ConstrainLeftToRight(_unreadIndicator, StyleManager.Dimension.FormControlSideMargin),
                _headerView.ConstrainRight(StyleManager.Dimension.TileOuterPadding),
                _headerView.ConstrainTop(StyleManager.Dimension.TileInnerSpacing),
                _headerView.ConstrainHeight(20.Px()),

                _subjectLabel.ConstrainLeft(),
                _subjectLabel.ConstrainBottom(),
                _subjectLabel.ConstrainWidthGreaterThanOrEqualTo(0),

                _creationTimestampLabel.ConstrainRight(),
                _creationTimestampLabel.Constrain(ConstraintAnchor.Bottom, _subjectLabel, ConstraintAnchor.Bottom, 1.Px()),
                _creationTimestampLabel.ConstrainWidthGreaterThanOrEqualTo(0),
            });

            _messageView = new SSConstraintLayout(Context);
            _messageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _messageView.ClipToOutline = true;          
            _contentView.Add(_messageView);
            
            _messageLabel = new FDKLabel(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, true);
            // URLs, e-mail addresses and phone numbers are styled as links, but with
            // LinksClickable false tapping them does not open them.
            _messageLabel.AutoLinkMask = MatchOptions.All;
            _messageLabel.LinksClickable = false;
            _messageLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _messageLabel.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            // Caps the preview at two lines.
            _messageLabel.SetMaxLines(2);
            _messageView.AddSubview(_messageLabel);
            
            _repliesLabel = new FDKLabel(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size);
            _repliesLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            _repliesLabel.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            // Hidden at first; UpdateTile shows it only for threads with two or more messages.
            _repliesLabel.Hide();
            _messageView.AddSubview(_repliesLabel);

            // A right-hand column one small icon wide that holds the attachment icon.
            _filesView = new SSConstraintLayout(Context);
            _filesView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _filesView.ClipToOutline = true;     
            _contentView.Add(_filesView);

            //Icons
            _filesIcon = new ImageView(Context);
            // A gray-tinted embedded image, hidden until UpdateTile sees a thread with files.
            _filesIcon.SetImageReference(new AlreTor.BLL.Media.ImageReference("ic_attachment_flipped_36pt", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo));
            _filesIcon.SetScaleType(ImageView.ScaleType.FitCenter);
            _filesIcon.ClipToOutline = true;
            _filesIcon.Hide();
            _filesView.AddSubview(_filesIcon);

            // The files column sits at the right edge below the header with a bottom margin, and
            // the icon is 2 px off its bottom with a -5 px right offset. The message area runs
            // from one margin past the stripe to the files column; the preview is anchored at its
            // top and the 15 px replies line at its bottom.
            ANLayoutConstraints.Activate(new ANLayoutConstraint[] {       
                _filesView.ConstrainRight(StyleManager.Dimension.TileOuterPadding),
                _filesView.ConstrainTopToBottom(_headerView, StyleManager.Dimension.TileInnerSpacing),
                _filesView.ConstrainBottom(StyleManager.Dimension.TileInnerSpacing),
                _filesView.ConstrainWidth(StyleManager.Dimension.Images.ButtonIconSizeSmall),                

                _filesIcon.ConstrainBottom(2.Px()),
                _filesIcon.ConstrainRight(-5.Px()),
                _filesIcon.ConstrainSize(StyleManager.Dimension.Images.ButtonIconSizeSmall),

                _messageView.ConstrainLeftToRight(_unreadIndicator, StyleManager.Dimension.FormControlSideMargin),
                _messageView.ConstrainRightToLeft(_filesView),
                _messageView.ConstrainTopToBottom(_headerView, StyleManager.Dimension.TileFeedMargin),
                _messageView.ConstrainBottom(StyleManager.Dimension.TileInnerSpacing),

                _messageLabel.ConstrainTop(),
                _messageLabel.ConstrainLeft(),
                _messageLabel.ConstrainRight(),
                _messageLabel.ConstrainHeightGreaterThanOrEqualTo(0),

                _repliesLabel.ConstrainLeft(),
                _repliesLabel.ConstrainRight(),
                _repliesLabel.ConstrainBottom(),
                _repliesLabel.ConstrainHeight(15.Px()),                                           
            });
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // Hard cast: data that is not a ListItemModel throws. If the payload is not a
            // ThreadModel, nothing is updated and the tile keeps its previous texts.
            _model = (ListItemModel)data;

            if (_model.Payload is ThreadModel message)
            {
                // Threads started by the person show the signed-in person's full name; all others
                // show the union name.
                _subjectLabel.Text = message.IsCreatedByPerson ? AuthorizationUtils.LocalPerson.FullName : message.UnionName;
                _creationTimestampLabel.Text = DateHelper.GetMessageCenterReplyTextDateString(message.Created);
                // The localized template receives the message count as its first argument and the
                // activity stamp, formatted by DateHelper, as its second.
                _repliesLabel.Text = string.Format(TXT.Get("referee_dialogs_replies"), message.MessageCount.ToString(), DateHelper.GetSubscriptionExpireDateString(message.ActivityStamp));

                ShowUnreadIndicator(message);               

                // For example, MessageCount 1 hides the replies line and 2 shows it; the
                // attachment icon follows HasFiles.
                _filesIcon.Hidden(!message.HasFiles);
                _repliesLabel.Hidden(message.MessageCount < 2);
            }
        }

        /// <summary>
        /// Both branches clear the label and rebuild the preview from scratch, so spans from the
        /// item shown before are removed. The prefix is added only when the last message's PersonId
        /// equals the signed-in person's ID; otherwise an empty string is added. When LastMessage
        /// is null, the ?. comparison is false, so no prefix is added and a null text is passed on.
        /// </summary>
        void ShowUnreadIndicator(ThreadModel dialog)
        {
            if (dialog.HasUnreads)
            {
                _subjectLabel.SetFont(MontserratFontWeight.Bold, StyleManager.AppFont.Body.Size);
                _creationTimestampLabel.SetFont(MontserratFontWeight.SemiBold, StyleManager.AppFont.BodySmall.Size);
                _unreadIndicator.SetBackgroundColor(StyleManager.AppColor.CtaRed.Color);
                
                //Message
                _messageLabel.ResetAll();
                // Unread style: the prefix is bold and the message text semibold, one weight step
                // lighter.
                _messageLabel.AddAttributedText(dialog.LastMessage?.PersonId == AuthorizationUtils.LocalPerson.ID ? "Dig: " : "", AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.ListItemSubtitle.Size, StyleManager.AppColor.FootballBlack.Color);
                _messageLabel.AddAttributedText(dialog.LastMessage?.MessageText, AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.ListItemSubtitle.Size, StyleManager.AppColor.FootballBlack.Color);
                // Must run after all spans are added, or the label does not show the new preview.
                _messageLabel.RenderAttributedText();
            }
            else
            {                
                // Read style mirrors the unread one with lighter weights: the subject and
                // timestamp are regular, the stripe is transparent, the prefix is semibold and the
                // message text is regular.
                _subjectLabel.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
                _creationTimestampLabel.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size);
                _unreadIndicator.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                
                //Message
                _messageLabel.ResetAll();
                _messageLabel.AddAttributedText(dialog.LastMessage?.PersonId == AuthorizationUtils.LocalPerson.ID ? "Dig: " : "", AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.ListItemSubtitle.Size, StyleManager.AppColor.FootballBlack.Color);
                _messageLabel.AddAttributedText(dialog.LastMessage?.MessageText, AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.ListItemSubtitle.Size, StyleManager.AppColor.FootballBlack.Color);               
                _messageLabel.RenderAttributedText();
            }
        }
    }
}
