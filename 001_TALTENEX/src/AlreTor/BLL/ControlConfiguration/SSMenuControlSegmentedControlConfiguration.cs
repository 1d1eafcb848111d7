/*
 * Holds the item models for a segmented control, passed as a params array, plus an optional
 * IndexClicked callback that receives an int.
 */
using AlreTor.BLL.MenuControl;
using System;

namespace AlreTor.BLL.ControlConfiguration
{
    public class SSMenuControlSegmentedControlConfiguration
    {
        public SSMenuControlItemModel[] ItemModels { get; set; }

        public Action<int> IndexClicked { get; set; }

        public SSMenuControlSegmentedControlConfiguration(params SSMenuControlItemModel[] itemModels)
        {
            ItemModels = itemModels;
        }
    }
}
