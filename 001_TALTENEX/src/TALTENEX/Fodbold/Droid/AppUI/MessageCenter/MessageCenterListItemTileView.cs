/*
 * A list tile that shows one message-center entry. It has an avatar (either a remote icon or a
 * circle of sender initials), a date view, and a stack of sender, category, subject and summary
 * labels with an optional attachment icon. InitTile builds the views once and activates the
 * constraints that never change. Each UpdateTile call then activates the constraints that depend
 * on the data: which avatar shows, where the message container starts, and whether the attachment
 * icon takes room. It then fills the date and the texts. Received (MessageModel) and sent
 * (MessageSentModel) items get different layouts, while null or any other type leaves whatever the
 * previous update set.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public class MessageCenterListItemTileView : ListItemTileView
    {
        // ********************************
        // Constructor
        // ********************************

        public MessageCenterListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        // ********************************
        // Tile Init and Properties
        // ********************************

        FDKLabel _senderInitialsLabel;
        /// <summary>
        /// Sits at the same spot and size as _senderInitialsLabel; UpdateTile makes exactly one of
        /// the two visible for received messages and hides both for sent ones.
        /// </summary>
        FDKCircularImageView _image;

        /// <summary>
        /// Holds the sender, attachment icon, category, subject and summary, and takes its height
        /// from their wrapped content.
        /// </summary>
        SSConstraintLayout _messageContainer;
        FDKLabel _messageSender;
        /// <summary>
        /// Pinned to the container's top-right corner at 16px; visibility and the neighbouring
        /// label's right edge are set per item.
        /// </summary>
        Android.Widget.ImageView _imageAttachment;
        FDKLabel _messageCategory;
        FDKLabel _messageSubject;
        FDKLabel _messageText;

        override protected void InitTile()
        {
            // Base tile setup runs before any children are added to ContentView and constrained.
            base.InitTile();

            // Create
            _senderInitialsLabel = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, 16);
            _senderInitialsLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _senderInitialsLabel.Gravity = Android.Views.GravityFlags.Center;
            // An 18px corner radius on the 36px box set below turns the initials background into a
            // circle.
            _senderInitialsLabel.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 18.Px());
            ContentView.Add(_senderInitialsLabel);

            // Diameter 36px, matching the initials label so swapping between them does not shift
            // the layout.
            _image = new FDKCircularImageView(Context, 36.Px(), true, false);
            _image.SetScaleType(Android.Widget.ImageView.ScaleType.FitXy);
            ContentView.Add(_image);

            _messageContainer = new SSConstraintLayout(Context);
            ContentView.Add(_messageContainer);

            _messageSender = LabelFactory.Create(Context, false);
            _messageContainer.AddViewWithId(_messageSender);

            _imageAttachment = new Android.Widget.ImageView(Context);
            _imageAttachment.SetImageReference(new ImageReference(
                "ic_attachment_flipped_36pt",
                ImageReference.ReferenceType.EmbeddedResource,
                fgColor: StyleManager.AppColor.FootballBlack.ColorInfo
            ));
            _messageContainer.AddViewWithId(_imageAttachment);

            _messageCategory = LabelFactory.Create(Context, false);
            _messageContainer.AddViewWithId(_messageCategory);

            // The subject gets no vertical anchor here; UpdateTile sets it below the category for
            // received messages and at the container top for sent ones.
            _messageSubject = LabelFactory.Create(Context, false);
            _messageContainer.AddViewWithId(_messageSubject);

            _messageText = LabelFactory.Create(Context, false);
            _messageContainer.AddViewWithId(_messageText);

            // Constrained under the message container with TileInnerSpacing height, this empty
            // view leaves a bottom gap of that size below the text.
            var spacer = new Android.Widget.FrameLayout(Context);
            ContentView.AddViewWithId(spacer);

            // Constraint
            new[]
            {
                // Avatar
                _senderInitialsLabel.ConstrainTop(StyleManager.Dimension.TileInnerSpacing),
                _senderInitialsLabel.ConstrainLeft(StyleManager.Dimension.TileInnerSpacing),
                _senderInitialsLabel.ConstrainSize(36.Px()),

                _image.ConstrainTop(StyleManager.Dimension.TileInnerSpacing),
                _image.ConstrainLeft(StyleManager.Dimension.TileInnerSpacing),
                _image.ConstrainSize(36.Px()),

                // Message Container
                _messageContainer.ConstrainTop(StyleManager.Dimension.TileInnerSpacing),
                _messageContainer.ConstrainRight(StyleManager.Dimension.TileInnerSpacing),
                _messageContainer.ConstrainWrapHeight(),

                _messageSender.ConstrainTop(),
                _messageSender.ConstrainFillWidth(),
                _messageSender.ConstrainWrapHeight(),

                _imageAttachment.ConstrainTop(),
                _imageAttachment.ConstrainRight(),
                _imageAttachment.ConstrainSize(16.Px()),

                _messageCategory.ConstrainTopToBottom(_messageSender),
                _messageCategory.ConstrainFillWidth(),
                _messageCategory.ConstrainWrapHeight(),

                _messageSubject.ConstrainFillWidth(),
                _messageSubject.ConstrainWrapHeight(),

                _messageText.ConstrainTopToBottom(_messageSubject),
                _messageText.ConstrainFillWidth(),
                _messageText.ConstrainWrapHeight(),

                // Spacer
                spacer.ConstrainTopToBottom(_messageContainer),
                spacer.ConstrainFillWidth(),
                spacer.ConstrainHeight(StyleManager.Dimension.TileInnerSpacing)
            }.Activate();

            // The date view is set up after the message layout, and UpdateDateView fills it for
            // each item.
            InitDateView();
        }

        override public void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // With null data only the base update runs, so the texts and constraints from the
            // previous item stay as they were.
            if (data == null)
            {
                return;
            }

            if (data is MessageModel message)
            {
                // Each branch sets the subject's top anchor itself, because the same tile can
                // receive either model type in later updates.
                new[]
                {
                    _messageSubject.ConstrainTopToBottom(_messageCategory, 5.Px())
                }.Activate();

                // Icon
                if (message.IconImageUrl.HasVisibleCharacters())
                {
                    _image.SetImageReference(new ImageReference(message.IconImageUrl, ImageReference.ReferenceType.RemoteUrl));
                    // The initials text is cleared so a hidden label does not keep the previous
                    // sender's initials.
                    _senderInitialsLabel.Text = "";

                    // The container starts 10px to the right of whichever avatar is visible; the
                    // else branch does the same against the initials label.
                    new[]{
                        _image.ConstrainVisibility(Android.Views.ViewStates.Visible),
                        _senderInitialsLabel.ConstrainVisibility(Android.Views.ViewStates.Gone),

                        _messageContainer.ConstrainLeftToRight(_image, 10.Px())
                    }.Activate();
                }
                else
                {
                    _senderInitialsLabel.Text = message.SenderInitialsDisplay;

                    new[]{
                        _image.ConstrainVisibility(Android.Views.ViewStates.Gone),
                        _senderInitialsLabel.ConstrainVisibility(Android.Views.ViewStates.Visible),

                        _messageContainer.ConstrainLeftToRight(_senderInitialsLabel, 10.Px())
                    }.Activate();
                }

                // Attachment
                if (message.HasFiles)
                {
                    // With files, the sender label stops 5px left of the attachment icon so its
                    // text does not run under it; without files it stretches to the container's
                    // right edge.
                    new[]{
                        _messageSender.ConstrainRightToLeft(_imageAttachment, 5.Px()),
                        _imageAttachment.ConstrainVisibility(Android.Views.ViewStates.Visible)
                    }.Activate();
                }
                else
                {
                    new[]{
                        _messageSender.ConstrainRight(),
                        _imageAttachment.ConstrainVisibility(Android.Views.ViewStates.Gone)
                    }.Activate();
                }

                
                // Update
                var dayName = TALTENEX.Fodbold.BLL.Helper.DateHelper.DanishDayNamesShort[(int)message.Created.DayOfWeek] ?? "";
                // DayOfWeek cast to int gives 0 for Sunday through 6 for Saturday, and that value
                // indexes DanishDayNamesShort; a null entry becomes "". For example, a message
                // created on a Wednesday the 14th uses index 3 and the day text "14".
                UpdateDateView(dayName, $"{message.Created.Day}", Configuration.DateViewTextColor.NativeColor());

                // Received messages pass their real read flag, which picks the sender color and
                // subject weight in UpdateText.
                UpdateText(message.SenderDisplay, message.CategoryNameDisplay, message.InboxHeadlineDisplay, message.InboxSummaryDisplay, message.IsRead);
                return;
            }

            if (data is MessageSentModel messageSent)
            {
                // Sent items have no avatar, so the container starts at the tile's inner spacing
                // and the subject moves to the top of the container.
                new[]
                {
                    _messageContainer.ConstrainLeft(StyleManager.Dimension.TileInnerSpacing),
                    _messageSubject.ConstrainTop(),
                    _image.ConstrainVisibility(Android.Views.ViewStates.Gone),
                    _senderInitialsLabel.ConstrainVisibility(Android.Views.ViewStates.Gone)
                }.Activate();

                // Attachment
                if (messageSent.HasFiles)
                {
                    // Inside this branch HasFiles is true, so the conditional always yields
                    // Visible, and the subject ends left of the attachment icon.
                    new[]{
                        _imageAttachment.ConstrainVisibility(messageSent.HasFiles ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone),
                        _messageSubject.ConstrainRightToLeft(_imageAttachment, 5)
                    }.Activate();
                }
                else
                {
                    // Here HasFiles is false, so the icon is Gone and the subject stretches to the
                    // container's right edge.
                    new[]{
                        _imageAttachment.ConstrainVisibility(messageSent.HasFiles ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone),
                        _messageSubject.ConstrainRight()
                    }.Activate();
                }

                
                // Update
                var dayName = TALTENEX.Fodbold.BLL.Helper.DateHelper.DanishDayNamesShort[(int)messageSent.Created.DayOfWeek] ?? "";
                // The day name and day of month are derived exactly as for received messages.
                UpdateDateView(dayName, $"{messageSent.Created.Day}", Configuration.DateViewTextColor.NativeColor());

                // Sent items pass empty sender and category texts and count as read, so the
                // subject is drawn in regular weight.
                UpdateText("", "", messageSent.InboxHeadlineDisplay, messageSent.InboxSummaryDisplay, true);
                return;
            }
        }

        /// <summary>
        /// Each label goes through ResetAll, then a single AddAttributedText run, then
        /// RenderAttributedText, so its content is rebuilt from these arguments on every update.
        /// </summary>
        void UpdateText(string sender, string category, string subject, string text, bool isRead)
        {
            _messageSender.ResetAll();
            // Unread messages draw the sender in CtaRed and read ones in FootballBlack, both at
            // body size.
            if (isRead)
            {
                _messageSender.AddAttributedText(sender, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            else
            {
                _messageSender.AddAttributedText(sender, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
            }
            _messageSender.RenderAttributedText();

            _messageCategory.ResetAll();
            // The category always uses a fixed size of 10 in FootballBlack, whatever the read
            // state.
            _messageCategory.AddAttributedText(category, StyleManager.AppFont.Regular(), 10, StyleManager.AppColor.FootballBlack.Color);
            _messageCategory.RenderAttributedText();

            _messageSubject.ResetAll();
            // Read state changes only the subject's weight: bold when unread, regular when read,
            // at BodySmall size.
            if (isRead)
            {
                _messageSubject.AddAttributedText(subject, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            else
            {
                _messageSubject.AddAttributedText(subject, StyleManager.AppFont.Bold(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            _messageSubject.RenderAttributedText();

            _messageText.ResetAll();
            // The summary text is always regular FootballBlack at BodySmall size, whether the
            // message is read or not.
            _messageText.AddAttributedText(text, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
            _messageText.RenderAttributedText();
        }
    }
}
