/*
 * Android list tile that shows one comment: profile image, name, a rounded comment bubble,
 * relative creation time, a private lock icon, and delete and reply buttons. InitTile builds every
 * view once and activates the base constraints. UpdateTile runs for each bound CommentModel and
 * restyles the reused views, re-activating constraints for indentation, right margin, visibility
 * and spacing. Reply connector lines are created only when a reply is first bound and are toggled
 * after that. Both button handlers read the _comment field, so a tap reports whichever comment
 * UpdateTile bound last.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream;

public class CommentStreamCommentTileView : ListItemTileView
{
    /// <summary>
    /// Gap between the profile image's right edge and the name label for a top-level comment; the
    /// comment box uses this value minus 8, so 16 gives the box an 8 px gap.
    /// </summary>
    private float _nameLabelLeftConstraintConstantRootComment = 16;
    /// <summary>
    /// The same gap for a reply, which pushes the text further right: 56 for the name label and 48
    /// for the comment box.
    /// </summary>
    private float _nameLabelLeftConstraintConstantReplyComment = 56;

    protected override void InitTile()
    {
        // Configuration must be a CommentStreamCommentTileConfiguration or this cast throws; the
        // click lambdas below capture this local.
        var commentConfiguration = (CommentStreamCommentTileConfiguration)Configuration;


        _topSpacer = new FrameLayout(Context);
        ContentView.AddViewWithId(_topSpacer);

        _profileImageView = new FDKCircularImageView(Context, StyleManager.Dimension.Images.PersonList, true, true,
            "");
        ContentView.AddViewWithId(_profileImageView);

        _nameLabel = LabelFactory.Create(Context, true);
        _nameLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        ContentView.AddViewWithId(_nameLabel);


        _commentBox = new SSConstraintLayout(Context);
        ContentView.AddViewWithId(_commentBox);

        _commentLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size);
        _commentLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        _commentBox.Add(_commentLabel);

        _commentSpacer = new FrameLayout(Context);
        _commentBox.AddViewWithId(_commentSpacer);


        _timeCreatedLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 10);
        _timeCreatedLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        ContentView.AddViewWithId(_timeCreatedLabel);


        _deleteButtonImage = new ImageView(Context);
        _deleteButtonImage.SetResourceImageWithTint("RecycleBin_80", new ColorInfo(150, 150, 150).ToColor());
        ContentView.AddViewWithId(_deleteButtonImage);
        // The callback receives _comment as it is at tap time, not at creation time; if no
        // callback is set, the null-conditional makes the tap do nothing.
        _deleteButtonImage.Click += (sender, e) => { commentConfiguration.DeleteButtonClicked?.Invoke(_comment); };

        _privateIconImageView = new ImageView(Context);
        _privateIconImageView.SetResourceImageWithTint("Lock_24", StyleManager.AppColor.FootballBlack.Color);
        _privateIconImageView.SetScaleType(ImageView.ScaleType.FitCenter);
        ContentView.AddViewWithId(_privateIconImageView);


        _replyButton = new SSIconButtonView(Context, 18.Px());
        _replyButton.SetIconImage("Reply_80");
        _replyButton.SetTintColor(new ColorInfo(150, 150, 150).ToColor());
        _replyButton.Build();
        ContentView.AddViewWithId(_replyButton);
        // Same pattern as the delete button: it invokes the reply callback with the comment
        // currently bound to this reused tile.
        _replyButton.Click += (sender, e) => { commentConfiguration.ReplyButtonClicked?.Invoke(_comment); };

        _bottomSpacer = new FrameLayout(Context);
        ContentView.AddViewWithId(_bottomSpacer);

        // Vertical chain: top spacer, name label, comment box, time label, bottom spacer; the
        // spacers' heights act as the tile's top and bottom padding and are later changed in
        // UpdateTile. The name label and the comment box hang off the profile image's right edge,
        // and the delete button sits under the comment box's right edge.
        ANLayoutConstraints.Activate(
            //spacer top
            _topSpacer.ConstrainTop(),
            _topSpacer.ConstrainWidth(1.Px()),
            _topSpacer.ConstrainHeight(10.Px()),


            //profile image
            _profileImageView.ConstrainLeft(20.Px()),
            _profileImageView.ConstrainTopToBottom(_nameLabel, 1.Px()),
            _profileImageView.ConstrainWidth(StyleManager.Dimension.Images.PersonList),
            _profileImageView.ConstrainHeight(StyleManager.Dimension.Images.PersonList),

            // //name label
            _nameLabel.ConstrainTopToBottom(_topSpacer),
            _nameLabel.Constrain(ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right,
                _nameLabelLeftConstraintConstantRootComment.Px()),
            _nameLabel.ConstrainRight(10.Px()),
            _nameLabel.ConstrainWrapHeight(),


            // //comment box
            _commentBox.ConstrainTopToBottom(_nameLabel, 3.Px()),
            _commentBox.Constrain(ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right,
                (_nameLabelLeftConstraintConstantRootComment - 8).Px()),
            _commentBox.ConstrainRight(10.Px()),
            _commentBox.ConstrainWrapHeight(),


            //comment label
            _commentLabel.ConstrainTop(8.Px()),
            _commentLabel.ConstrainFillWidth(8.Px()),
            _commentLabel.ConstrainWrapHeight(),


            _commentSpacer.ConstrainTopToBottom(_commentLabel),
            _commentSpacer.ConstrainWidth(1.Px()),
            _commentSpacer.ConstrainHeight(8.Px()),


            //time created label
            _timeCreatedLabel.Constrain(ConstraintAnchor.Left, _nameLabel, ConstraintAnchor.Left),
            _timeCreatedLabel.ConstrainTopToBottom(_commentBox, 3.Px()),
            _timeCreatedLabel.ConstrainWrap(),

            //private icon
            _privateIconImageView.ConstrainCenterY(_timeCreatedLabel),
            _privateIconImageView.Constrain(ConstraintAnchor.Left, _timeCreatedLabel, ConstraintAnchor.Right, 5.Px()),
            _privateIconImageView.ConstrainSize(12.Px()),


            // //delete button
            _deleteButtonImage.Constrain(ConstraintAnchor.Right, _commentBox, ConstraintAnchor.Right, 5.Px()),
            _deleteButtonImage.ConstrainTopToBottom(_commentBox, 2.Px()),
            _deleteButtonImage.ConstrainSize(20.Px()),


            // //reply button
            _replyButton.ConstrainRight(),
            _replyButton.ConstrainTopToBottom(_nameLabel),
            _replyButton.ConstrainSize(40.Px()),


            _bottomSpacer.ConstrainTopToBottom(_timeCreatedLabel),
            _bottomSpacer.ConstrainWidth(1.Px()),
            _bottomSpacer.ConstrainHeight(8.Px())
        );
    }


    /// <summary>
    /// Binds one comment to the tile. data must be a CommentModel or the cast throws. Every
    /// property that differs between root comments and replies is set on every call, because the
    /// tile is reused for either kind.
    /// </summary>
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        _comment = (CommentModel)data;
        var commentConfiguration = (CommentStreamCommentTileConfiguration)Configuration;

        var allowReply = commentConfiguration.CommentFeatures.Has(CommentFeatureFlags.Reply);
        // Delete is shown if DeleteAll is set, or if DeleteOwn is set and the comment's creator is
        // logged in locally; with only DeleteOwn, another person's comment gets no delete button.
        var allowDelete = (commentConfiguration.CommentFeatures.Has(CommentFeatureFlags.DeleteOwn) && _comment.CreatedBy?.Person?.IsLoggedInLocally() == true) ||
                          commentConfiguration.CommentFeatures.Has(CommentFeatureFlags.DeleteAll);


        //update profile image
        var profileImageReference =
            new ImageReference(_comment.CreatedBy.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl,
                AppResources.GetProfileDummyImageResName());
        // The image is loaded from the creator's remote image URL, and the profile dummy image
        // resource name is also passed to the ImageReference.
        _profileImageView.InspectionTitle = _comment.CreatedBy.Person.FullName;
        _profileImageView.SetImageReference(profileImageReference);


        // Both branches set the top spacer to 5 px, replacing the 10 px from InitTile; only the
        // connector lines differ.
        if (_comment.IsReply)
        {
            ShowReplyConnectorViews(_comment.IsReply, _comment.HasTrailingReply);
        }
        else
        {
            HideReplyConnectorViews();
        }


        // Clears the previous comment's text first, since the appended segments would otherwise
        // build on what the reused label already holds.
        _nameLabel.ResetAll();
        // Replies show the name in the smaller BodySmall size; root comments use Body.
        _nameLabel.AddAttributedText(_comment.NameView, StyleManager.AppFont.Bold(),
            _comment.IsReply ? StyleManager.AppFont.BodySmall.Size : StyleManager.AppFont.Body.Size,
            StyleManager.AppColor.FootballBlack.Color);

        // The on-behalf-of line is added below the name at size 10 only when it has visible
        // characters.
        if (_comment.OnBehalfOfText.HasVisibleCharacters())
        {
            _nameLabel.AddAttributedNewLine();
            _nameLabel.AddAttributedText(_comment.OnBehalfOfText, StyleManager.AppFont.Regular(), 10,
                StyleManager.AppColor.FootballBlack.Color);
        }

        _nameLabel.RenderAttributedText();

        // The left offsets are re-activated on every bind so that a reused tile switches correctly
        // between reply indentation (56/48) and root indentation (16/8).
        ANLayoutConstraints.Activate(
            _nameLabel.Constrain(ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right,
                _comment.IsReply ? _nameLabelLeftConstraintConstantReplyComment.Px() : _nameLabelLeftConstraintConstantRootComment.Px()),

            _commentBox.Constrain(ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right,
                _comment.IsReply ? (_nameLabelLeftConstraintConstantReplyComment - 8).Px() : (_nameLabelLeftConstraintConstantRootComment - 8).Px())
        );

        _commentLabel.Text = _comment.Comment;
        // Without visible text the label's 8 px top inset drops to 0, so the bubble keeps only the
        // 8 px comment spacer below the label.
        ANLayoutConstraints.Activate(
            _commentLabel.ConstrainTop(_comment.Comment.HasVisibleCharacters() ? 8.Px() : 0));

        _timeCreatedLabel.Text = _comment.Created.ToRelativeFuzzyTime();
        // The model's background color is used if present, otherwise light gray (240,240,240); the
        // text turns white on a dark background and black on a light one.
        var colorToUse = _comment.CommentBackgroundColor ?? new ColorInfo(240, 240, 240);
        _commentBox.Background = ShapeFactory.RoundedRect.CreateDrawable(colorToUse.NativeColor(), 10.Px());
        _commentLabel.SetTextColor(colorToUse.NativeColor().AverageColorIsDark()
            ? StyleManager.AppColor.White.Color
            : StyleManager.AppColor.FootballBlack.Color);

        // When replies are allowed, the bubble stops 40 px from the right edge, matching the 40 px
        // reply button's width; otherwise it stops 10 px from the edge.
        ANLayoutConstraints.Activate(_commentBox.ConstrainRight(allowReply ? 40.Px() : 10.Px()));

        // Gone removes each optional control from the layout instead of leaving empty space.
        ANLayoutConstraints.Activate(
            _privateIconImageView.ConstrainVisibility(_comment.HOIsPrivateComment ? ViewStates.Visible : ViewStates.Gone),
            _replyButton.ConstrainVisibility(allowReply ? ViewStates.Visible : ViewStates.Gone),
            _deleteButtonImage.ConstrainVisibility(allowDelete ? ViewStates.Visible : ViewStates.Gone)
        );

        // HasTrailingReply is checked first: 8 px when a reply follows, otherwise 20 px for the
        // last comment, otherwise 0; a last comment that has a trailing reply gets 8.
        ANLayoutConstraints.Activate(
            _bottomSpacer.ConstrainHeight(_comment.HasTrailingReply ? 8.Px() : _comment.isLastComment ? 20.Px() : 0));
    }

    /// <summary>
    /// Creates the three connector lines on first use and then sets their visibility. The middle
    /// line is created first because the top and bottom lines anchor to it, and the bottom line
    /// also aligns to the top line. Each line is added hidden, and the final Activate decides which
    /// ones show.
    /// </summary>
    private void ShowReplyConnectorViews(bool isReply, bool hasTrailing)
    {
        const int colorRGB = 240;

        const float connectorWidth = 3;

        if (_replyConnectorMiddleView is null)
        {
            _replyConnectorMiddleView = new FrameLayout(Context);
            _replyConnectorMiddleView.SetBackgroundColor(StyleManager.AppColor
                .FromRGB(colorRGB, colorRGB, colorRGB).ToColor());
            ContentView.AddViewWithId(_replyConnectorMiddleView);

            // Horizontal line centered on the comment bubble, running from 70 px inside the
            // parent's left edge to 15 px short of the bubble.
            ANLayoutConstraints.Activate(
                _replyConnectorMiddleView.ConstrainCenterY(_commentBox),
                _replyConnectorMiddleView.ConstrainHeight(connectorWidth.Px()),
                _replyConnectorMiddleView.ConstrainToParent(ConstraintAnchor.Left, 70.Px()),
                _replyConnectorMiddleView.Constrain(ConstraintAnchor.Right, _commentBox, ConstraintAnchor.Left, 15.Px()),
                _replyConnectorMiddleView.ConstrainVisibility(ViewStates.Gone)
            );
        }

        if (_replyConnectorTopView is null)
        {
            _replyConnectorTopView = new FrameLayout(Context);
            _replyConnectorTopView.SetBackgroundColor(StyleManager.AppColor
                .FromRGB(colorRGB, colorRGB, colorRGB).ToColor());
            ContentView.Add(_replyConnectorTopView);
            // Vertical line from the tile's top down to the middle line, joining this reply to the
            // comment above.
            ANLayoutConstraints.Activate(
                _replyConnectorTopView.ConstrainToParent(ConstraintAnchor.Top),
                _replyConnectorTopView.Constrain(ConstraintAnchor.Left, _replyConnectorMiddleView,
                    ConstraintAnchor.Left),
                _replyConnectorTopView.Constrain(ConstraintAnchor.Bottom, _replyConnectorMiddleView,
                    ConstraintAnchor.Top),
                _replyConnectorTopView.ConstrainWidth(connectorWidth.Px()),
                _replyConnectorTopView.ConstrainVisibility(ViewStates.Gone)
            );
        }

        if (_replyConnectorBottomView is null)
        {
            _replyConnectorBottomView = new FrameLayout(Context);
            _replyConnectorBottomView.SetBackgroundColor(StyleManager.AppColor
                .FromRGB(colorRGB, colorRGB, colorRGB).ToColor());
            ContentView.Add(_replyConnectorBottomView);
            // Vertical line from the middle line down to the tile's bottom, shown only when
            // another reply follows, so the chain continues into the next tile.
            ANLayoutConstraints.Activate(
                _replyConnectorBottomView.Constrain(ConstraintAnchor.Top, _replyConnectorMiddleView,
                    ConstraintAnchor.Top),
                _replyConnectorBottomView.ConstrainToParent(ConstraintAnchor.Bottom),
                _replyConnectorBottomView.Constrain(ConstraintAnchor.Left, _replyConnectorTopView,
                    ConstraintAnchor.Left),
                _replyConnectorBottomView.ConstrainWidth(connectorWidth.Px()),
                _replyConnectorBottomView.ConstrainVisibility(ViewStates.Gone)
            );
        }

        // The top and middle lines follow isReply and the bottom line follows hasTrailing.
        ANLayoutConstraints.Activate(
            _replyConnectorTopView.ConstrainVisibility(isReply ? ViewStates.Visible : ViewStates.Gone),
            _replyConnectorMiddleView.ConstrainVisibility(isReply ? ViewStates.Visible : ViewStates.Gone),
            _replyConnectorBottomView.ConstrainVisibility(hasTrailing ? ViewStates.Visible : ViewStates.Gone),
            _topSpacer.ConstrainHeight(5.Px())
        );
    }

    /// <summary>
    /// Hides the connectors for a root comment; the null checks are needed because the lines exist
    /// only after this tile has shown a reply once.
    /// </summary>
    private void HideReplyConnectorViews()
    {
        if (_replyConnectorTopView is not null)
        {
            ANLayoutConstraints.Activate(
                _replyConnectorTopView.ConstrainVisibility(ViewStates.Gone));
        }

        if (_replyConnectorMiddleView is not null)
        {
            ANLayoutConstraints.Activate(
                _replyConnectorMiddleView.ConstrainVisibility(ViewStates.Gone));
        }

        if (_replyConnectorBottomView is not null)
        {
            ANLayoutConstraints.Activate(
                _replyConnectorBottomView.ConstrainVisibility(ViewStates.Gone));
        }

        ANLayoutConstraints.Activate(
            _topSpacer.ConstrainHeight(5.Px())
        );
    }


    /// <summary>
    /// Set by UpdateTile and read by the button click handlers; it is null until the first bind.
    /// </summary>
    private CommentModel _comment;
    private FDKCircularImageView _profileImageView;
    private FDKLabel _nameLabel;
    private SSConstraintLayout _commentBox;
    private FDKLabel _commentLabel;
    private FrameLayout _commentSpacer;
    private FDKLabel _timeCreatedLabel;
    private ImageView _personStatusIconImageView;
    private SSIconButtonView _replyButton;
    private ImageView _deleteButtonImage;
    /// <summary>
    /// The three connector fields stay null until ShowReplyConnectorViews first runs on this tile
    /// instance.
    /// </summary>
    private FrameLayout _replyConnectorTopView;
    private FrameLayout _replyConnectorMiddleView;
    private FrameLayout _replyConnectorBottomView;
    private ImageView _privateIconImageView;
    private FrameLayout _topSpacer;
    private FrameLayout _bottomSpacer;

    public CommentStreamCommentTileView(Context context, CommentStreamCommentTileConfiguration configuration) : base(
        context, configuration)
    {
        // Turns off the touch-down highlight for this tile.
        TouchDownVisualEffect = TouchVisualEffect.None;
    }
}
