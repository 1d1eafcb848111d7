/*
 * Builds the header for the page that edits one team member group. The header has three tiles: a
 * dynamic header with the club logo and summary text, a two-tab bar, and a grey content header. On
 * the first resume, InitPageHeaderItems builds this list and stores it in PageHeaderItems. Later
 * calls keep the existing list. The summary shows the group name and the team name, or only the
 * team name when the group is null, as it is when the groups list's empty-state button opens this
 * page.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.MenuControl;
using static System.AppPageManager;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;

public class HOEditTeamMemberGroupViewModel : HOViewModelBase
{
    #region Properties
    private TeamMemberGroupModel _teamMemberGroup;

    public TeamMemberGroupModel TeamMemberGroup
    {
        get { return this._teamMemberGroup; }
        set { this.RaiseAndSetIfChanged(ref _teamMemberGroup, value); }
    }

    public HOTeamDTO HOTeam { get; private set; }

    /// <summary>
    /// A new array is returned on each read. Array order sets each tab's index path in
    /// InitPageHeaderItems, so "Indstillinger" is index 0 and "Spillere" is index 1.
    /// </summary>
    public (string Title, string ImageResource)[] Tabs
    {
        get
        {
            return new (string Title, string ImageResource)[]
            {
                ("Indstillinger", "Privacy_80"),
                ("Spillere", "AddRemovePerson_80")
            };
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// teamMemberGroup may be null. hoTeam must not be null, because InitPageHeaderItems and
    /// GetHeaderSummary read its fields without a check.
    /// </summary>
    public HOEditTeamMemberGroupViewModel(TeamMemberGroupModel teamMemberGroup, HOTeamDTO hoTeam)
    {
        this.TeamMemberGroup = teamMemberGroup;
        this.HOTeam = hoTeam;
        this.ViewTitle = "Spillergruppe";
        this.AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }
    #endregion

    #region Methods
    public override void OnAssociatedViewResume(bool firstResume)
    {
        if (firstResume)
        {
            // The header is built before base.OnAssociatedViewResume runs, so PageHeaderItems is
            // already set when the base class handles the resume.
            InitPageHeaderItems();
        }

        base.OnAssociatedViewResume(firstResume);
    }

    protected override void InitPageHeaderItems()
    {
        // Once PageHeaderItems is set, this method does nothing more. Calling it again never
        // duplicates tiles or replaces the tab bar.
        if (this.PageHeaderItems != null)
            return;

        var headerList = new List<TileModel>();

        var headerConfiguration = new DynamicHeaderConfiguration()
        {
            TopImage = new AlreTor.BLL.Media.ImageReference(this.HOTeam.ClubLogoUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
            Title = this.ViewTitle,
            TextRows = GetHeaderSummary()
        };

        headerList.Add(new TileModel()
        {
            CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
            Extras = headerConfiguration
        });

        var tabBarConfiguration = new TabBarConfiguration();
        var items = new List<SSMenuControlItemModel>();
        // The loop index i becomes the item's index path. This ties each menu item to its position
        // in Tabs.
        for (int i = 0; i < this.Tabs.Length; ++i)
        {
            var tab = this.Tabs[i];
            var title = tab.Title;
            var imageName = tab.ImageResource;
            items.Add(
                new SSMenuControlItemModel()
                .SetIndexPath(i)
                .SetIcon(new AlreTor.BLL.Media.ImageReference(imageName, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                .SetTitle(title)
                .SetTitleFont(Lib.AppResources.GetTabBarFont())
                .SetVerticalSpacing(5)
                .SetItemClicked(item =>
                {
                    // ItemClicked is read when the click happens, not when the item is built. A
                    // handler assigned to tabBarConfiguration after this method runs is therefore
                    // the one invoked.
                    tabBarConfiguration.ItemClicked.Invoke(item);
                }));
        }

        tabBarConfiguration.ItemModels = items.ToArray();

        headerList.Add(new TileModel()
        {
            CellIdentifier = TileIdentifier.TabBar.ToString(),
            Extras = tabBarConfiguration
        });

        headerList.Add(new TileModel()
        {
            CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
        });

        this.PageHeaderItems = headerList;
    }

    public List<TextRow> GetHeaderSummary()
    {
        // For group "A" on team "B", the result is two rows, "A" then "B". With a null group it is
        // one row, "B". A null name becomes an empty row instead of being skipped.
        if (this.TeamMemberGroup == null)
        {
            return new List<TextRow>()
            {
                new TextRow(this.HOTeam.Name ?? "" , (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)
            };
        }
        else
        {
            return new List<TextRow>()
            {
                new TextRow(this.TeamMemberGroup.Name ?? "" , (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo),
                new TextRow(this.HOTeam.Name ?? "" , (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)
            };
        }
    }
    #endregion
}
