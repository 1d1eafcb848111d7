/*
 * Builds the role-choice screen for a new account. On the first resume of its view it creates one
 * slim header tile and then the six role rows, which are all styled alike. Each row carries its
 * account type's enum name as its navigation identifier. Later resumes only call the base handler,
 * so the header and the rows are built once per view-model instance.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// Menu where a new user picks the account role. Each tile navigates by the name of a
/// CreateTALTENEXAccountType value.
/// </summary>
public class CreateTALTENEXAccountMenuViewModel : ViewModelBase
{
    public CreateTALTENEXAccountMenuViewModel() { }

    public override void OnAssociatedViewResume(bool firstResume)
    {
        // Only the first resume builds the items; a later resume leaves the existing header and
        // rows in place.
        if(firstResume)
            InitPageHeaderItems();

        base.OnAssociatedViewResume(firstResume);
    }

    /// <summary>
    /// Besides the header, this override also fills FlatListItems through BuildMenu, so the role
    /// rows exist only once header initialisation has run.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
        List<TileModel> items = new List<TileModel>();

        items.Add(new TileModel()
        {
            CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
            Extras = new SlimPageHeaderConfiguration()
            {
                Title = ViewTitle,
                Summary = "Klik på den rolle, som passer bedst på dig.",
                TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                TitleFontSize = 32,
                SummaryTextColor = StyleManager.AppColor.White.ColorInfo,
                SpaceBelow = 0
            }
        });

        // The header is assigned before the rows are built, so the two lists are set one after the
        // other within a single call.
        PageHeaderItems = items;

        BuildMenu();
    }

    private void BuildMenu()
    {
        // Local factory that keeps the six rows identical apart from title, target and icon.
        // NavigationIdentifier is the enum member's name, so Coach yields "Coach". The icon string
        // names an embedded resource that is tinted white.
        ListItemModel NewItem(string title, CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType navigation, string icon)
        {
            return new ListItemModel()
            {
                Title = title,
                NavigationIdentifier = navigation.ToString(),
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                ShowChevron = true,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    TileBackgroundColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
                    TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                    TitleFontSize = StyleManager.AppFont.H5.Size,
                    LeftSideImage = new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo),
                    LeftSideImageSize = StyleManager.Dimension.Images.MenuIcon,
                    LeftSideImageLeftMargin = 20,
                }
            };
        }

        // The order here is the order the rows are listed in. Each of the six enum values appears
        // exactly once.
        FlatListItems = new List<ListItemModel>()
        {
            NewItem("Fodboldspiller", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.Player, "StatisticBoard_22"),
            NewItem("Forælder/Kontaktperson", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.ContactPerson, "Star2_22"),
            NewItem("Træner", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.Coach, "fotballer_22"),
            NewItem("Leder", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.Leader, "leader_22"),
            NewItem("Fan", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.Fan, "fan_22"),
            NewItem("Jeg har flere roller", CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType.MultipleRoles, "roles_22")
        };
    }
}
