/*
 * Builds the content of a popup dialog for one message receiver: a circular photo, the person's
 * full name with an optional red note below it, and a remove button that runs the callback it was
 * given. The constructor stores the receiver and callback before building the views, because
 * InitView reads both. The photo sits at the top left, the text fills the space to its right at
 * the same height, and the button is centered below the photo.
 */
using System;
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static AlreTor.BLL.StringExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

public class MessageCenterComposerPersonPopupDialog : TALTENEX.Fodbold.Droid.AppUI.Controls.FootballDialogContentViewBase {
    private MessageReceiverDTO receiver;
    private FDKButton removeButton;
    private readonly Action removeAction;

    public MessageCenterComposerPersonPopupDialog(Context context, MessageReceiverDTO receiver, Action removeAction) : base(context) {
        this.receiver = receiver;
        this.removeAction = removeAction;
        // InitView runs only after both fields are set, since it reads receiver and the button's
        // handler uses removeAction.
        InitView();
    }

    protected override void InitView() {
        var diameter = 70.Px();
        var imageView = new FDKCircularImageView(Context, diameter, true, true, receiver.Person.FullName, false);
        AddViewWithId(imageView);
        // If the image URL has visible characters, the photo is loaded from that remote URL with
        // the dummy profile image name passed along; otherwise the bundled dummy image is set
        // directly.
        if (receiver.Person.ImageUrl.HasVisibleCharacters()) {
            imageView.SetImageReference(new ImageReference(receiver.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
        } else {
            imageView.SetImageResource(AppResources.GetProfileDummyImageRes());
        }
        var fullNameLabel = LabelFactory.Create(Context, true);
        AddViewWithId(fullNameLabel);
        fullNameLabel.AddAttributedText(receiver.Person.FullName, StyleManager.AppFont.Bold(), 13f, StyleManager.AppColor.FootballBlack.Color);
        // The note is added only when it has visible characters. Two new lines leave one blank
        // line between the bold name and the smaller red note.
        if (receiver.ShowText.HasVisibleCharacters()) {
            fullNameLabel.AddAttributedNewLine();
            fullNameLabel.AddAttributedNewLine();
            fullNameLabel.AddAttributedText(receiver.ShowText, StyleManager.AppFont.Regular(), 10f, StyleManager.AppColor.CtaRed.Color);
        }
        // Rendering comes after every piece of text has been appended.
        fullNameLabel.RenderAttributedText();
        removeButton = ButtonFactory.CreateButton(Context, new ButtonConfiguration(TXT.Get("remove"), ButtonConfiguration.ColorStyle.Primary, SizeCategory.Normal, (Action)(() => {
            // The null-conditional call means a null removeAction leaves the button doing nothing
            // when tapped.
            removeAction?.Invoke();
        })));
        AddViewWithId(removeButton);
        // The label's top and bottom are tied to the photo, so the text takes the photo's 70-pixel
        // height. The button keeps its own measured height and a fixed width of 120.
        ANLayoutConstraints.Activate(
            imageView.ConstrainTop(25.Px()),
            imageView.ConstrainLeft(25.Px()),
            imageView.ConstrainSize(diameter),
            fullNameLabel.Constrain(ConstraintAnchor.Top, imageView, ConstraintAnchor.Top),
            fullNameLabel.Constrain(ConstraintAnchor.Bottom, imageView, ConstraintAnchor.Bottom),
            fullNameLabel.Constrain(ConstraintAnchor.Left, imageView, ConstraintAnchor.Right, 20.Px()),
            fullNameLabel.ConstrainRight(10.Px()),
            fullNameLabel.ConstrainHeight(0),
            removeButton.Constrain(ConstraintAnchor.Top, imageView, ConstraintAnchor.Bottom, 20.Px()),
            removeButton.ConstrainCenterX(),
            removeButton.ConstrainWidth(120.Px()),
            removeButton.ConstrainHeight(removeButton.ActualHeight)
            );
    }
}
