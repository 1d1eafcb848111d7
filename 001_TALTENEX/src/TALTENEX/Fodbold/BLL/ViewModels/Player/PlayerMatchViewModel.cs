/*
 * Page model for a player's match views: it titles the page, asks the service whether the
 * logged-in person is a national player and builds the page header from that answer. It registers
 * itself with ViewModelProvider under its RuntimeID, which is how the national match list finds it
 * to hand back PlayerNationalMatchTotal and to ask for scrolling. The header gets a tab bar built
 * from Tabs only when IsNationalPlayer is true at the moment InitPageHeaderItems runs. The two
 * dynamic buttons report clicks through SymbolClicked and ShareClicked, which observers watch for
 * the value true.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.Player
{
    public class PlayerMatchViewModel : ViewModelBase
    {
        #region Init

        public PlayerMatchViewModel() : base()
        {
            // Registration happens in the constructor so a child view model created with this
            // RuntimeID can fetch this instance.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);
            this.ViewTitle = "Mine kampe";

            // The check runs without being awaited, so IsNationalPlayer starts false and changes
            // only once the service replies.
            this.GetIsNationalPlayer.Execute().Subscribe();
        }

        #endregion

        #region SubVM's, Commands and Properties

        private bool _isNationalPlayer;
        public bool IsNationalPlayer
        {
            get => _isNationalPlayer;
            set => this.RaiseAndSetIfChanged(ref _isNationalPlayer, value);
        }


        private PlayerMatchModel _playerMatchTotal;
        public PlayerMatchModel PlayerMatchTotal
        {
            get => _playerMatchTotal;
            set => this.RaiseAndSetIfChanged(ref _playerMatchTotal, value);
        }

        private PlayerNationalMatchModel _playerNationalMatchTotal;
        public PlayerNationalMatchModel PlayerNationalMatchTotal
        {
            get => _playerNationalMatchTotal;
            set => this.RaiseAndSetIfChanged(ref _playerNationalMatchTotal, value);
        }

        private bool? _symbolClicked;
        public bool? SymbolClicked
        {
            get => _symbolClicked;
            set => this.RaiseAndSetIfChanged(ref _symbolClicked, value);
        }

        private bool? _shareClicked;
        public bool? ShareClicked
        {
            get => _shareClicked;
            set => this.RaiseAndSetIfChanged(ref _shareClicked, value);
        }

        public ReactiveCommand<Unit, bool> GetIsNationalPlayer
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async _ => await this.GetIsNationalPlayerImpl());
            }
        }
        private async Task<bool> GetIsNationalPlayerImpl()
        {
            this.IsBusy = true;
            this.IsNationalPlayer = await ServiceAPI.Player.GetIsNationalPlayer(AuthorizationUtils.LocalPerson.ID);
            this.IsBusy = false;

            return this.IsNationalPlayer;
        }
        #endregion

        #region Init UI

        protected override void InitPageHeaderItems()
        {
            // The header is built once; later calls keep it, along with whatever IsNationalPlayer
            // held when it was built.
            if (this.PageHeaderItems != null)
            {
                return;
            }

            var header = new List<TileModel>();

            var dynamicHeaderConfig = new DynamicHeaderConfiguration
            {
                TopImage = new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                Title = this.ViewTitle
            };

            //Add Dynamic Header
            header.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = dynamicHeaderConfig
            });

            if (this.IsNationalPlayer)
            {
                //Add Tab Bar
                var tabBarConfig = new TabBarConfiguration();

                var tabBarItems = new List<SSMenuControlItemModel>();
                // Each tab's index path is its position in Tabs, so index 0 is the Kampe tab and
                // index 1 the Landskampe tab.
                for (int i = 0; i < Tabs.Length; i++)
                {
                    var tabData = this.Tabs[i];

                    var title = tabData.title;
                    var iconName = tabData.icon;

                    var menuControlItem = new SSMenuControlItemModel()
                                          .SetIndexPath(i)
                                          .SetIcon(new(iconName, ImageReference.ReferenceType.EmbeddedResource))
                                          .SetTitle(title)
                                          .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                          .SetVerticalSpacing(5)
                                          .SetItemClicked((item) =>
                                          {
                                              // The lambda reads tabBarConfig.ItemClicked at click
                                              // time, not when the item is built, so a handler set
                                              // on the config later still receives the click.
                                              tabBarConfig.ItemClicked(item);
                                          });

                    tabBarItems.Add(menuControlItem);
                }

                tabBarConfig.ItemModels = tabBarItems.ToArray();

                header.Add(new TileModel
                {
                    CellIdentifier = TileIdentifier.TabBar.ToString(),
                    Extras = tabBarConfig
                });
            }

            // The content header is always added last, after the optional tab bar.
            header.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            this.PageHeaderItems = header;
        }

        /// <summary>
        /// A new array is built on each read; the order of entries decides each tab's index.
        /// </summary>
        private (string title, string icon)[] Tabs => new[]
        {
            (title: "Kampe", icon: "MO_Calendar_80"),
            (title: "Landskampe", icon: "Club_80"),
        };

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            return new()
            {
                new DynamicButtonGroupModel
                {
                    Buttons = new()
                    {
                        new DynamicButtonModel
                        {
                            Title = "Symbolforklaring",
                            Icon = "Info_80",
                            Action = () =>
                            {
                                // Setting true then null raises two change notifications, so every
                                // click is seen; RaiseAndSetIfChanged stays silent when the same
                                // value is set again, so a repeated true alone would not notify.
                                SymbolClicked = true;
                                SymbolClicked = null;
                            }
                        },
                        new DynamicButtonModel
                        {
                            Title = "Del søgeresultat",
                            Icon = "ic_share_36pt",
                            Action = () =>
                            {
                                // Same true-then-null pulse as the symbol button, so repeated
                                // share clicks each notify.
                                ShareClicked = true;
                                ShareClicked = null;
                            }
                        }
                    }
                }
            };
        }
        #endregion

        /// <summary>
        /// Public so the national list's filter OnExpand handler can ask this page to scroll its
        /// content to the top.
        /// </summary>
        public void CallScrollContentToTop()
        {
            RequestScrollContentToTop(true);
        }
    }
}
