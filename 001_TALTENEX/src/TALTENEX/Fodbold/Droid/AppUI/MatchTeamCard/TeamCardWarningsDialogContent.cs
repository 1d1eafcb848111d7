/*
 * Builds the body of the team card warnings dialog: a vertical stack, pinned to the top with the
 * dialog padding, that fills the width and wraps its height. Each warning in the view interaction
 * becomes a gray rounded tile showing its name and description. A green check icon marks warnings
 * whose Status is true, and a red warning icon marks the rest.
 */
using AlreTor.BLL;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using Square.Picasso;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Graphics;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;

public class TeamCardWarningsDialogContent : FootballDialogContentViewBase
{
    private LinearLayout _contentStackView;
    private int _testExample;
    private TeamCardWarningsDialogViewInteraction _teamCardWarningsViewInteraction;

    /// <summary>
    /// The view interaction is kept because InitView reads its warnings list.
    /// </summary>
    public TeamCardWarningsDialogContent(Context context, TeamCardWarningsDialogViewInteraction viewInteraction) : base(context, viewInteraction)
    {
        _teamCardWarningsViewInteraction = viewInteraction;
    }

    protected override void InitView()
    {
        _contentStackView = new LinearLayout(Context);
        _contentStackView.Orientation = Orientation.Vertical;
        // Spacing between tiles, converted to pixels.
        _contentStackView.SetSpacing(10.Px());
        AddViewWithId(_contentStackView);

        ANLayoutConstraints.Activate([
            _contentStackView.ConstrainTop(SSDialogSettings.ContentPadding),
            _contentStackView.ConstrainFillWidth(SSDialogSettings.ContentPadding),
            _contentStackView.ConstrainWrapHeight()
        ]);

        // One tile per warning in list order; an empty list leaves the stack empty.
        _teamCardWarningsViewInteraction.Warnings.ForEach(x =>
        {
            var tileIdentifier = TileIdentifier.ListItem;

            var listItemTileView = new ListItemTileView(Context, new ListItemTileConfiguration(tileIdentifier)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                ShowVisualClickEffect = false
            });

            _contentStackView.Add(listItemTileView);

            listItemTileView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            // Status true picks the green check icon, false the red warning icon, both at size 48.
            var accessory = x.Status ? ListItemAccessoryConfiguration.ImageAccessory(
                new ImageReference("ic_check_circle_white_48pt", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.AppleGreen.ColorInfo), 48.0f)
                : ListItemAccessoryConfiguration.ImageAccessory(
                    new ImageReference("ic_warning_white_48pt", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo), 48.0f);
            // The single accessory is wrapped in a one-element array; the third argument is left
            // null.
            listItemTileView.UpdateTile(x.Name, x.Description, null, accessory.ToNewArray());
            listItemTileView.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.CornerRadius.ListCell);
        });
    }
}
