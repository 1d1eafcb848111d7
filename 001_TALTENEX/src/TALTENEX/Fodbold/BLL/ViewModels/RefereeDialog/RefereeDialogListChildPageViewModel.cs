/*
 * Shows one tab of the referee dialog list as a sectioned list of tiles. The data comes from a
 * shared RefereeDialogListViewModel, looked up in ViewModelProvider by the id passed in. The
 * parent registers itself under that id in its own constructor, so it must exist before this child
 * is created. On each resume the child reloads the parent's list if it is marked dirty, then
 * rebuilds the tiles. Picking a tile opens that thread's dialog page.
 */
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels.RefereeDialog
{
    public class RefereeDialogListChildPageViewModel : ViewModelBase
    {
        public RefereeDialogListViewModel RefereeDialogsVM { get; private set; }

        public bool ShowAllItems { get; private set; }

        public RefereeDialogListChildPageViewModel(
            string underlyingViewModelProviderId,
            bool showAllItems
        )
        {
            // The cast throws if the object stored under this id is not a
            // RefereeDialogListViewModel.
            RefereeDialogsVM = (RefereeDialogListViewModel)ViewModelProvider.Instance.Get(
                underlyingViewModelProviderId
            );
            ShowAllItems = showAllItems;
            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        public override async void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // IsDirty is set from the parent's message-bus subscription. Awaiting the fetch makes
            // RenderTiles below read the refreshed list, not the stale one.
            if (RefereeDialogsVM.IsDirty)
            {
                await RefereeDialogsVM.GetDialogList.Execute().GetAwaiter();
            }

            RenderTiles();
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Only tiles whose payload is a ThreadModel navigate; any other payload is ignored.
            var thread = listItem.Payload as ThreadModel;
            if (thread != null)
            {
                RequestPage(new PageRequest<ThreadModel>("RefereeDialogPage", thread));
            }
        }

        public void RenderTiles()
        {
            // In all mode the parent's list is used as is. In unread mode it is a filtered copy:
            // for example, 5 threads with 2 unread give 2 tiles.
            List<ThreadModel> itemsToAdd = ShowAllItems
                ? RefereeDialogsVM.DialogList
                : RefereeDialogsVM.DialogList.Where(x => x.HasUnreads).ToList();

            // An empty selection shows a single no-data tile whose text depends on the mode, and
            // no sections.
            if (itemsToAdd.NullOrEmpty())
            {
                string noDataText = ShowAllItems
                    ? TXT.Get("referee_dialogs_none_found")
                    : TXT.Get("referee_dialogs_no_unreads");
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(
                    noDataText
                );
                return;
            }
            List<List<ListItemModel>> sectionedListItems = itemsToAdd.Wrap(
                "ActivityStamp",
                TileIdentifier.RefereeDialogListItem,
                new ListItemModelFactory.WrappingDataSource<System.DateTime>(
                    ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear
                )
            );
            // Every tile in every section gets a fresh tile configuration with a click effect,
            // which replaces whatever Extras Wrap assigned.
            sectionedListItems
                .Flatten()
                .ForEach(x =>
                    x.Extras = new ListItemTileConfiguration(
                        TileIdentifier.RefereeDialogListItem
                    )
                    {
                        ShowVisualClickEffect = true,
                    }
                );
            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// Each mode reports its own screen name, so the two tabs are tracked separately.
        /// </summary>
        public override string AnalyticsTrackingScreenName =>
            ShowAllItems ? "RefereeDialogList/All" : "RefereeDialogList/Unread";
    }
}
