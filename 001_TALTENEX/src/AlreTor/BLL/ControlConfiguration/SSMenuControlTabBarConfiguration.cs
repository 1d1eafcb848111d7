using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using System;

namespace AlreTor.BLL.ControlConfiguration
{
    /// <summary>
    /// Tab bar items for a menu control. ItemClicked receives the tapped item; the expansion heights
    /// extend the bar's background above and below it.
    /// </summary>
    public class SSMenuControlTabBarConfiguration
    {
        public SSMenuControlItemModel[] ItemModels { get; set; }

        public Action<SSMenuControlItemModel> ItemClicked { get; set; }

        public ColorInfo BarBackgroundColor { get; set; }

        public float TopExpansionHeight { get; set; }

        public float BottomExpansionHeight { get; set; }

        public SSMenuControlTabBarConfiguration(params SSMenuControlItemModel[] itemModels)
        {
            ItemModels = itemModels;
        }
    }
}
