using System;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>One button of the app's navigation bar: its icon and what a tap does.</summary>
    public class NavBarButtonInfo
    {
        public NavBarButton Button { get; }
        public Action ClickAction { get; set; }
        public bool IsNavigationMessageIcon { get; set; }
        public string Identifier { get; set; }

        public NavBarButtonInfo(NavBarButton button, Action clickAction)
        {
            Button = button;
            ClickAction = clickAction;
        }
    }
}
