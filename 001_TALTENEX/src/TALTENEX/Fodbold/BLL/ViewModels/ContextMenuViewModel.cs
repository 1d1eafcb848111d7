/*
 * Holds the entries of a context menu and selects one of them by index. Each constructor stores
 * the menu view and, optionally, a list of items or a view context, then calls Initialize.
 * Initialize creates SelectItemCommand, makes sure Items exists, adds preset entries for known
 * ViewContext values and sets CanShow from whether any entries exist. Running SelectItemCommand
 * with an index stores that entry in SelectedItem, which raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ContextMenuViewModel : ViewModelBase
    {
        public List<ItemViewModel> Items { get; private set; }

        private readonly IContextMenu menuView;

        private bool canShow;
        /// <summary>
        /// Notifies only when the value changes; Initialize sets it once from whether Items has
        /// entries.
        /// </summary>
        public bool CanShow {
            get
            {
                return canShow;
            }
            set {
                this.RaiseAndSetIfChanged(ref canShow, value);
            }
        }
        
        private ItemViewModel selectedItem;
        /// <summary>
        /// Set through SelectItemCommand, so observers learn which entry was chosen.
        /// </summary>
        public ItemViewModel SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref selectedItem, value);
            }
        }

        public ReactiveCommand<int, Unit> SelectItemCommand { get; private set; }

        public ContextMenuViewModel(IContextMenu menuView)
        {
            this.menuView = menuView;
            Initialize();
        }

        /// <summary>
        /// The passed list is stored, not copied, so later changes to it show in Items.
        /// </summary>
        public ContextMenuViewModel(IContextMenu menuView, List<ItemViewModel> items)
        {
            this.menuView = menuView;
            Items = items;
            Initialize();
        }

        /// <summary>
        /// ViewContext is set before Initialize, which reads it to choose the preset entries.
        /// </summary>
        public ContextMenuViewModel(IContextMenu menuView, ViewContext viewContext)
        {
            this.menuView = menuView;
            ViewContext = viewContext;
            Initialize();
        }

        private void Initialize()
        {
            SelectItemCommand = ReactiveCommand.Create<int, Unit>(SelectItem);

            // A null or empty list is replaced with a new one, so Items is never null after
            // Initialize.
            if (Items.NullOrEmpty())
                Items = new List<ItemViewModel>();

            // Presets are added only when ViewContext holds a ViewContext value; a value with no
            // matching case adds nothing.
            if (ViewContext is ViewContext)
            {
                switch ((ViewContext)ViewContext)
                {
                    case TALTENEX.Fodbold.BLL.ViewContext.UserTeamList:
                        Items.Add(new ItemViewModel() { Title = TXT.Get("add", "team"), Icon = IconType.Add, Index = 0});
                        Items.Add(new ItemViewModel() { Title = TXT.Get("edit"), Icon = IconType.Settings, Index = 1 });
                        Items.Add(new ItemViewModel() { Title = TXT.Get("notifications"), Icon = IconType.Notifications_Outline, Index = 2 });
                        break;
                    case TALTENEX.Fodbold.BLL.ViewContext.UserTeamListExpired:
                        // Same titles and indices as the team list, but disabled and without
                        // icons.
                        Items.Add(new ItemViewModel() { Title = TXT.Get("add", "team"), Index = 0, Enabled = false });
                        Items.Add(new ItemViewModel() { Title = TXT.Get("edit"), Index = 1, Enabled = false });
                        Items.Add(new ItemViewModel() { Title = TXT.Get("notifications"), Index = 2, Enabled = false });
                        break;
                    case TALTENEX.Fodbold.BLL.ViewContext.UserAccountOptions:
                        Items.Add(new ItemViewModel() { Title = "Gå til profilside", Index = 0, Icon = IconType.UserAccount });
                        Items.Add(new ItemViewModel() { Title = "Log ud", Index = 1 });
                        break;
                    case TALTENEX.Fodbold.BLL.ViewContext.GenderSelection:
                        Items.Add(new ItemViewModel() { Title = "Intet valgt", Index = 0 });
                        Items.Add(new ItemViewModel() { Title = "Mand", Index = 1 });
                        Items.Add(new ItemViewModel() { Title = "Kvinde", Index = 2 });
                        break;
                }
            }

            // CanShow is false when no entries exist.
            CanShow = Items.Any();
        }

        private Unit SelectItem(int index)
        {
            // The argument is a position in Items, not an ItemViewModel.Index; an index outside
            // the list throws ArgumentOutOfRangeException.
            SelectedItem = Items[index];
            return System.Reactive.Unit.Default;
        }

        public class ItemViewModel
        {
            public string Identifier { get; set; }
            public int Index { get; set; }
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public string LeftIcon { get; set; }
            public string RightIcon { get; set; }
            /// <summary>
            /// Entries are enabled unless a preset or caller turns this off.
            /// </summary>
            public bool Enabled { get; set; } = true;
            public bool Checked { get; set; }
            public IconType Icon { get; set;}
            public System.Action SelectAction { get; set; }
        }

        public interface IContextMenu
        {
            bool Show();
            void BeginDismiss(Action dismissedAction);
        }
    }
}
