/*
 * Builds the header area of a course page: a header tile with the course name and number, a tab
 * bar, and a gray content header tile. The tab bar gets one item per entry in _tabFlags, in list
 * order, and each item's index path is its position in that list. InitPageHeaderItems builds these
 * only once and does nothing if PageHeaderItems is already set. Tab clicks are forwarded to
 * tabBarConfiguration.ItemClicked.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CourseViewModel : ViewModelBase
    {
        /// <summary>
        /// Tab order comes from _tabFlags, not from these enum values.
        /// </summary>
        public enum TabFlag
        {
            Members,
            Info,
            Scan
        }

        /// <summary>
        /// The order of this list sets both tab order and index paths: Members 0, Info 1, Scan 2.
        /// TabBarNumItems reports its count.
        /// </summary>
        private readonly List<TabFlag> _tabFlags = new(3) { TabFlag.Members, TabFlag.Info, TabFlag.Scan };

        public int TabBarNumItems
        {
            get
            {
                return _tabFlags.Count;
            }
        }
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseDTO Course { get; private set; }
        public CourseViewModel(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseDTO course)
        {
            
            Course = course;

            // Registers the instance under RuntimeID with ViewModelProvider.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TALTENEX.Fodbold.BLL.TrackingAppSegment.KU;
        }

        protected override void InitPageHeaderItems()
        {
            // Makes repeated calls harmless, because the items are built only once.
            if (PageHeaderItems is not null)
            {
                return;
            }

            var itemsList = new List<TileModel>();

            // A null course number becomes an empty summary.
            var courseHeaderConfiguration = new CoursePageHeaderConfiguration
            {
                Title = Course.Name,
                Summary = Course.Number ?? "",
                SummaryTextAlignment = TextAlignment.Center,
                Course = Course,
            };

            // Uses the MatchPageHeader cell identifier, with the course header configuration as
            // Extras.
            itemsList.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.MatchPageHeader.ToString(),
                Extras = courseHeaderConfiguration
            });

            // Created before the items so that each click lambda captures this instance.
            var tabBarConfiguration = new TabBarConfiguration();

            var tabBarItemModels = new List<SSMenuControlItemModel>();
            // Raised after every flag, so each item's index path equals its position in _tabFlags.
            int tabIndex = 0;

            _tabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.Members:
                        tabBarItemModels.Add(new SSMenuControlItemModel()
                            .SetIndexPath(tabIndex)
                            .SetIcon(new ImageReference("MO_Calendar_80", ImageReference.ReferenceType.EmbeddedResource))
                            .SetTitle("Kursister")
                            .SetTitleFont(TALTENEX.Fodbold.BLL.Lib.AppResources.GetTabBarFont())
                            .SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                // ItemClicked is read when the tab is clicked, so a handler set on
                                // tabBarConfiguration after this method returns still receives
                                // clicks.
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            })
                        );
                        break;
                    case TabFlag.Info:
                        tabBarItemModels.Add(new SSMenuControlItemModel()
                            .SetIndexPath(tabIndex)
                            .SetIcon(new ImageReference("MO_Info_80", ImageReference.ReferenceType.EmbeddedResource))
                            .SetTitle("Kursusinfo")
                            .SetTitleFont(TALTENEX.Fodbold.BLL.Lib.AppResources.GetTabBarFont())
                            .SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            })
                        );
                        break;
                    case TabFlag.Scan:
                        tabBarItemModels.Add(new SSMenuControlItemModel()
                            .SetIndexPath(tabIndex)
                            .SetIcon(new ImageReference("Camera_80", ImageReference.ReferenceType.EmbeddedResource))
                            .SetTitle("Scan")
                            .SetTitleFont(TALTENEX.Fodbold.BLL.Lib.AppResources.GetTabBarFont())
                            .SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            })
                        );
                        break;
                    // A flag with no case adds no item but still advances tabIndex, which leaves a
                    // gap in the index paths.
                    default:
                        break;
                }

                tabIndex++;
            });
            // Copies the models into an array once all flags are processed.
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

            itemsList.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            // This tile has no Extras, only a background color.
            itemsList.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            // Once this is set, later calls return at the guard.
            PageHeaderItems = itemsList;
        }
    }
}
