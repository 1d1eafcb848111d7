/*
 * Sandbox view model that builds a fixed page header stack: a floating header with a centred title
 * and summary, a tab bar with one tab per Tabs entry, and a gray content header tile. The stack is
 * built once, on the first resume, before the base resume handling runs.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using System.Collections.Generic;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.Sandbox.ContentTopFormListItemTest
{
    // TEST ********************************************************************

    public class CtafTestViewModel : ViewModelBase
    {
        #region Declarations
        /// <summary>
        /// Each entry pairs a tab title with an embedded icon resource name; a new array is
        /// produced on every read.
        /// </summary>
        private (string, string)[] Tabs => new (string, string)[]
        {
            ( "Tab 1", "MO_DummyIcon_80" ),
            ( "Tab 2", "MO_DummyIcon_80" )
        };

        #endregion


        #region Initializations

        public CtafTestViewModel()
        {
            
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            if ( firstResume )
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            // This guard keeps the header from being rebuilt once PageHeaderItems is set.
            if ( PageHeaderItems != null )
                return;

            List<TileModel> items = new List<TileModel>();

            // Pageheader top
            PageHeaderConfiguration = new PageHeaderConfiguration()
            {
                Title = "CTAF Test",
                Summary = "Tester bare noget stads",
                SummaryTextAlignment =  TextAlignment.Center
            };

            items.Add( new TileModel
            {
                CellIdentifier = "BaseFloatingPageHeader",
                Extras = PageHeaderConfiguration
            } );

            // Tabbar øverst
            TabBarConfiguration tabBarConfig = new TabBarConfiguration();
            List<SSMenuControlItemModel> tabBarItems = new List<SSMenuControlItemModel>();
            // Index path i ties each tab to its position, so "Tab 1" is 0 and "Tab 2" is 1.
            for ( int i = 0; i < Tabs.Length; i++ )
            {
                ( string text, string icon ) = Tabs[i];

                // The click lambda captures tabBarConfig, so clicks reach it even though its
                // ItemModels are assigned after the loop.
                tabBarItems.Add( new SSMenuControlItemModel()
                    .SetIndexPath( i )
                    .SetIcon( new ImageReference( icon, ImageReference.ReferenceType.EmbeddedResource ) )
                    .SetTitle( text )
                    .SetTitleFont( AppResources.GetTabBarFont() )
                    .SetVerticalSpacing( 5 )
                    .SetItemClicked( ( item ) => { tabBarConfig.ItemClicked( item ); } ) );
            }

            tabBarConfig.ItemModels = tabBarItems.ToArray();
            items.Add( new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfig
            } );

            // The final tile carries no Extras, only the cell identifier and background colour.
            items.Add( new TileModel
            {
                CellIdentifier = "ContentViewHeader",
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            } );

            // This is assigned last, so the guard above only trips once the full stack exists.
            PageHeaderItems = items;
        }

        #endregion
    }
}
