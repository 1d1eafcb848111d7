/*
 * Builds the main menu and the club search. GetMenuItems fetches the local user's menu, groups it
 * into titled categories of styled tiles and publishes them through MenuItems. GetSearchItems
 * sends search text to the club service and publishes the matches through SearchItems. Each
 * command runs its Impl method and returns the same list it assigns. Message-bus subscriptions
 * made in the constructor mark the menu dirty after a login, a logout or a profile-image change,
 * and reset navigation tracking whenever a page navigation is reported.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service;
using ReactiveUI;
using System;
using System.Threading.Tasks;
using AlreTor.BLL;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Linq;
using System.Threading;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MainMenuViewModel : ViewModelBase
    {
        private List<DataItem> _menuItems;
        public List<DataItem> MenuItems
        {
            get => _menuItems;
            set => this.RaiseAndSetIfChanged(ref _menuItems, value);
        }

        private List<ClubDTO> _searchItems;
        public List<ClubDTO> SearchItems
        {
            get => _searchItems;
            set => this.RaiseAndSetIfChanged(ref _searchItems, value);
        }

        private bool? _hideSpinner;
        public bool? HideSpinner
        {
            get => _hideSpinner;
            set => this.RaiseAndSetIfChanged(ref _hideSpinner, value);
        }

        private string _pageInstanceId;

        /// <summary>
        /// Consumed by the next forward navigation event: while it is true,
        /// CurrentNavigationIdentifier survives that event, and the flag is reset to false either
        /// way.
        /// </summary>
        public bool IsNavigatingForward { get; set; }

        public string? CurrentNavigationIdentifier { get; set; }

        public ReactiveCommand<Unit, List<DataItem>> GetMenuItems { get; private set; }

        public ReactiveCommand<string, List<ClubDTO>> GetSearchItems { get; private set; }
        
        /// <summary>
        /// The ObserveOn calls capture SynchronizationContext.Current when the constructor runs, so
        /// the login, logout and profile-image handlers run on whatever context built this
        /// instance.
        /// </summary>
        public MainMenuViewModel()
        {
            GetMenuItems = ReactiveCommand.CreateFromTask<List<DataItem>>(_ => GetMenuItemsImpl());

            GetSearchItems = ReactiveCommand.CreateFromTask<string, List<ClubDTO>>(async (searchText) => await GetSearchItemsImpl(searchText));

            valueObservables.AddMany(
                new IDisposable[]
                {
                    RxMessageBus.Listen<NavigationDirection>("DidNavigatePage")
                        .Subscribe(x =>
                        {
                            // Forward keeps the identifier only if IsNavigatingForward was set
                            // beforehand, while Backward always clears it; both reset the flag, so
                            // one setting covers one navigation.
                            switch (x)
                            {
                                case NavigationDirection.Forward:
                                    {
                                        if (!IsNavigatingForward)
                                            CurrentNavigationIdentifier = null;

                                        IsNavigatingForward = false;

                                        break;
                                    }

                                case NavigationDirection.Backward:
                                    {
                                        CurrentNavigationIdentifier = null;
                                        IsNavigatingForward = false;

                                        break;
                                    }
                            }
                        }),

                    RxMessageBus.Listen<bool>("LocalUser_LoggedIn")
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(x =>
                        {
                            IsDirty = true;
                        }),

                    RxMessageBus.Listen<bool>("LocalUser_LoggedOut")
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(x =>
                        {
                            IsDirty = true;
                            // Logout also empties the published menu at once rather than waiting
                            // for the next fetch.
                            MenuItems = new List<DataItem>();
                        }),

                    RxMessageBus.Listen<bool>("ProfileImageIsDirty")
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(x =>
                        {
                            IsDirty = true;
                        })
                });
        }

        /// <summary>
        /// Produces one DataItem per category whose Data is an array of tile DataItems. An empty
        /// response shows a toast, publishes an empty list and leaves IsDirty true; an exception
        /// returns null and leaves MenuItems unchanged.
        /// </summary>
        private async Task<List<DataItem>> GetMenuItemsImpl()
        {
            try
            {
                IsBusy = true;
                var menu = await MenuAPI.GetMenuList(AuthorizationUtils.LocalUser.UserID);
                IsBusy = false;

                if (menu.Data.NullOrEmpty())
                {
                    RxInteraction.Command.ShowToast("Menuen kunne ikke hentes.");

                    MenuItems = new List<DataItem>();
                    IsDirty = true;
                    return MenuItems;
                }

                var items = new List<DataItem>();

                // Groups are sorted by the CategoryPriority of each group's first item, and tiles
                // keep the service order within a group: categories A and B with priorities 2 and
                // 1 come out as B, then A.
                menu.Data
                    .GroupBy(x => x.CategoryId)
                    .OrderBy(x => x.First().CategoryPriority)
                    ?.ForEach(x =>
                {
                    var dtos = x.ToList();
                    var groupName = dtos.First().CategoryName;
                    var menuItems = new List<DataItem>();

                    dtos.ForEach(y =>
                    {
                        // A null IconName falls back to a built-in icon, and a badge appears only
                        // for a positive BadgeCount. The accessibility label adds the category
                        // name unless the item name already contains it, ignoring case: in group
                        // Kampe, Mine kampe stays as it is, while Resultater becomes Kampe,
                        // Resultater.
                        var item = MenuUtils.ItemTemplate.RoundedSquare.WhiteItem()
                            .SetTitle(y.Name)
                            .SetIcon(new ImageReference(y.IconName ?? "MO_DummyIcon_80", ImageReference.ReferenceType.EmbeddedResource, "MO_DummyIcon_80"))
                            .SetBadgeValue(y.BadgeCount.HasPositiveValue() ? y.BadgeCount.Value.ToString() : null)
                            .SetBadgeHorizontalAdjustment(15.UIDimension())
                            .SetData(y)
                            .SetAccessibilityInfo(y.Name.Contains(groupName, StringComparison.OrdinalIgnoreCase) ? y.Name : $"{groupName}, {y.Name}");

                        if (y.IsNew)
                            item.SetIconLabel("Nyhed", StyleManager.AppColor.White.ColorInfo, StyleManager.AppColor.TaltenexRed.ColorInfo);

                        if (y.IsBeta)
                            item.SetIconLabel("Beta", StyleManager.AppColor.White.ColorInfo, StyleManager.AppColor.TaltenexRed.ColorInfo);

                        menuItems.Add(new DataItem { NavigationIdentifier = MenuUtils.GetNavigationIdentifier(y.Id, y.PageName), Data = item });
                    });

                    items.Add(new DataItem
                    {
                        Title = groupName,
                        Data = menuItems.ToArray()
                    });
                });

                // Numbers each category and stamps every tile with (tile, category), so the second
                // tile of the first category gets SetIndexPath(1, 0).
                for (var i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    item.Index = i;

                    var categoryItems = (DataItem[])item.Data;

                    if (categoryItems.NotNullAndAny())
                    {
                        for (var j = 0; j < categoryItems.Length; j++)
                            ((AlreTor.BLL.MenuControl.SSMenuControlItemModel)categoryItems[j].Data).SetIndexPath(j, i);
                    }
                }

                MenuItems = items;
                IsDirty = false;
                return MenuItems;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Null or empty text returns null before any analytics or service call. Otherwise the
        /// analytics parameters are replaced by the single Search value before SearchClub is
        /// tracked. An exception returns an empty list without touching SearchItems.
        /// </summary>
        private async Task<List<ClubDTO>> GetSearchItemsImpl(string searchText)
        {
            try
            {
                if (searchText.NullOrEmpty())
                    return null;

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("Search", searchText);
                TrackAnalyticsEvent("SearchClub", AnalyticsTrackingParameters);

                var result = await ServiceAPI.Club.GetClubSearch(searchText);
                // Setting true and then null pulses the property: RaiseAndSetIfChanged only
                // notifies on a change, so going back to null lets the next search raise true
                // again. The pulse happens before the parse check, so it fires for unparsed
                // results too.
                HideSpinner = true;
                HideSpinner = null;

                if (result.Parsed)
                    SearchItems = result.List;
                else
                    SearchItems = new List<ClubDTO>();

                return SearchItems;
            }
            catch
            {
                return new List<ClubDTO>();
            }
        }
    }
}
