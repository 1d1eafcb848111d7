/*
 * Builds the dialog content that explains the match symbols. Each row pairs an embedded icon with
 * its caption. A national-match flag, fixed in the constructor, decides whether three rows are
 * shown (goals and both cards) or five (adding assists and the MomBadge_80 symbol). InitView
 * stacks the rows vertically inside the dialog's content padding, and GetView builds each row.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.Base.UIBaseExtensions;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Player.Dialogs;

public class PlayerMatchSymbolsViewContent : FootballDialogContentViewBase
{
    /// <summary>
    /// Read only by InitView, so changing it after construction has no effect on rows that are
    /// already built.
    /// </summary>
    bool _isNationalMatch;

    public PlayerMatchSymbolsViewContent(Context context, bool isNationalMatch) : base(context)
    {
        _isNationalMatch = isNationalMatch;
    }

    protected override async void InitView()
	{
        base.InitView();

        LinearLayout stack = new LinearLayout(this.Context);
        stack.Orientation = global::Android.Widget.Orientation.Vertical;
        // Gives a 10-pixel gap between the rows.
        stack.SetSpacing(10.Px());

        AddViewWithId(stack);

        // The stack is pinned to the top and spans the full width inside ContentPadding, and its
        // height wraps the rows.
        new ANLayoutConstraint[]
        {
            stack.ConstrainTop(SSDialogSettings.ContentPadding),
            stack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
            stack.ConstrainWrapHeight()
        }.Activate();

        // The five-row branch matches the icons that PlayerMatchTotalTileView shows for
        // non-national matches.
        if (_isNationalMatch)
        {
            stack.AddSubview(GetView("Mål", "Ball_80", tintColor: true));
            stack.AddSubview(GetView("Gule kort", "MatchEvent_YellowCard"));
            stack.AddSubview(GetView("Røde kort", "MatchEvent_RedCard"));
        }
        else
        {
            stack.AddSubview(GetView("Mål", "Ball_80", tintColor: true));
            stack.AddSubview(GetView("Assists", "Assist_80", tintColor: true));
            stack.AddSubview(GetView("Kampens spiller", "MomBadge_80", tintColor: true));
            stack.AddSubview(GetView("Gule kort", "MatchEvent_YellowCard"));
            stack.AddSubview(GetView("Røde kort", "MatchEvent_RedCard"));
        }
    }

    /// <summary>
    /// Returns one white, rounded row. The 24-pixel icon sits at the top left, and the label starts
    /// 10 pixels to its right, fills the height and runs to the right edge.
    /// </summary>
    private SSConstraintLayout GetView(string text, string imageName, bool tintColor = false)
    {
        SSConstraintLayout mainLayout = new SSConstraintLayout(Context);
        mainLayout.SetBackgroundColor(StyleManager.AppColor.White.Color);
        mainLayout.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.Dimension.TileInnerSpacing);
        mainLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

        ImageView image = new ImageView(Context);


        // Only the monochrome icons are tinted FootballBlack. The card images are drawn in their
        // own colours.
        if (tintColor)
        {
            image.SetImageReference(new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
        }
        else
        {
            image.SetImageReference(new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource));
        }
        image.SetScaleType(ImageView.ScaleType.FitCenter);
        mainLayout.AddViewWithId(image);

        FDKLabel label = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, GravityFlags.Left);
        label.Text = text;
        label.SetTextColor(StyleManager.AppColor.Black.Color);

        mainLayout.Add(label);

        new ANLayoutConstraint[]
        {
            image.ConstrainTop(),
            image.ConstrainLeft(),
            image.ConstrainSize(24.Px()),
            label.ConstrainTop(),
            label.ConstrainLeftToRight(image, 10.Px()),
            label.ConstrainRight(),
            label.ConstrainFillHeight()
        }.Activate();

        return mainLayout;
    }
}
