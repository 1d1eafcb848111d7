using System;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;

namespace AlreTor.BLL.ControlConfiguration
{
    /// <summary>
    /// Items and look of a menu control shown as a tab bar. ItemClicked receives the tapped item;
    /// the expansion heights extend the bar's background above and below it.
    /// </summary>
    public class SSMenuControlTabBarConfiguration
    {
        public SSMenuControlItemModel[] ItemModels { get; set; }

        public Action<SSMenuControlItemModel> ItemClicked { get; set; }

        public ColorInfo BarBackgroundColor { get; set; }

        public int TopExpansionHeight { get; set; }

        public int BottomExpansionHeight { get; set; }

        public SSMenuControlTabBarConfiguration(params SSMenuControlItemModel[] itemModels)
        {
            ItemModels = itemModels;
        }
    }
}
