/*
 * Owns the referee's list of dialog threads that the child tab pages display. It registers itself
 * in ViewModelProvider under its RuntimeID so those children can find it. It also subscribes to
 * the "RefereeDialogListIsDirty" bus message to learn when a reload is needed. GetDialogList
 * fetches the local person's threads and clears the dirty flag on success. When the view starts,
 * it builds the page header once: a person header with a create-dialog button, a tab bar with one
 * tab per TabFlag, and a content header.
 */
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels.RefereeDialog
{
    public class RefereeDialogListViewModel : ViewModelBase
    {
        /// <summary>
        /// The order of values in TabFlags, not this enum's order, sets each tab's index.
        /// </summary>
        public enum TabFlag
        {
            All,
            Unreads,
        }

        List<ThreadModel> _dialogList;
        public List<ThreadModel> DialogList
        {
            get => _dialogList;
            private set => this.RaiseAndSetIfChanged(ref _dialogList, value);
        }

        public List<TabFlag> TabFlags;

        /// <summary>
        /// Each read builds a new command, so callers execute the instance they just got rather
        /// than keeping one to observe.
        /// </summary>
        public ReactiveCommand<Unit, List<ThreadModel>> GetDialogList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(_ => GetDialogsImpl());
            }
        }

        public RefereeDialogListViewModel()
        {
            TabFlags = new List<TabFlag> { TabFlag.All, TabFlag.Unreads };

            // Registration happens in the constructor so that child pages constructed later with
            // this RuntimeID can look this instance up.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            // The subscription is kept in valueObservables. A true message only sets IsDirty; the
            // reload itself happens when a child page resumes.
            valueObservables.Add(
                RxMessageBus
                    .Listen<bool>("RefereeDialogListIsDirty")
                    .Subscribe(x =>
                    {
                        IsDirty = x;
                    })
            );
        }

        /// <summary>
        /// Fetches threads for the local person and stores them in DialogList. If the call throws,
        /// only IsBusy is reset: DialogList and IsDirty keep their previous values. The method then
        /// returns the earlier list, which is null if no fetch has succeeded yet.
        /// </summary>
        private async Task<List<ThreadModel>> GetDialogsImpl()
        {
            try
            {
                IsBusy = true;

                var list = await ServiceAPI.Communication.GetThreadList(
                    AuthorizationUtils.LocalPerson.ID
                );

                IsBusy = false;

                // A null or empty response is replaced with a new empty list, so a successful
                // fetch always leaves DialogList non-null.
                DialogList = list.NotNullAndAny() ? list : new List<ThreadModel>();

                IsDirty = false;
            }
            catch
            {
                IsBusy = false;
            }

            return DialogList;
        }

        protected override void InitPageHeaderItems()
        {
            // The header is built only once per instance; later view starts reuse the existing
            // items.
            if (PageHeaderItems != null)
            {
                return;
            }

            var items = new List<TileModel>();
            // A single icon button whose action opens the dialog page with no thread, which
            // creates a new dialog.
            var buttonGroup = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration[]
                {
                    new ButtonConfiguration()
                        .SetText(TXT.Get("referee_dialog_create"))
                        .SetIdentifier("create_dialog_btn")
                        .SetIconBundleResource("Pencil_80")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() => GoToCreateDialog()),
                }
            );

            items.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.PersonPageHeader.ToString(),
                    Extras = new PersonPageHeaderConfiguration()
                    {
                        Person = AuthorizationUtils.LocalPerson,
                        ImageUrl = AuthorizationUtils.LocalUser.ProfileImage,
                        Title = TXT.Get("referee_dialogs_title"),
                        ChildControlConfigurations = new List<AlreTor.BLL.ControlConfiguration.IControlConfiguration>()
                        {
                            buttonGroup,
                        },
                    },
                }
            );

            var tabBarConfiguration = new TabBarConfiguration();
            var tabBarItemModels = new List<SSMenuControlItemModel>();
            // SetIndexPath reads tabIndex when each model is built, so with the default flags All
            // gets 0 and Unreads gets 1. The counter still advances for a flag with no case.
            var tabIndex = 0;
            TabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.All:
                        tabBarItemModels.Add(
                            new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(
                                    new ImageReference(
                                        "ic_unread_36pt",
                                        ImageReference.ReferenceType.EmbeddedResource
                                    )
                                )
                                .SetTitle(TXT.Get("all"))
                                .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                .SetVerticalSpacing(5)
                                .SetItemClicked(item =>
                                {
                                    // ItemClicked is read at click time, not build time, so a
                                    // handler assigned to the configuration after this method
                                    // still receives the click.
                                    tabBarConfiguration.ItemClicked.Invoke(item);
                                })
                        );
                        break;
                    case TabFlag.Unreads:
                        tabBarItemModels.Add(
                            new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(
                                    new ImageReference(
                                        "ic_email_unread_48pt",
                                        ImageReference.ReferenceType.EmbeddedResource
                                    )
                                )
                                .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
                                .SetTitle(TXT.Get("message_center_unread_plural"))
                                .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                .SetVerticalSpacing(5)
                                .SetItemClicked(item =>
                                {
                                    tabBarConfiguration.ItemClicked.Invoke(item);
                                })
                        );
                        break;
                }
                tabIndex++;
            });
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

            items.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.TabBar.ToString(),
                    Extras = tabBarConfiguration,
                }
            );

            // The last header tile has no Extras, only a gray background.
            items.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                }
            );

            PageHeaderItems = items;
        }

        /// <summary>
        /// The header is built before the await. The self-hosted YouTube frame base URL is
        /// initialized only if it has not been set already.
        /// </summary>
        public override async void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            InitPageHeaderItems();

            //Initialize self-hosting youtube iframe
            if (!YouTubeVideoUtils.HasSelfHostedYouTubeVideoFrameBaseUrl)
            {
                await YouTubeVideoUtils.InitializeSelfHostedYouTubeVideoFrameBaseUrl();
            }
        }

        /// <summary>
        /// The request carries no thread payload, unlike the one the child page sends for an
        /// existing thread.
        /// </summary>
        void GoToCreateDialog()
        {
            RequestPage(new PageRequest("RefereeDialogPage"));
        }
    }
}
