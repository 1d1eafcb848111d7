/*
 * Feeds a list of ListItemModel entries to a RecyclerView. Every row uses the same generic
 * ListCellBase, and TileFactory fills in its contents during binding. Each row's view type
 * combines its tile identifier with the number of buttons in its button group, so a recycled
 * holder only goes to rows with a matching button count. The item list can be replaced whole, or
 * kept up to an offset with new items appended. Drag reordering and swipe dismissal arrive through
 * the item-touch-helper interface, and section collapse toggles and long presses go to handlers
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using Java.Lang;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Data;
using AlreTor.BLL.CurrentPlatform.Data.XamarinItemTouchHelper;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppLogic.UI
{
    public class FootballRecyclerViewAdapter : RecyclerViewAdapterBase<ListItemModel>, IItemTouchHelperAdapter
    {
        public Action<IndexPath> OnRowSelected { get; set; }
        public Action<float> ScrolledAction { get; set; }
        public Action ScrollStarted { get; set; }
        public ListContextualActionDelegate ContextualActionDelegate { get; set; }
        public bool CanMoveRows { get; set; }
        public bool UserInteractionEnabled { get; set; } = true;
        public Action<int> OnSectionHeaderCollapseToggled { get; set; }
        private bool _scrolling = false;

        /// <summary>
        /// Used to peek at a adjacent tiles
        /// </summary>
        public int PeekingLeft { get; set; }
        /// <summary>
        /// Used to peek at a adjacent tiles
        /// </summary>
        public int PeekingRight { get; set; }
        
        /// <summary>
        /// Only read in OnCreateViewHolder, and only when PeekingLeft or PeekingRight is positive.
        /// </summary>
        public int ViewHolderWidth { get; set; } = LP.MatchParent;

        public FootballRecyclerViewAdapter() : base(new List<ListItemModel>())
        { }

        /// <summary>
        /// A null list counts as empty, so RecyclerView sees zero rows instead of a null reference.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (Items == null) { return 0; }

                return Items.Count;
            }
        }

        /// <summary>
        /// Rows with no list, no item or no cell identifier all report 0. Otherwise the value
        /// starts as the tile identifier's enum value and may be replaced by an extended id when a
        /// button group has buttons.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            // Counts down from int.MaxValue. For example, tile id 5 with 2 buttons gives
            // 2147483647 - 7 = 2147483640, while the same tile with 3 buttons gives 2147483639, so
            // each button count gets its own view type.
            static int ExtendedTileId(int tileId, int i) => int.MaxValue - (tileId + i);

            if(Items == null) { return 0; }
            var listItem = Items[position];
            if (listItem == null || listItem.CellIdentifier == null) { return 0; }

            var tileId = (int)listItem.CellIdentifier.ToEnum<TileIdentifier>(true);

            //Detect view type by number of actions/contact buttons on item
            if (listItem.TileConfiguration is ContactPersonListItemTileConfiguration personConfig && personConfig.ContactButtonGroup != null && personConfig.ContactButtonGroup.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, personConfig.ContactButtonGroup.ButtonConfigurations.Length);
            }
            else if (listItem.TileConfiguration is LocationListItemTileConfiguration locationConfig && locationConfig.ActionButtonGroup != null && locationConfig.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, locationConfig.ActionButtonGroup.ButtonConfigurations.Length);
            }
            else if(listItem.TileConfiguration is UnionListItemTileConfiguration unionConfig && unionConfig.ActionButtonGroup != null && unionConfig.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, unionConfig.ActionButtonGroup.ButtonConfigurations.Length);
            }
            else if(listItem.TileConfiguration is SearchFormListItemTileConfiguration searchFormConfig && searchFormConfig.ActionButtonGroup != null && searchFormConfig.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, searchFormConfig.ActionButtonGroup.ButtonConfigurations.Length);
            }
            else if(listItem.TileConfiguration is FormListItemTileConfiguration formConfig && formConfig.ActionButtonGroup != null && formConfig.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, formConfig.ActionButtonGroup.ButtonConfigurations.Length);
            }
            else if(listItem.TileConfiguration is ListItemTileConfiguration config && config.BottomAnchoredButtonGroupConfiguration != null && config.BottomAnchoredButtonGroupConfiguration.ButtonConfigurations.NotNullAndAny())
            {
                tileId = ExtendedTileId(tileId, config.BottomAnchoredButtonGroupConfiguration.ButtonConfigurations.Length);
            }
            
            // The branches above are tried in order and only the first match changes tileId. A
            // group that is null or has no buttons leaves the plain enum value.
            return tileId;
        }

        /// <summary>
        /// viewType is not consulted. Every holder starts as an empty ListCellBase wired to this
        /// adapter's click and long-press handlers, and the tile content is built later by
        /// TileFactory in OnBindViewHolder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var itemType = Identifier;
            var cell = new ListCellBase(new SSConstraintLayout(parent.Context!), OnClick, OnLongPress);

            if (PeekingLeft > 0 || PeekingRight > 0)
            {
                // Narrows the cell so neighbouring tiles stay partly visible. For example,
                // ViewHolderWidth 1000 with PeekingLeft 40 and PeekingRight 60 gives a 900-wide
                // cell.
                cell.MainView.SetRelativeLayoutParameters(ViewHolderWidth - PeekingLeft - PeekingRight, LP.MatchParent);
            }
            return cell;
        }

        /// <summary>
        /// The cast to ListCellBase holds because OnCreateViewHolder only creates that type. A null
        /// item skips the TileFactory update.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var id = Identifier;
            
            var listviewHolder = (ListCellBase)holder;
            var item = Items[position];
            
            if (item != null)
            {
                TileFactory.UpdateCell(listviewHolder.MainView.Context!, listviewHolder, item);
            }
            // Reassigned on every bind, so a recycled holder forwards toggles to this adapter's
            // handler, which is read when the toggle happens.
            listviewHolder.OnSectionHeaderCollapseToggled = (index) => { OnSectionHeaderCollapseToggled?.Invoke(index); };
        }

        #region Updating
        public void UpdateItems(List<ListItemModel> listItems)
        {
            Items = listItems;
        }

        public void UpdateItems(List<List<ListItemModel>> listItems)
        {
        }

        /// <summary>
        /// Keeps the first offset items and appends the new ones. For example, 10 existing items,
        /// offset 4 and 3 new items give a 7-item list. Offset must lie between 0 and Items.Count
        /// or the range slice throws.
        /// </summary>
        public void UpdateItems(List<ListItemModel> listItems, int offset)
        {
            var existing = Items.ToArray()[0..offset];
            var flatList = new List<ListItemModel>();
            
            flatList.AddRange(existing);
            flatList.AddRange(listItems);
            
            Items = flatList;
        }

        public void UpdateItems(List<List<ListItemModel>> listItems, IndexPath offset)
        {
        }
        #endregion
        
        /// <summary>The adapter's long press on a row (its position).</summary>
        public event EventHandler<int> ItemLongPressed
        {
            add => ItemLongClick += value;
            remove => ItemLongClick -= value;
        }

        #region Recyclerview

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            // A move between rows with different view types is refused, so rows only swap with
            // rows of the same tile and button count. Returning false leaves the list unchanged.
            if (GetItemViewType(fromPosition) != GetItemViewType(toPosition)) { return false; }

            Items.MoveItem(fromPosition, toPosition);

            NotifyItemMoved(fromPosition, toPosition);
            return true;
        }

        /// <summary>
        /// direction is not used. The row is removed from Items and RecyclerView is notified, so
        /// later positions shift up by one.
        /// </summary>
        public void OnItemDismiss(int position, HorizontalDirection direction)
        {
            Items.Remove(Items.ElementAt(position));
            NotifyItemRemoved(position);
        }
        #endregion

        /// <summary>
        /// RecyclerView calls this when a holder with transient state cannot be recycled normally.
        /// Returning true, which every path here does, including a throw during logging, tells it
        /// to recycle the holder anyway.
        /// </summary>
        public override bool OnFailedToRecycleView(global::Java.Lang.Object holder)
        {
            try
            {
                if (holder is ListCellBase castViewHolder)
                {
                    if (castViewHolder.CellView != null)
                    {
                        SSLogger.Log($"OnFailedToRecycleView called for cell with list item type: {castViewHolder.CellView.GetType().Name}");
                    }
                    else
                    {
                        SSLogger.Log($"OnFailedToRecycleView called for cell with list item of null");
                    }

                    if (castViewHolder.CellView is UserMenuAllItemsTileView)
                    {
                        return true;
                    }
                }
                else
                {
                    SSLogger.Log($"OnFailedToRecycleView called for view holder of type: {holder.GetType().Name}");
                }
            }
            catch { }

            return true;
        }
    }
}
