/*
 * Builds the header tiles for the news composer's image-selection page: a floating page header
 * titled with the news heading and showing centred instructions, followed by a grey content-header
 * tile. The constructor stores the edit flag and then builds the tiles.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;

public class ClubCMSComposerImageParentViewModel : ViewModelBase
{
    bool isEdit;

    public string ImageSelectionTopInfoText =>
        @"Vælg et billede fra biblioteket, eller tag et nyt med kameraet. Anfør en eventuel billedtekst og tryk derefter på pil tilbage for at fortsætte redigering af nyheden.";

    public ClubCMSComposerImageParentViewModel(bool isEdit)
    {
        this.isEdit = isEdit;
        InitPageHeaderItems();
    }

    /// <summary>
    /// Runs the base setup first, then replaces PageHeaderItems with a new two-item list, with the
    /// floating header before the content header.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
        base.InitPageHeaderItems();
        var items = new List<TileModel>();
        var pageHeader = new PageHeaderConfiguration
        {
            Title = "Nyhed",
            Summary = ImageSelectionTopInfoText,
            SummaryTextAlignment = TextAlignment.Center
        };
        items.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
            Extras = pageHeader
        });
        items.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
            CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo
        });
        PageHeaderItems = items;
    }

}
