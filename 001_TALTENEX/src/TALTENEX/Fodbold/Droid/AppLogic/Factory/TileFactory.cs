/*
 * Turns a TileModel into an Android view by converting its CellIdentifier string to a
 * TileIdentifier and switching on it. Create builds a fresh view for a small set of identifiers.
 * UpdateCell is the main path for recycled list cells: it builds the view into cell.CellView only
 * when the cell has none, then pushes the model's title, payload or configuration into it on every
 * call. It finishes with shared steps for supplementary text and ListItemModel behaviour.
 * UpdateTile refreshes an already built view for a few identifiers, and UpdateCell calls back into
 * Create for FormListItem and UserMenuMainItemTileView so both paths build the same view.
 */
using System;
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.Communication;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.ContactPerson;
using TALTENEX.Fodbold.Droid.AppUI.Course.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.ClubCMS;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using TALTENEX.Fodbold.Droid.AppUI.News;
using TALTENEX.Fodbold.Droid.AppUI.Pool.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.PracticeMatch;
using TALTENEX.Fodbold.Droid.AppUI.Video;
using TALTENEX.Fodbold.Droid.AppUI.Player;
using TALTENEX.Fodbold.Droid.AppUI.Referee;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using TALTENEX.Fodbold.Droid.AppUI.PageNotification;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Passport.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.Passport;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.Weather;
using TALTENEX.Fodbold.Droid.AppUI.NationalTeam;
using TALTENEX.Fodbold.Droid.AppUI.Root.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.HO.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using TALTENEX.Fodbold.Droid.AppUI.Search;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard;
using TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;
using TALTENEX.Fodbold.Droid.AppUI.Unions;
using AlreTor.BLL;
using TALTENEX.Fodbold.Droid.AppUI.About;
using TALTENEX.Fodbold.Droid.AppUI.Mom;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.Droid.AppUI.MatchEvent;
using TALTENEX.Fodbold.Droid.AppUI.GoogleAds;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.Droid.AppUI.HO;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Net;
using StringExtensions = AlreTor.BLL.StringExtensions;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

/// <summary>
/// Holds no fields, so every result depends only on the arguments passed in and on the static
/// StyleManager colors read in the NoDataDescription and ContentViewHeader branches.
/// </summary>
public static class TileFactory
{
    #region Create

    /// <summary>
    /// Only the identifiers listed in this switch produce a view; any other identifier falls
    /// through to default and the method returns null, so callers must be ready for null. Extras is
    /// cast with hard casts, so an Extras object of the wrong type throws InvalidCastException
    /// rather than yielding null, while a null Extras is passed on to the constructor as null.
    /// </summary>
    public static ViewGroup Create(Context context, TileModel model)
    {
        ViewGroup viewGroup = null;
        // The same ToEnum conversion is used by UpdateCell and UpdateTile, so one CellIdentifier
        // value selects matching branches in all three methods wherever the identifier is handled.
        switch (model.CellIdentifier.ToEnum<TileIdentifier>())
        {
            case TileIdentifier.SlimPageHeader:
                // Header views are only built here; in UpdateCell, SlimPageHeader is one of the
                // header identifiers that do nothing, so a header built by Create is not refreshed
                // afterwards.
                viewGroup = PageHeaderFactory.CreateSlim(context, (SlimPageHeaderConfiguration)model.Extras);
                break;
            case TileIdentifier.SegmentedControl:
                viewGroup = SegmentedControlFactory.Create(context, (SegmentedControlConfiguration)model.Extras);
                break;
            case TileIdentifier.ContentViewHeader:
                // Takes no configuration from Extras; the only input besides the context is
                // CellBackgroundColor, converted to a platform color and handed to the header
                // factory.
                viewGroup = ContentViewHeaderFactory.Create(context, model.CellBackgroundColor.NativeColor());
                break;
            case TileIdentifier.BaseFloatingPageHeader:
                viewGroup = PageHeaderFactory.CreateBaseFloating(context, (PageHeaderConfiguration)model.Extras);
                break;
            case TileIdentifier.Filter:
                viewGroup = FilterViewFactory.Create(context, (FilterViewConfiguration)model.Extras);
                break;
            case TileIdentifier.FormListItem:
                viewGroup = new FormListItemTileView(context, (FormListItemTileConfiguration)model.Extras);
                break;
            case TileIdentifier.DualButton:
                // The null-forgiving operator only silences the compiler's nullability warning; it
                // adds no runtime check, so a null Extras still reaches the DualButtonTileView
                // constructor.
                viewGroup = new DualButtonTileView(context, (DualButtonTileConfiguration)model.Extras!);
                break;
            case TileIdentifier.NoDataDescription:
                // The view comes from the NoDataDescriptionView factory and is typed as ViewGroup,
                // so it is cast back to NoDataDescriptionView to reach Tint,
                // UnderlyingCellBackgroundColor and Show.
                viewGroup = NoDataDescriptionView.Create(context);
                var ndv = (NoDataDescriptionView)viewGroup;

                var backgroundRedColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo;
                // Only the R, G and B members are compared with the app's BackgroundRed; other
                // members of the color take no part. For example, a CellBackgroundColor with the
                // same three channel values as BackgroundRed counts as red even if it is a
                // separate instance. A null CellBackgroundColor short-circuits to false before any
                // channel is read.
                var isRedColorInfo =
                (
                    model.CellBackgroundColor is not null && model.CellBackgroundColor.R == backgroundRedColorInfo.R && model.CellBackgroundColor.G == backgroundRedColorInfo.G && model.CellBackgroundColor.B == backgroundRedColorInfo.B
                );

                // On a red background the view's Tint becomes the app's White color; on any other
                // or missing background Tint is not touched.
                if (isRedColorInfo)
                {
                    ndv.Tint = StyleManager.AppColor.White.ColorInfo;
                }

                // The converted color is both painted on the view and stored in
                // UnderlyingCellBackgroundColor, so the view keeps a record of the color it sits
                // on. With no CellBackgroundColor, neither is set.
                if (model.CellBackgroundColor is not null)
                {
                    var viewColor = model.CellBackgroundColor.NativeColor();

                    ndv.SetBackgroundColor(viewColor);
                    ndv.UnderlyingCellBackgroundColor = viewColor;
                }

                // Two sources of text are accepted. A NoDataDescriptionListItemModel supplies its
                // own illustration and call-to-action button, and its Extras is hard-cast to
                // string, which throws for a non-string and passes null through. Otherwise a plain
                // string in Extras is shown with the default illustration. If neither applies, the
                // view is returned without Show being called.
                if (model is NoDataDescriptionListItemModel ndm)
                {
                    ndv.Show(ndm.Illustration, (string)ndm.Extras, ndm.CallToActionButton);
                }
                else if (model.Extras is string description)
                {
                    ndv.Show(NoDataIllustration.Default, description);
                }
                break;
            case TileIdentifier.UserMenuMainItemTileView:
                viewGroup = new UserMenuMainItemTileView(context, (ListItemTileConfiguration)model.Extras);
                break;
            case TileIdentifier.UserMenuAllItemsTileView:
                // Unlike the other list tiles here, this view also receives the model's Title in
                // its constructor.
                viewGroup = new UserMenuAllItemsTileView(context, model.Title, (ListItemTileConfiguration)model.Extras);
                break;
            case TileIdentifier.InfoBoxTileView:
                viewGroup = new InfoBoxTileView(context, (InfoBoxTileConfiguration)model.Extras);
                break;
            case TileIdentifier.SimpleButton:
                viewGroup = new SimpleButtonTileView(context, (SimpleButtonTileConfiguration)model.Extras);
                break;
            case TileIdentifier.TwoColumnTableListItem:
                viewGroup = new ListItemTwoColumnTableTileView(context, (TwoColumnTextListItemTileConfiguration)model.Extras);
                break;
            case TileIdentifier.TabularTextListItem:
                viewGroup = new TabularTextListItemTileView(context, (TabularTextListItemTileConfiguration)model.Extras);
                break;
            // Unlisted identifiers leave viewGroup at null, which is what the method returns.
            default:
                break;
        }

        return viewGroup;
    }

    #endregion

    #region UpdateCell

    /// <summary>
    /// Most branches follow one pattern: cast Extras to the branch's configuration type, create the
    /// view into cell.CellView only if the cell has none, then push Payload or Title into the view
    /// on every call. The configuration passed to a constructor therefore only takes effect on
    /// first creation unless the branch also reassigns Configuration or calls cell.UpdateCellView.
    /// After the switch, shared steps run for supplementary text and, for ListItemModel inputs,
    /// click effect, background, selection, section header and expandable content.
    /// </summary>
    public static void UpdateCell(Context context, ICellBase cell, TileModel tileModel)
    {
        // Accessories stay null unless the model is a ListItemModel. The ListItem branch uses
        // whether each side is null to choose between UpdateTile overloads, and many other
        // branches pass the right accessories on.
        ListItemAccessoryConfiguration[] listItemLeftAccessories = null;
        ListItemAccessoryConfiguration[] listItemRightAccessories = null;

        if (tileModel is ListItemModel listItemModelAccessories)
        {
            listItemLeftAccessories = listItemModelAccessories.LeftAccessories;
            listItemRightAccessories = listItemModelAccessories.RightAccessories;
        }

        // itemModel is null whenever tileModel is not a ListItemModel. Branches that read
        // itemModel without a null check (HtmlListItem, ContactPersonListItem, InfoBoxTileView,
        // TeamCardDisplayListItem, and the IndexPath argument in LocationListItem and
        // UnionListItem) require the model to be a ListItemModel, or they throw
        // NullReferenceException.
        ListItemModel itemModel = tileModel as ListItemModel;

        switch (tileModel.CellIdentifier.ToEnum<TileIdentifier>())
        {
            case TileIdentifier.ListItem:
                ListItemTileConfiguration tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The null-coalescing expression reuses an existing cell view, or else constructs
                // a new ListItemTileView, stores it in cell.CellView and also keeps it in
                // listItemCellView. Every later branch reads the view back through cell.CellView
                // with an as cast. If a recycled cell holds a view of another type, that cast
                // yields null.
                var listItemCellView = cell.CellView ?? (cell.CellView = new ListItemTileView(context, tileConfig));

                // A title with visible characters selects one of the full UpdateTile overloads
                // below. A blank or whitespace-only title uses the overload that takes only
                // Payload and the right accessories.
                if (StringExtensions.HasVisibleCharacters(tileModel.Title))
                {
                    (cell.CellView as ListItemTileView).With(x =>
                    {
                        // Configuration is reassigned on every call, so a recycled view takes on
                        // the current model's configuration before its content is updated.
                        x.Configuration = tileConfig;

                        // The branches are tried in order and the first match wins. This one takes
                        // an empty or null Subtitle together with non-empty TextDetails. Because
                        // it comes first, a model with details and left accessories lands here,
                        // and its left accessories are not passed. For example, Subtitle "" with
                        // two TextDetails entries and no LeftSideSquareColor calls the second
                        // UpdateTile below.
                        if (itemModel is not null && itemModel.Subtitle.NullOrEmpty() && itemModel.TextDetails!.NotNullAndAny())
                        {
                            // When the configuration carries a LeftSideSquareColor, that color is
                            // passed as an extra trailing argument; otherwise the same call is
                            // made without it.
                            if (tileConfig.LeftSideSquareColor is not null)
                                x.UpdateTile(tileModel.Title, itemModel.TextDetails, tileConfig?.LeftSideImage, itemModel.ShowChevron, tileModel.Payload, listItemRightAccessories, tileConfig.LeftSideSquareColor);
                            else
                                x.UpdateTile(tileModel.Title, itemModel.TextDetails, tileConfig?.LeftSideImage, itemModel.ShowChevron, tileModel.Payload, listItemRightAccessories);
                        }
                        else if (itemModel is not null && listItemLeftAccessories is not null && listItemRightAccessories is null)
                        {
                            // Left accessories only: Title, Subtitle, image and chevron are passed
                            // along with the left accessories. Payload is not passed on this path,
                            // and the right accessories are null here anyway.
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileConfig?.LeftSideImage, itemModel.ShowChevron, listItemLeftAccessories);
                        }
                        else if (itemModel is not null && listItemLeftAccessories is not null && listItemRightAccessories is not null)
                        {
                            // Accessories on both sides: this overload takes ShowCoachIcon and
                            // IndexPath, but not ShowChevron or Payload.
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileConfig?.LeftSideImage, listItemLeftAccessories, listItemRightAccessories, tileConfig.ShowCoachIcon, itemModel.IndexPath);
                        }
                        else if (itemModel is not null && tileConfig.LeftSideSquareColor is not null)
                        {
                            // Reached only when there are no left accessories, because any
                            // ListItemModel with left accessories matched one of the two branches
                            // above. The square color travels with the coach icon, chevron,
                            // payload and right accessories.
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileConfig?.LeftSideImage, tileConfig.LeftSideSquareColor, tileConfig.ShowCoachIcon, itemModel.ShowChevron, tileModel.Payload, listItemRightAccessories);
                        }
                        else if (itemModel is not null && itemModel.TextDetails is not null && listItemRightAccessories is not null)
                        {
                            // Reached when TextDetails exists and right accessories are set but
                            // the first branch did not match. That means Subtitle has text or
                            // TextDetails is empty, so the subtitle and the details are passed
                            // together here.
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, itemModel.TextDetails, tileConfig?.LeftSideImage, listItemRightAccessories, itemModel.IndexPath);
                        }
                        else
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileConfig?.LeftSideImage, tileModel is ListItemModel m && m.ShowChevron, tileModel.Payload, listItemRightAccessories);
                    });
                }
                else
                    (cell.CellView as ListItemTileView).UpdateTile(tileModel.Payload, listItemRightAccessories);

                // The button group and activity indicator updates are wrapped so that a failure is
                // logged instead of leaving UpdateCell early. The as cast to ListItemModel gives
                // null for other models, so reading IndexPath then throws NullReferenceException,
                // and that exception is caught here. With no BottomAnchoredButtonGroup, the
                // null-conditional skips the update.
                try
                {
                    (cell.CellView as ListItemTileView)?.BottomAnchoredButtonGroup?.Update((tileModel as TALTENEX.Fodbold.BLL.Model.ListItemModel).IndexPath);
                    (cell.CellView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(tileModel);
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The cell keeps whatever the title and
                    // overload updates above already applied, and execution continues to the
                    // shared steps after the switch.
                    System.SSLogger.Log($"Der skete en fejl ved updatering af BottomAnchoredButtonGroup {ex.Message}");
                }

                break;
            // A WebContent payload is shown with the model's Title. Any other payload, including
            // null, falls back to the Html and BaseUrl held in the configuration.
            case TileIdentifier.ListItemWeb:
                ListItemWebTileConfiguration listItemWebConfig = (ListItemWebTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemWebTileView(context, listItemWebConfig));

                (cell.CellView as ListItemWebTileView).With(x =>
                {
                    x.Configuration = listItemWebConfig;

                    if (tileModel.Payload is WebContent wc)
                    {
                        x.UpdateTile(tileModel.Title, wc);
                    }
                    else
                        x.UpdateTile(listItemWebConfig.Html, listItemWebConfig.BaseUrl);
                });
                break;
            case TileIdentifier.TextRowListItem:
                // tileConfig is declared once in the ListItem branch and reused by later branches
                // through C# switch-section scoping. Each branch assigns it before reading it.
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemTextRowsTileView(context, tileConfig));

                (cell.CellView as ListItemTextRowsTileView).With(x =>
                {
                    // The configuration is reassigned on reuse, and then Title, Subtitle and
                    // Payload are pushed into the text-row view.
                    x.Configuration = tileConfig;

                    if (itemModel is not null && itemModel.Subtitle is null && itemModel.TextDetails!.NotNullAndAny())
                    {
                        x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileModel.Payload);
                    }
                    else
                        x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileModel.Payload);
                });
                break;
            case TileIdentifier.HtmlListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // Shares the ListItemTileView class with the ListItem branch, but its text comes
                // from the configuration's HtmlText rather than from the model. The Title check
                // reads itemModel directly, so this identifier requires a ListItemModel.
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemTileView(context, tileConfig));

                if (itemModel.Title.HasVisibleCharacters())
                {
                    (cell.CellView as ListItemTileView).With(x =>
                    {
                        x.Configuration = tileConfig;
                        x.UpdateTile(tileModel.Title, tileConfig.HtmlText);
                    });
                }
                else
                    (cell.CellView as ListItemTileView).UpdateTile(itemModel.Payload, listItemRightAccessories);

                break;

            case TileIdentifier.TwoColumnTableListItem:
                TwoColumnTextListItemTileConfiguration twoColTextConfig = (TwoColumnTextListItemTileConfiguration)tileModel.Extras;
                // Whether the cell already had a view is captured before the null-coalescing
                // assignment; read afterwards, it would always be true. It is true only on reuse.
                // A view created in this call received twoColTextConfig through its constructor
                // and is not refilled below.
                var updateCellViewColumnHeight = cell.CellView is not null;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemTwoColumnTableTileView(context, twoColTextConfig));

                if (StringExtensions.HasVisibleCharacters(tileModel.Title))
                {
                    (cell.CellView as ListItemTwoColumnTableTileView).With(x =>
                    {
                        x.Configuration = twoColTextConfig;

                        if (itemModel is not null && itemModel.Subtitle is null && itemModel.TextDetails!.NotNullAndAny())
                        {
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileModel.Payload);
                        }
                        else
                            x.UpdateTile(tileModel.Title, tileModel.Subtitle, tileModel.Payload);
                    });
                }
                else
                    (cell.CellView as ListItemTileView).UpdateTile(tileModel.Payload, listItemRightAccessories);

                if (updateCellViewColumnHeight)
                {
                    // Rows are refilled only on reuse and only when at least one side has rows.
                    // For example, null left rows with three right rows still triggers
                    // FillTextRows, which receives both collections.
                    if (twoColTextConfig.LeftTextRows.NotNullAndAny() || twoColTextConfig.RightTextRows.NotNullAndAny())
                    {
                        (cell.CellView as ListItemTwoColumnTableTileView).With(twoColTextTile =>
                        {
                            twoColTextTile.FillTextRows(twoColTextConfig.LeftTextRows, twoColTextConfig.RightTextRows);
                        });
                    }
                }
                break;
            case TileIdentifier.TabularTextListItem:
                var tabularTextConfig = (TabularTextListItemTileConfiguration)tileModel.Extras;
                // The tabular view gets Title and Payload on every call. Its configuration is used
                // only when the view is created.
                listItemCellView = cell.CellView ?? (cell.CellView = new TabularTextListItemTileView(context, tabularTextConfig));

                (cell.CellView as TabularTextListItemTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.ContactPersonListItem:
                // A ContactPersonListItemTileConfiguration can be stored in tileConfig, typed as
                // ListItemTileConfiguration, so it is a subtype of it. It is cast back to the
                // specific type for the constructor.
                tileConfig = (ContactPersonListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ContactPersonListItemTileView(context, (ContactPersonListItemTileConfiguration)tileConfig));

                if (itemModel.Title.HasVisibleCharacters())
                {
                    // Non-empty TextDetails take precedence over Subtitle. Both calls pass
                    // IndexPath and the right accessories, so the two contact person layouts
                    // differ only in the second argument.
                    if (itemModel.TextDetails.NotNullAndAny())
                    {
                        (cell.CellView as ContactPersonListItemTileView).UpdateTile(itemModel.Title, itemModel.TextDetails, tileConfig?.LeftSideImage, itemModel is not null && itemModel.ShowChevron, itemModel.Payload, listItemRightAccessories, itemModel.IndexPath);
                    }
                    else
                    {
                        (cell.CellView as ContactPersonListItemTileView).UpdateTile(itemModel.Title, itemModel.Subtitle, tileConfig?.LeftSideImage, itemModel is not null && itemModel.ShowChevron, itemModel.Payload, listItemRightAccessories, itemModel.IndexPath);
                    }
                }
                else
                    (cell.CellView as ContactPersonListItemTileView).UpdateTile(itemModel.Payload, listItemRightAccessories);
                break;
            case TileIdentifier.FoldOutTextListItem:
                var foldOutTextConfig = (ListItemFoldOutTextConfiguration)tileModel.Extras;
                // A new fold-out view receives its configuration through its constructor. A reused
                // one has Configuration reassigned and cell.UpdateCellView called with the same
                // configuration. The payload update after this runs in both cases.
                if (cell.CellView is null)
                {
                    cell.CellView = new ExerciseFoldOutTileView(context, foldOutTextConfig);
                }
                else
                    (cell.CellView as ExerciseFoldOutTileView).With(x =>
                    {
                        x.Configuration = foldOutTextConfig;
                        cell.UpdateCellView(cell.CellView, foldOutTextConfig);
                    });

                (cell.CellView as ExerciseFoldOutTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ClubActivityDescription:
                var clubActivitiesTileConfig = (ClubActivitiesTileConfiguration)tileModel.Extras;
                // The three club activity identifiers share ClubActivitiesTileConfiguration and
                // the clubActivitiesTileConfig local. They differ only in the view class
                // constructed.
                listItemCellView = cell.CellView ?? (cell.CellView = new ClubActivitiesDescriptionTileView(context, clubActivitiesTileConfig));

                (cell.CellView as ClubActivitiesDescriptionTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ClubActivityListItem:
                clubActivitiesTileConfig = (ClubActivitiesTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ClubActivitiesListItemTileView(context, clubActivitiesTileConfig));

                (cell.CellView as ClubActivitiesListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ClubActivityInfo:
                clubActivitiesTileConfig = (ClubActivitiesTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ClubActivitiesInfoTileView(context, clubActivitiesTileConfig));

                (cell.CellView as ClubActivitiesInfoTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.LocationListItem:
                var locationListItemTileConfig = (LocationListItemTileConfiguration)tileModel.Extras;
                // With a visible title, the location view gets TextDetails through a
                // null-conditional read, no image (null), and IndexPath read directly from
                // itemModel. The directly read IndexPath needs a ListItemModel.
                listItemCellView = cell.CellView ?? (cell.CellView = new LocationListItemTileView(context, locationListItemTileConfig));

                if (StringExtensions.HasVisibleCharacters(tileModel.Title))
                {
                    (cell.CellView as LocationListItemTileView).UpdateTile(tileModel.Title, itemModel?.TextDetails, null, itemModel is not null && itemModel.ShowChevron, tileModel.Payload, listItemRightAccessories, itemModel.IndexPath);
                }
                else
                    (cell.CellView as LocationListItemTileView).UpdateTile(tileModel.Payload, listItemRightAccessories);
                break;
            case TileIdentifier.CourseSettlement:
                var courseSettlementTile = (CourseInfoListItemTileConfiguration)tileModel.Extras;
                // The settlement and scan identifiers share CourseInfoListItemTileConfiguration
                // and pass only Payload.
                listItemCellView = cell.CellView ?? (cell.CellView = new CourseSettlementsTileView(context, courseSettlementTile));

                (cell.CellView as CourseSettlementsTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.CourseScan:
                var courseScanTile = (CourseInfoListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new CourseScanTileView(context, courseScanTile));

                (cell.CellView as CourseScanTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.CMSNewsListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ClubCMSNewsListItemTile(context, tileConfig));

                (cell.CellView as ClubCMSNewsListItemTile).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.NewsItemListItem:
                var newsItemTileConfig = (NewsItemTileConfiguration)tileModel.Extras;
                break;
            case TileIdentifier.NewsListItem:
                var newsItemTileConfigOld = (NewsItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new NewsListItemTileView(context, newsItemTileConfigOld));

                (cell.CellView as NewsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MatchProgram:
                var matchTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The payload is hard-cast to UnifiedMatch, so any other non-null payload type
                // throws InvalidCastException. The view's refresh method here is UpdateCell rather
                // than UpdateTile.
                listItemCellView = cell.CellView ?? (cell.CellView = new MatchProgramTileView(context, matchTileConfig));

                (cell.CellView as MatchProgramTileView).UpdateCell((UnifiedMatch)tileModel.Payload);
                break;
            case TileIdentifier.MatchProgramReferee:
                var matchProgramRefereeConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The two referee match views below also hard-cast to UnifiedMatch or pass Payload
                // through, and build the view only once per cell.
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeMatchProgramTileView(context, matchProgramRefereeConfig));

                (cell.CellView as RefereeMatchProgramTileView).UpdateCell((UnifiedMatch)tileModel.Payload);
                break;
            case TileIdentifier.MatchProgramRefereeSelect:
                var matchProgramRefereeSelectConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeMatchSelectTileView(context, matchProgramRefereeSelectConfig));

                (cell.CellView as RefereeMatchSelectTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.PoolGeneralInfo:
                // The pool and team info statistics identifiers each use a plain
                // ListItemTileConfiguration and refresh from Payload alone.
                var poolGeneralInfoTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PoolGeneralInfoTileView(context, poolGeneralInfoTileConfig));

                (cell.CellView as PoolGeneralInfoTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.PoolPosition:
                var poolPositionTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PoolPositionTileView(context, poolPositionTileConfig));

                (cell.CellView as PoolPositionTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamInfoStatisticsCloud:
                var teamInfoStatisticsTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamInfoStatisticsCloudListItemTileView(context, teamInfoStatisticsTileConfig));

                (cell.CellView as TeamInfoStatisticsCloudListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamInfoStatisticsForm:
                var teamInfoStatisticsFormTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamInfoStatisticsFormListItemTileView(context, teamInfoStatisticsFormTileConfig));

                (cell.CellView as TeamInfoStatisticsFormListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamInfoStatisticsClothes:
                var teamInfoStatisticsClothesTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamInfoStatisticsClothesListItemTileView(context, teamInfoStatisticsClothesTileConfig));

                (cell.CellView as TeamInfoStatisticsClothesListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.PlayerStatisticListItem:
                // This and the eight team statistics identifiers after it share
                // PlayerStatisticTileConfiguration and the playerStatisticsTileConfig local. They
                // differ only in which view class is constructed and refreshed.
                var playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PlayerStatisticListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as PlayerStatisticListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsTeamDetailsListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsTeamDetailsListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsTeamDetailsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsFormationsListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsFormationsListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsFormationsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsGoalsAndCardsListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsGoalsAndCardsListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsGoalsAndCardsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsGoalStatisticsListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsGoalStatisticsListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsGoalStatisticsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsMatchCountListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsMatchCountListitemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsMatchCountListitemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsMatchDetailsListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsMatchDetailsListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsMatchDetailsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsPositionHistoryListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsPositionHistoryListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsPositionHistoryListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamStatisticsTeamProfilesListItem:
                playerStatisticsTileConfig = (PlayerStatisticTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamStatisticsTeamProfilesListItemTileView(context, playerStatisticsTileConfig));

                (cell.CellView as TeamStatisticsTeamProfilesListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.SortingListItem:
                // The sorting view uses its own ListItemSortingTileConfiguration and receives
                // Title and Payload each call.
                var sortingTileConfig = (ListItemSortingTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemSortingTileView(context, sortingTileConfig));

                (cell.CellView as ListItemSortingTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.RefereeMatchStatistics:
                // The three referee statistics identifiers pass Title and Payload. The absence
                // identifier after them passes Payload only.
                var refereeMatchStatisticsConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeMatchStatisticsTileView(context, refereeMatchStatisticsConfig));

                (cell.CellView as RefereeMatchStatisticsTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.RefereeMatchDataStatistics:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeMatchDataStatisticsTileView(context, tileConfig));

                (cell.CellView as RefereeMatchDataStatisticsTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.RefereeOtherStatistics:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeOtherStatisticsTileView(context, tileConfig));

                (cell.CellView as RefereeOtherStatisticsTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.RefereeAbsenceListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeAbsenceTileView(context, tileConfig));

                (cell.CellView as RefereeAbsenceTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MessageCenterMessage:
                var messageCenterMessageConfig = (MessageCenterMessageTileConfiguration)tileModel.Extras;
                // The message view is built once, and its configuration is not reapplied when the
                // cell is reused. Only Payload is refreshed.
                if (cell.CellView is null)
                {
                    cell.CellView = new MessageCenterMessageTileView(context, messageCenterMessageConfig);
                }

                (cell.CellView as MessageCenterMessageTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MessageCenterSearchRecipientsListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // On reuse, both the view's Configuration and cell.UpdateCellView get the new
                // configuration. The view is then updated with the whole tileModel rather than
                // only its Payload.
                if (cell.CellView is null)
                {
                    cell.CellView = new MessageCenterSearchRecipientsResultListItemTileView(context, tileConfig);
                }
                else
                    (cell.CellView as MessageCenterSearchRecipientsResultListItemTileView).With(x =>
                    {
                        x.Configuration = tileConfig;
                        cell.UpdateCellView(cell.CellView, tileConfig);
                    });

                (cell.CellView as MessageCenterSearchRecipientsResultListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.MessageCenterListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The ??= operator assigns a new view only when CellView is null, which is the
                // same effect as the null-coalescing form used elsewhere.
                cell.CellView ??= new MessageCenterListItemTileView(context, tileConfig);

                (cell.CellView as MessageCenterListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.Exercise:
                var exerciseListItemTileConfig = (ExerciseListItemTileConfiguration)tileModel.Extras;
                // Like the fold-out branch: the constructor takes the configuration on first use,
                // and a reused view gets both Configuration and cell.UpdateCellView before the
                // payload update.
                if (cell.CellView is null)
                {
                    cell.CellView = new ExerciseListItemTileView(context, exerciseListItemTileConfig);
                }
                else
                    (cell.CellView as ExerciseListItemTileView).With(x =>
                    {
                        x.Configuration = exerciseListItemTileConfig;
                        cell.UpdateCellView(cell.CellView, exerciseListItemTileConfig);
                    });

                (cell.CellView as ExerciseListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ExerciseTraining:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ExerciseTrainingListItemTileView(context, tileConfig));

                (cell.CellView as ExerciseTrainingListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ExerciseWebView:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ExerciseWebViewTileView(context, tileConfig));

                (cell.CellView as ExerciseWebViewTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ExerciseInfo:
                // The exercise info view takes its own configuration type and refreshes from Title
                // and Payload.
                var exerciseInfoConfig = (ExerciseInfoListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ExerciseInfoListItemTileView(context, exerciseInfoConfig));

                (cell.CellView as ExerciseInfoListItemTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.PracticeMatchListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PracticeMatchListItemTileView(context, tileConfig));

                (cell.CellView as PracticeMatchListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.VideoPlayerListItem:
                var videoPlayerTileConfig = (VideoPlayerListItemTileConfiguration)tileModel.Extras;
                // The video and highlight views receive the whole tileModel, so they can read any
                // model member, not just Payload.
                listItemCellView = cell.CellView ?? (cell.CellView = new VideoPlayerListItemTileView(context, videoPlayerTileConfig));

                (cell.CellView as VideoPlayerListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.MatchVideoHighlightListItem:
                var matchHighlightVideoConfig = (MatchVideoHighlightListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new MatchVideoHighlightListItemTileView(context, matchHighlightVideoConfig));

                (cell.CellView as MatchVideoHighlightListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.ContentViewHeader:
                // Built only while the cell is empty; on reuse nothing runs, so later color or
                // sponsor changes in the model are not applied to an existing header. The defaults
                // are a BackgroundGray tile and a transparent cell. A ListItemTileConfiguration
                // overrides both colors, while a bare ColorInfo in Extras overrides only the tile
                // color. For example, Extras set to a ColorInfo yields that tile color on a
                // transparent cell.
                if (cell.CellView is null)
                {
                    tileConfig = tileModel.Extras as ListItemTileConfiguration;

                    var backgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                    var cellBackgroundColor = ColorInfo.Transparent;
                    if (tileConfig is not null)
                    {
                        backgroundColor = tileConfig.TileBackgroundColor;
                        cellBackgroundColor = tileConfig.CellBackgroundColor;
                    }
                    else if (tileModel.Extras is ColorInfo overrideBackgroundColor)
                    {
                        backgroundColor = overrideBackgroundColor;
                    }

                    var contentViewHeader = ContentViewHeaderFactory.Create(context, backgroundColor.NativeColor());
                    // The parent is read right after CellView is assigned, so this relies on the
                    // cell's setter having placed the view inside a ViewGroup. Otherwise the as
                    // cast yields null and SetBackgroundColor throws.
                    cell.CellView = contentViewHeader;
                    ((cell.CellView).Parent as ViewGroup).SetBackgroundColor(cellBackgroundColor.NativeColor());

                    // Sponsor information is attached only when the model carries a sponsor, and
                    // only at creation.
                    if(tileModel.Sponsor is not null)
                    {
                        contentViewHeader.SetSponsorInfo(tileModel.Sponsor);
                    }
                }
                break;
            case TileIdentifier.ContentViewHeaderWithText:
                if (cell.CellView is null)
                {
                    tileConfig = tileModel.Extras as ListItemTileConfiguration;

                    var backgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                    var cellBackgroundColor = ColorInfo.Transparent;
                    if (tileConfig is not null)
                    {
                        backgroundColor = tileConfig.TileBackgroundColor;
                        cellBackgroundColor = tileConfig.CellBackgroundColor;
                    }
                    else if (tileModel.Extras is ColorInfo overrideBackgroundColor)
                    {
                        backgroundColor = overrideBackgroundColor;
                    }

                    // Same as ContentViewHeader, except the header text comes from Payload.
                    // Payload is hard-cast to string, so a non-string payload throws
                    // InvalidCastException.
                    var contentViewHeader = ContentViewHeaderFactory.Create(context, backgroundColor.NativeColor(), (string)tileModel.Payload);
                    cell.CellView = contentViewHeader;
                    ((cell.CellView).Parent as ViewGroup).SetBackgroundColor(cellBackgroundColor.NativeColor());

                    if (tileModel.Sponsor is not null)
                    {
                        contentViewHeader.SetSponsorInfo(tileModel.Sponsor);
                    }
                }
                break;
            case TileIdentifier.ListDivider:
                var listDividerTileConfig = (ListDividerConfiguration)tileModel.Extras;
                // Dividers and collapsed sections are only created; later calls leave the existing
                // view as it is.
                listItemCellView = cell.CellView ?? (cell.CellView = new ListDividerTileView(context, listDividerTileConfig));

                break;
            case TileIdentifier.CollapsedSection:
                var collapsedSectionListDividerTileConfig = (ListDividerConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListCollapsedSectionTileView(context, collapsedSectionListDividerTileConfig));

                break;
            case TileIdentifier.SegmentedControl:
                if (cell.CellView is null)
                {
                    // The control is built once. UnsubscribeValueObservablesOnRemove is set to
                    // false before the control is handed to the cell.
                    var config = (SegmentedControlConfiguration)tileModel.Extras;
                    var segmentedControl = SegmentedControlFactory.Create(context, config);
                    segmentedControl.UnsubscribeValueObservablesOnRemove = false;

                    // The control is installed through SetCellView with the value 20.Px() and a
                    // callback. SegmentedControlFactory.Build runs inside that callback, so when
                    // the build happens is decided by SetCellView rather than by this method.
                    cell.SetCellView(segmentedControl, 20.Px(), () =>
                    {
                        SegmentedControlFactory.Build(segmentedControl, config);
                    });
                }
                break;
            case TileIdentifier.NoDataDescription:
                if (cell.CellView is null)
                {
                    // Repeats the styling from Create: a red check on R, G and B, a white tint on
                    // red, and the background plus UnderlyingCellBackgroundColor. It also sets
                    // Alpha to 1. A change to one copy has to be mirrored in the other. Styling
                    // happens only at creation, while Show runs on every call.
                    var ndv = NoDataDescriptionView.Create(context);
                    ndv.Alpha = 1f;

                    var backgroundRedColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo;
                    var isRedColorInfo =
                    (
                        tileModel.CellBackgroundColor is not null && tileModel.CellBackgroundColor.R == backgroundRedColorInfo.R && tileModel.CellBackgroundColor.G == backgroundRedColorInfo.G && tileModel.CellBackgroundColor.B == backgroundRedColorInfo.B
                    );

                    if (isRedColorInfo)
                    {
                        ndv.Tint = StyleManager.AppColor.White.ColorInfo;
                    }

                    if (tileModel.CellBackgroundColor is not null)
                    {
                        var viewColor = tileModel.CellBackgroundColor.NativeColor();

                        ndv.SetBackgroundColor(viewColor);
                        ndv.UnderlyingCellBackgroundColor = viewColor;
                    }

                    cell.CellView = ndv;
                }

                // The text is chosen the same way as in Create. Show runs on every call, so a
                // recycled cell displays the current model's message. If neither condition
                // matches, the previous message stays.
                if (tileModel is NoDataDescriptionListItemModel ndm)
                {
                    (cell.CellView as NoDataDescriptionView).Show(ndm.Illustration, (string)ndm.Extras, ndm.CallToActionButton);
                }
                else if (tileModel.Extras is string description)
                {
                    (cell.CellView as NoDataDescriptionView).Show(NoDataIllustration.Default, description);
                }

                break;
            case TileIdentifier.NoDataDescription_ProgrammerWorking:
                if (cell.CellView is null)
                {
                    // No red-background tint check here. The view shows the ProgrammerWorking
                    // illustration, and only when Extras is a string.
                    var ndv = NoDataDescriptionView.Create(context);
                    ndv.Alpha = 1f;

                    if (tileModel.CellBackgroundColor is not null)
                    {
                        var viewColor = tileModel.CellBackgroundColor.NativeColor();

                        ndv.SetBackgroundColor(viewColor);
                        ndv.UnderlyingCellBackgroundColor = viewColor;
                    }

                    cell.CellView = ndv;
                }
                if (tileModel.Extras is string desc)
                    (cell.CellView as NoDataDescriptionView).Show(NoDataIllustration.ProgrammerWorking, (string)tileModel.Extras);

                break;
            case TileIdentifier.SearchFormListItem:
                if (cell.CellView is null)
                {
                    // A new search form gets its configuration through the constructor. A reused
                    // one is updated with an empty string and the current configuration.
                    var config = (SearchFormListItemTileConfiguration)tileModel.Extras;
                    cell.CellView = new SearchFormListItemTileView(context, config);
                }
                else
                    (cell.CellView as SearchFormListItemTileView).UpdateTile("", (SearchFormListItemTileConfiguration)tileModel.Extras);
                break;
            case TileIdentifier.FormListItem:
                if (cell.CellView is null)
                {
                    // Creation goes through Create, so this cell and a directly created tile are
                    // identical. Reuse updates the view with an empty string and the current
                    // configuration.
                    cell.CellView = Create(context, tileModel);
                }
                else
                    (cell.CellView as FormListItemTileView).UpdateTile("", (FormListItemTileConfiguration)tileModel.Extras);
                break;
            case TileIdentifier.PassportProfileInfo:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The passport identifiers each build once and refresh from Payload, or from Title
                // and Payload for the image tiles.
                listItemCellView = cell.CellView ?? (cell.CellView = new PassportProfileInfoTileView(context, tileConfig));
                (cell.CellView as PassportProfileInfoTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.PassportImagesProfileImage:
                var passportImagesProfileImageTileConfig = (PassportImagesProfileTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PassportImagesProfileImageTileView(context, passportImagesProfileImageTileConfig));
                (cell.CellView as PassportImagesProfileImageTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.PassportImagesClubImages:
                var passportImagesClubTileConfig = (PassportImagesClubTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PassportImagesClubImagesTileView(context, passportImagesClubTileConfig));
                (cell.CellView as PassportImagesClubImagesTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.PassportImagesAccept:
                var passportImagesAcceptTileConfig = (PassportImagesAcceptTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PassportImagesAcceptTileView(context, passportImagesAcceptTileConfig));
                (cell.CellView as PassportImagesAcceptTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;

            case TileIdentifier.InfoBoxTileView:
                var infoBoxConfig = (InfoBoxTileConfiguration)tileModel.Extras;
                // The info box gets Title, its configuration and Payload, plus ShowChevron read
                // from itemModel without a null check, so a ListItemModel is required.
                listItemCellView = cell.CellView ?? (cell.CellView = new InfoBoxTileView(context, infoBoxConfig));

                (cell.CellView as InfoBoxTileView).UpdateTile(tileModel.Title, infoBoxConfig, tileModel.Payload, itemModel.ShowChevron);
                break;
            case TileIdentifier.ListRefreshForwardListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListRefreshForwardTileView(context, tileConfig));

                (cell.CellView as ListRefreshForwardTileView).UpdateTile(tileModel.Title, tileModel.Payload);
                break;
            case TileIdentifier.ClubCardSponsorListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ClubCardSponsorTileView(context, tileConfig));

                (cell.CellView as ClubCardSponsorTileView).UpdateTile(tileModel.Title, tileModel.Subtitle, tileModel.Payload);
                break;
            case TileIdentifier.SearchBarListItem:
                var searchBarTileConfig = (SearchBarTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new SearchBarListItemTileView(context, searchBarTileConfig));

                (cell.CellView as SearchBarListItemTileView).UpdateTile(tileModel.Title, tileModel.Subtitle, null);
                break;
            case TileIdentifier.TeamCardDisplayListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamCardDisplayListItemTileView(context, tileConfig));
                (cell.CellView as TeamCardDisplayListItemTileView).UpdateTile(tileModel.Payload, itemModel.RightAccessories);
                break;
            case TileIdentifier.UnionListItem:
                UnionListItemTileConfiguration unionListItemConfig = (UnionListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new UnionListItemTileView(context, unionListItemConfig));

                // Same structure as LocationListItem: TextDetails through a null-conditional read,
                // no image, and IndexPath read directly.
                if (StringExtensions.HasVisibleCharacters(tileModel.Title))
                {
                    (cell.CellView as UnionListItemTileView).UpdateTile(tileModel.Title, itemModel?.TextDetails, null, itemModel is not null && itemModel.ShowChevron, tileModel.Payload, listItemRightAccessories, itemModel.IndexPath);
                }
                else
                    (cell.CellView as UnionListItemTileView).UpdateTile(tileModel.Payload, listItemRightAccessories);
                break;
            case TileIdentifier.TeamFormationListItem:
                tileConfig = (TeamFormationTileConfiguration)tileModel.Extras;
                var side = (tileConfig as TeamFormationTileConfiguration).Side;
                listItemCellView = cell.CellView ?? (cell.CellView = new TeamFormationListItemTileView(context, tileConfig));
                (cell.CellView as TeamFormationListItemTileView).With(x =>
                {
                    // Configuration is reassigned on every call, and the whole model is then
                    // passed to UpdateTile.
                    x.Configuration = tileConfig;
                    x.UpdateTile(tileModel);
                });
                break;
            case TileIdentifier.MatchEventListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                if (cell.CellView is null)
                {
                    var isTeamHomeTile = new MatchEventListItemTileView(context, tileConfig);
                    // The card corner radius is applied only when the view is first built. Reuse
                    // goes through cell.UpdateCellView with the new configuration before the
                    // payload update.
                    isTeamHomeTile.CellViewCornerRadius = StyleManager.CornerRadius.CardView;
                    cell.CellView = isTeamHomeTile;
                }
                else
                    cell.UpdateCellView(cell.CellView, tileConfig);

                (cell.CellView as MatchEventListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MatchEventMinuteListItem:
                var matchEventMinuteConfig = (MatchEventMinuteTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new MatchEventMinuteListItemTileView(context, matchEventMinuteConfig));

                (cell.CellView as MatchEventMinuteListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.VersionListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The version tile is only created; no model data is pushed into it here.
                listItemCellView = cell.CellView ?? (cell.CellView = new AboutTileView(context, tileConfig));

                break;
            case TileIdentifier.MomListItem:
                var momTileConfig = (MomListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new MomListItemTileView(context, momTileConfig));

                (cell.CellView as MomListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MatchInfo:
                var matchInfoConfig = (MatchInfoTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new MatchInfoTileView(context, matchInfoConfig));

                (cell.CellView as MatchInfoTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.WeatherListItem:
                var weatherTileConfig = (WeatherTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new WeatherListItemTileView(context, weatherTileConfig));

                (cell.CellView as WeatherListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.SimpleButton:
                // Extras is cast to both ListItemTileConfiguration and
                // SimpleButtonTileConfiguration, so both hard casts must succeed for this branch
                // to run. The button's text and style are re-read from the configuration on every
                // call.
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                var simpleButtonConfig = (SimpleButtonTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new SimpleButtonTileView(context, simpleButtonConfig));
                (cell.CellView as SimpleButtonTileView).Update(simpleButtonConfig.ButtonConfiguration.Info.Text, simpleButtonConfig.ButtonConfiguration.Style);

                (cell.CellView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(tileModel);
                break;
            case TileIdentifier.DualButton:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;

                DualButtonTileConfiguration dualButtonConfig = (DualButtonTileConfiguration)tileModel.Extras;
                // Both buttons' text and style come from the two items of ButtonConfigurations and
                // are reapplied on every call.
                listItemCellView = cell.CellView ?? (cell.CellView = new DualButtonTileView(context, dualButtonConfig));
                (cell.CellView as DualButtonTileView).Update(dualButtonConfig.ButtonConfigurations.Item1.Info.Text, dualButtonConfig.ButtonConfigurations.Item1.Style, dualButtonConfig.ButtonConfigurations.Item2.Info.Text, dualButtonConfig.ButtonConfigurations.Item2.Style);

                (cell.CellView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(tileModel);
                break;
            case TileIdentifier.NTeamPlayerStatistics:
                var nTeamTileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new NTeamPlayerStatisticsTileView(context, nTeamTileConfig));

                (cell.CellView as NTeamPlayerStatisticsTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.MatchTeamCardPerson:
                var teamCardPersonConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new MatchTeamCardPersonTileView(context, teamCardPersonConfig));

                (cell.CellView as MatchTeamCardPersonTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedPersonActivityItem:
                var personActivityItemConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedPersonActivityTileView(context, personActivityItemConfig));

                (cell.CellView as FeedPersonActivityTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedPersonActivityNoItems:
                var personActivityItemNoItemsConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedPersonActivityNoItemsTileView(context, personActivityItemNoItemsConfig));

                (cell.CellView as FeedPersonActivityNoItemsTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.HOActivityListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new HOActivityTileView(context, tileConfig));

                (cell.CellView as HOActivityTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.HOEditActivityTaskListItem:
                var editActivityConfig = (HOEditActivityTaskTileConfiguration)tileModel.Extras;
                // The HO activity and edit-task views build once and refresh from Payload.
                listItemCellView = cell.CellView ?? (cell.CellView = new HOEditActivityTaskTileView(context, editActivityConfig));

                (cell.CellView as HOEditActivityTaskTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.TeamBoardMessageListItem:
                var tiemBoardMessageConfig = (TeamBoardMessageTileConfiguration)tileModel.Extras;
                // A new board message view gets its configuration through the constructor, and a
                // reused one through cell.UpdateCellView. Both then take the payload.
                if (cell.CellView is null)
                {
                    cell.CellView = new HOTeamBoardMessageTileView(context, tiemBoardMessageConfig);
                }
                else
                    cell.UpdateCellView(cell.CellView, tiemBoardMessageConfig);

                (cell.CellView as HOTeamBoardMessageTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.SponsorListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The sponsor configuration is read as ListItemTileConfiguration and cast to
                // SponsorTileConfiguration for the constructor. After creation nothing is updated.
                listItemCellView = cell.CellView ?? (cell.CellView = new SponsorListItemTileView(context, (SponsorTileConfiguration)tileConfig));
                break;
            case TileIdentifier.CommentStreamDummyInputListItem:
                var commentStreamDummyInputconfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new CommentStreamDummyInputTileView(context, commentStreamDummyInputconfig));
                break;
            case TileIdentifier.CommentStreamCommentListItem:
                var commentStreamCommentconfig = (CommentStreamCommentTileConfiguration)tileModel.Extras;
                // Same reuse rule as the board message: constructor on first use,
                // cell.UpdateCellView on reuse, then the payload.
                if (cell.CellView is null)
                {
                    cell.CellView = new CommentStreamCommentTileView(context, commentStreamCommentconfig);
                }
                else
                    cell.UpdateCellView(cell.CellView, commentStreamCommentconfig);
                (cell.CellView as CommentStreamCommentTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedFavoriteMatchListItemTileView:
                var feedFavoriteMatchConfig = (ListItemTileConfiguration)tileModel.Extras;
                // The feed identifiers use a plain ListItemTileConfiguration. Some views take the
                // whole tileModel and others only Payload.
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedFavoriteMatchListItemTileView(context, feedFavoriteMatchConfig));

                (cell.CellView as FeedFavoriteMatchListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.FeedFavoriteRelatedContentListItemTileView:
                var feedFavoriteRelatedContentConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedFavoriteRelatedContentListItemTileView(context, feedFavoriteRelatedContentConfig));

                (cell.CellView as FeedFavoriteRelatedContentListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.FeedBirthdaysListItemTileView:
                var feedBirthdaysConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedBirthdaysListItem(context, feedBirthdaysConfig));

                (cell.CellView as FeedBirthdaysListItem).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedDelighterListItemTileView:
                var feedDelighterMatchConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedDelighterListItemTileView(context, feedDelighterMatchConfig));

                (cell.CellView as FeedDelighterListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedNationalTeamMatchListItemTileView:
                var feedNationalTeamMatchConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedNationalTeamMatchListItemTileView(context, feedNationalTeamMatchConfig));

                (cell.CellView as FeedNationalTeamMatchListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.FeedTaskListItemTileView:
                var feedTaskConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedTaskListItemTileView(context, feedTaskConfig));

                (cell.CellView as FeedTaskListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedNewsListItem:
                var feedNewsConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedNewsItemTileView(context, feedNewsConfig));

                (cell.CellView as FeedNewsItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ListItemImageView:
                var listItemImageViewConfig = (ListItemImageTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemImageTileView(context, listItemImageViewConfig));

                (cell.CellView as ListItemImageTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.FeedLiveMatch:
                var testConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new FeedLiveMatchTileView(context, testConfig));

                (cell.CellView as FeedLiveMatchTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.CheckboxListItem:
                tileConfig = (ListItemCheckboxTileConfiguration)tileModel.Extras;
                // The checkbox configuration is passed again to UpdateTile on every call,
                // alongside Payload, so a reused view sees the current configuration without
                // Configuration being reassigned.
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemCheckboxTileView(context, (ListItemCheckboxTileConfiguration)tileConfig));

                (cell.CellView as ListItemCheckboxTileView).UpdateTile(tileModel.Payload, (ListItemCheckboxTileConfiguration)tileConfig);
                break;
            case TileIdentifier.MultipleCheckboxesListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemMultipleCheckboxesTileView(context, tileConfig));

                (cell.CellView as ListItemMultipleCheckboxesTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.DetailsListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemDetailsTileView(context, tileConfig));

                (cell.CellView as ListItemDetailsTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.DateRangeListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new ListItemDateRangeTileView(context, tileConfig));

                (cell.CellView as ListItemDateRangeTileView).Update(tileModel.Payload);
                break;
            case TileIdentifier.UserMenuMainItemTileView:
                // Built through Create so this cell matches a directly created tile. The view then
                // receives Payload.
                listItemCellView = cell.CellView ?? (cell.CellView = Create(context, tileModel));

                (cell.CellView as UserMenuMainItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.UserMenuAllItemsTileView:
                // Constructed directly with the same arguments Create uses: Title plus the
                // configuration.
                listItemCellView = cell.CellView ?? (cell.CellView = new UserMenuAllItemsTileView(context, tileModel.Title, (ListItemTileConfiguration)tileModel.Extras));

                (cell.CellView as UserMenuAllItemsTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.IconMenuListItem:
                listItemCellView = cell.CellView ?? (cell.CellView = new IconMenuTileView(context, tileModel.Title, (ListItemTileConfiguration)tileModel.Extras));

                (cell.CellView as IconMenuTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ThreadMessage:
                listItemCellView = cell.CellView ?? (cell.CellView = new ThreadMessageTileView(context, (ThreadMessageTileConfiguration)tileModel.Extras));

                (cell.CellView as ThreadMessageTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.ThreadMessageInput:
                listItemCellView = cell.CellView ?? (cell.CellView = new ThreadMessageInputTileView(context, (ListItemTileConfiguration)tileModel.Extras));

                (cell.CellView as ThreadMessageInputTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.GoogleAds:
                listItemCellView = cell.CellView ?? (cell.CellView = new GoogleAdsListItemTileView(context, (GoogleAdsListItemTileConfiguration)tileModel.Extras));

                (cell.CellView as GoogleAdsListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.RefereeDialogListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new RefereeDialogListItemTileView(context, tileConfig));

                (cell.CellView as RefereeDialogListItemTileView).UpdateTile(tileModel);
                break;
            case TileIdentifier.PageNotificationListItem:
                listItemCellView = cell.CellView ?? (cell.CellView = new PageNotificationListItemTileView(context, (ListItemTileConfiguration)tileModel.Extras));

                (cell.CellView as PageNotificationListItemTileView).UpdateTile(tileModel.Payload);
                break;
            case TileIdentifier.PlayerMatchListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PlayerMatchTileView(context, tileConfig));

                // Two payload model types are accepted. Any other payload type, including null,
                // leaves the view as it was.
                if (tileModel.Payload is PlayerMatchModel playerMatch)
                    (cell.CellView as PlayerMatchTileView).Update(playerMatch);
                else if (tileModel.Payload is PlayerNationalMatchModel playerNationalMatch)
                    (cell.CellView as PlayerMatchTileView).Update(playerNationalMatch);
                break;
            case TileIdentifier.PlayerMatchTotalListItem:
                tileConfig = (ListItemTileConfiguration)tileModel.Extras;
                listItemCellView = cell.CellView ?? (cell.CellView = new PlayerMatchTotalTileView(context, tileConfig));

                // Same payload handling as PlayerMatchListItem, applied to the totals view.
                if (tileModel.Payload is PlayerMatchModel totalPlayerMatch)
                    (cell.CellView as PlayerMatchTotalTileView).Update(totalPlayerMatch);
                else if (tileModel.Payload is PlayerNationalMatchModel totalPlayerNationalMatch)
                    (cell.CellView as PlayerMatchTotalTileView).Update(totalPlayerNationalMatch);
                break;
            // These header identifiers do nothing in the switch. Any existing cell view is left
            // untouched, and so is an empty cell, which also happens for identifiers not listed at
            // all.
            case TileIdentifier.PassportPageHeader:
            case TileIdentifier.PersonPageHeader:
            case TileIdentifier.PoolPageHeader:
            case TileIdentifier.SlimPageHeader:
            case TileIdentifier.TagCloudPageHeader:
            case TileIdentifier.TeamStatisticsHeader:
            case TileIdentifier.DynamicHeader:
                break;
        }

        (cell.CellView as TileViewBase)?.UpdateSupplementaryText(tileModel.SupplementaryText);

        // The supplementary text update just above runs for every identifier whose view is a
        // TileViewBase. The steps below apply only when the model is a ListItemModel and the view
        // is a ListItemTileView.
        if (itemModel is not null)
        {
            if (cell.CellView is ListItemTileView listItemCell)
            {
                // A per-item ShowVisualClickEffect overrides the configuration. When it is null,
                // the configuration's value is used, which may itself be null if Configuration is
                // null.
                if (itemModel.ShowVisualClickEffect is not null)
                    listItemCell.UpdateTouchDownVisualEffect(itemModel.ShowVisualClickEffect);
                else
                    listItemCell.UpdateTouchDownVisualEffect(listItemCell.Configuration?.ShowVisualClickEffect);

                // The content background is set only when the item specifies one. Otherwise no
                // call is made and the view's current content background stays as it is.
                if (itemModel.TileContentBackgroundColor is not null)
                {
                    listItemCell.UpdateContentBackgroundColor(itemModel.TileContentBackgroundColor);
                }

                // The selection state and section header are refreshed on every call, so a
                // recycled view reflects the current item.
                listItemCell.UpdateListSelectable(itemModel);
                listItemCell.UpdateSectionHeaderIfNeeded(itemModel);

                // Visibility is updated whenever a broker exists. The expandable content itself is
                // pushed only in the Expanded state, so a collapsed item keeps whatever content
                // the view already has.
                if (itemModel.ExpandableContentBroker is not null)
                {
                    listItemCell.UpdateExpandableContentVisibility(itemModel);

                    if (itemModel.ExpandableContentBroker.ExpandableState is ExpandableState.Expanded)
                    {
                        listItemCell.UpdateExpandableContent(itemModel.ExpandableContentBroker.Content);
                    }
                }
            }
        }
    }

    #endregion

    #region UpdateTile

    /// <summary>
    /// Refreshes an existing view without creating one, for six identifiers: SimpleButton,
    /// DualButton, the two user menu tiles, TwoColumnTableListItem and InfoBoxTileView. Any other
    /// identifier gets only the trailing ListItemModel steps. The tileView must already be of the
    /// type its branch casts to, or the as cast yields null.
    /// </summary>
    public static void UpdateTile(ViewGroup tileView, TileModel model)
    {
        ListItemAccessoryConfiguration[] listItemLeftAccessories = null;
        // The right accessories feed the untitled TwoColumnTableListItem path below.
        ListItemAccessoryConfiguration[] listItemRightAccessories = null;

        if (model is ListItemModel listItemModelAccessories)
        {
            listItemLeftAccessories = listItemModelAccessories.LeftAccessories;
            listItemRightAccessories = listItemModelAccessories.RightAccessories;
        }

        switch (model.CellIdentifier.ToEnum<TileIdentifier>())
        {
            case TileIdentifier.SimpleButton:
                // The as casts here skip the button update when Extras has another type, whereas
                // UpdateCell's hard cast would throw.
                var simpleButtonModel = model.Extras as TALTENEX.Fodbold.BLL.ControlConfiguration.SimpleButtonTileConfiguration;
                if (simpleButtonModel is not null)
                {
                    (tileView as SimpleButtonTileView).Update(simpleButtonModel.ButtonConfiguration.Info.Text, simpleButtonModel.ButtonConfiguration.Style);
                }

                (tileView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(model);
                break;
            case TileIdentifier.DualButton:
                var dualButtonModel = model.Extras as TALTENEX.Fodbold.BLL.ControlConfiguration.DualButtonTileConfiguration;
                if (dualButtonModel is not null)
                {
                    (tileView as DualButtonTileView).Update(dualButtonModel.ButtonConfigurations.Item1.Info.Text, dualButtonModel.ButtonConfigurations.Item1.Style, dualButtonModel.ButtonConfigurations.Item2.Info.Text, dualButtonModel.ButtonConfigurations.Item2.Style);
                }

                (tileView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(model);
                break;
            case TileIdentifier.UserMenuMainItemTileView:
                (tileView as UserMenuMainItemTileView).UpdateTile(model.Payload);
                break;
            case TileIdentifier.UserMenuAllItemsTileView:
                (tileView as UserMenuAllItemsTileView).UpdateTile(model.Payload);
                break;
            case TileIdentifier.TwoColumnTableListItem:
                // With a visible title, Configuration is reassigned from Extras as a
                // ListItemTileConfiguration and Title, Subtitle and Payload are pushed. Unlike
                // UpdateCell, the text rows are not refilled here.
                if (StringExtensions.HasVisibleCharacters(model.Title))
                {
                    (tileView as ListItemTwoColumnTableTileView).With(x =>
                    {
                        x.Configuration = (ListItemTileConfiguration)model.Extras;

                        if (model is not null)
                        {
                            x.UpdateTile(model.Title, model.Subtitle, model.Payload);
                        }
                    });
                }
                else
                    (tileView as ListItemTwoColumnTableTileView).UpdateTile(model.Payload, listItemRightAccessories);
                break;
            case TileIdentifier.InfoBoxTileView:
                (tileView as InfoBoxTileView).UpdateTile(model.Title, (InfoBoxTileConfiguration)model.Extras, model.Payload);
                break;
        }

        // These trailing steps cover the button group, the activity indicator and selection state.
        // They do not include the click effect, content background, section header or expandable
        // handling that UpdateCell applies.
        if (model is ListItemModel modelV)
        {
            (tileView as ListItemTileView)?.BottomAnchoredButtonGroup?.Update(modelV.IndexPath);
            (tileView as ListItemTileView)?.UpdateActivityIndicatorIfNeeded(modelV);
            (tileView as ListItemTileView)?.UpdateListSelectable(modelV);
        }
    }

    #endregion
}
