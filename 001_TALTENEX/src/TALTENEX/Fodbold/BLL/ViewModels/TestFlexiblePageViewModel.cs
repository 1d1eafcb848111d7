/*
 * Builds a slim red page header when its view starts. The header is a white-titled slim header
 * tile with no space below it, followed by a red content header tile. After the header is
 * published, the data-publishing step runs. Everything is rebuilt on each start.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TestFlexiblePageViewModel : ViewModelBase
    {
        public TestFlexiblePageViewModel() // ctor
        {
            
        }
        
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            // Runs after the base start logic, so these header tiles replace whatever the base set
            // up.
            InitPageHeaderItems();
        }

        protected override void InitPageHeaderItems()
        {
            var items = new List<TileModel>
            {
                new()
                {
                    // SpaceBelow = 0 places the red content header directly under the title tile,
                    // with no gap between them.
                    CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                    Extras = new SlimPageHeaderConfiguration
                    {
                        Title = TXT.MyFootball, 
                        TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                        SpaceBelow = 0f
                    }
                },
                new()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                }
            };
            PageHeaderItems = items;
            // Runs only after PageHeaderItems is set, so the data step runs with the header
            // already in place.
            PublishData();
        }

        #region Data publishing

        void PublishData()
        {
        }
        #endregion
    }
}
