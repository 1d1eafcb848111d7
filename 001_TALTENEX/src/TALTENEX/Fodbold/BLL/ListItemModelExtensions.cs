/*
 * Prepares list item models for display and compares them. Grouping styles go onto each model and
 * onto its tile configuration, cast to ListItemTileConfiguration, so the two stay alike. The
 * expandable-content helpers build on each other: content is stored only when enabled, and pushed
 * to the view only once stored.
 */
using System.Collections.Generic;
using System.Linq;

using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;

using AlreTor.BLL;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL
{
    public static class ListItemModelExtensions
    {
        #region Methods

        public static void SetCellGroupStyles(this List<ListItemModel> list)
        {
            if (list.NullOrEmpty())
            {
                return;
            }

            // A lone item forms no group, so its style is None and its top padding is cleared.
            if (list.Count == 1)
            {
                (list[0].TileConfiguration as ListItemTileConfiguration).With(x =>
                {
                    x.CellGroupStyle = CellGroupStyle.None;
                    x.CellGroupStyleTopPadding = null;
                });

                list[0].CellGroupStyle = CellGroupStyle.None;
                list[0].CellGroupStyleTopPadding = null;
            }
            else
            {
                // With two or more items, every item starts as Middle, then the first becomes Top
                // with padding 5 and the last becomes Bottom. Three items therefore give Top,
                // Middle, Bottom.
                list.ForEach(x =>
                {
                    (x.TileConfiguration as ListItemTileConfiguration).CellGroupStyle = CellGroupStyle.Middle;
                    x.CellGroupStyle = CellGroupStyle.Middle;
                });

                list[0].With(x =>
                {
                    (x.TileConfiguration as ListItemTileConfiguration).CellGroupStyle = CellGroupStyle.Top;
                    (x.TileConfiguration as ListItemTileConfiguration).CellGroupStyleTopPadding = 5;
                    x.CellGroupStyle = CellGroupStyle.Top;
                    x.CellGroupStyleTopPadding = 5;
                });

                list[list.Count - 1].With(x =>
                {
                    (x.TileConfiguration as ListItemTileConfiguration).CellGroupStyle = CellGroupStyle.Bottom;
                    x.CellGroupStyle = CellGroupStyle.Bottom;
                });
            }
        }

        public static List<PickerSheetListItemModel> WithNotChosenItem(this List<PickerSheetListItemModel> list)
        {
            // The shared NotChosenItem goes first, followed by the original items. The input list
            // itself is not changed.
            var notChosenItem = new List<PickerSheetListItemModel>() { PickerSheetListItemModel.NotChosenItem };
            notChosenItem.AddRange(list);
            return notChosenItem;
        }

        public static List<PickerSheetListItemModel> WithNotChosenItem(this List<PickerSheetListItemModel> list, object payload)
        {
            var temp = new List<PickerSheetListItemModel>();
            // Same as the overload above, but the not-chosen entry also carries the given payload.
            var notChosenItem = PickerSheetListItemModel.NotChosenItem;
            notChosenItem.Payload = payload;
            temp.Add(notChosenItem);
            temp.AddRange(list);
            return temp;
        }

        public static bool Match(this List<ListItemModel> list1, List<ListItemModel> list2)
        {
            // Two nulls match and one null does not. Otherwise the counts must agree and each
            // payload must equal its counterpart at the same index under !=.
            if (list1 == null && list2 == null)
            {
                return true;
            }
            else if (list1 == null && list2 != null)
            {
                return false;
            }
            else if (list2 == null && list1 != null)
            {
                return false;
            }

            if (list1.Count() != list2.Count())
            {
                return false;
            }

            var allItemsMatches = true;

            var counter = 0;
            // Stops at the first mismatch. For example, lists whose payloads differ only at index
            // 1 return false after two checks.
            foreach (var item in list1)
            {
                var item2 = list2[counter];
                if (item.Payload != item2.Payload)
                {
                    allItemsMatches = false;
                    break;
                }
                counter++;
            }

            return allItemsMatches;
        }

        public static WebContent[] GetWebContents(this List<ListItemModel> listItemModels)
        {
            // Only models whose payload is a WebContent are kept, in list order. If none match,
            // null is returned rather than an empty array.
            var items = listItemModels.Where(x => x.Payload is WebContent).Select(x => x.Payload).ToArray();
            if (items.NotNullAndAny())
            {
                var webContents = new List<WebContent>();
                items.ForEach(x => webContents.Add((WebContent)x));
                return webContents.ToArray();
            }

            return null;
        }

        public static WebContent[] GetWebContents(this List<List<ListItemModel>> listItemModels)
        {
            // Flattens the nested lists, then applies the single-list version, including its null
            // result when nothing matches.
            return listItemModels.Flatten().GetWebContents();
        }

        public static bool IsExpandableContentEnabled(this ListItemModel listItemModel)
        {
            // Enablement needs a ListItemTileConfiguration with an expandable configuration, plus
            // a broker. Any missing piece gives false rather than an exception.
            return (listItemModel.TileConfiguration as ListItemTileConfiguration) is ListItemTileConfiguration tileConfig
                && tileConfig.ExpandableContentConfiguration != null
                && listItemModel.ExpandableContentBroker != null;
        }

        public static bool HasExpandableContent(this ListItemModel listItemModel)
        {
            // Enablement is checked first so the broker is known to be non-null before its Content
            // is read.
            return listItemModel.IsExpandableContentEnabled() && listItemModel.ExpandableContentBroker.Content != null;
        }

        public static void SetExpandableContent(this ListItemModel listItemModel, object content)
        {
            if (listItemModel.IsExpandableContentEnabled())
            {
                listItemModel.ExpandableContentBroker.Content = content;
            }
        }

        public static void PublishExpandableContent(this ListItemModel listItemModel)
        {
            // Pushes the stored content to the broker's view. Nothing is sent when no content was
            // set.
            if (listItemModel.HasExpandableContent())
            {
                listItemModel.ExpandableContentBroker.UpdateView(listItemModel.ExpandableContentBroker.Content);
            }
        }

        #endregion
    }
}
