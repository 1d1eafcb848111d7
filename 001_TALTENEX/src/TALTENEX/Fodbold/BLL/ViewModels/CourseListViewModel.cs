/*
 * Loads the courses the current person manages, sections them by start date with month-and-year
 * titles and publishes them as styled list rows, or a single no-data section when the list is
 * empty. GetCourseList is the entry point: its task sets IsBusy around the service call, then
 * wraps and styles the results and hands them to ShowSearchResult, which writes
 * SectionedListItems. InitPageHeaderItems separately builds the page title and summary tiles once.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CourseListViewModel : ViewModelBase
    {
        #region Properties
        public List<CourseDTO> Courses { get; private set; }
        #endregion

        #region Commands
        public ReactiveCommand<Unit, List<List<CourseDTO>>> GetCourseList
        {
            get
            {
                // A new command object is built on every read of this property.
                return ReactiveCommand.CreateFromTask(() => { return GetCourseListImpl(); });
            }
        }
        #endregion

        public CourseListViewModel ()
        {
            #region Default Data
            ViewModelProvider.Instance.Set(RuntimeID, this);
            #endregion

            AnalyticsTrackingSegment = TrackingAppSegment.KU;
        }

        //Show search results
        private void ShowSearchResult (List<List<Model.ListItemModel>> resultItems)
        {
            var items = new List<List<Model.ListItemModel>>();
            // A null or empty result falls through to the placeholder section, so
            // SectionedListItems is always replaced whenever this method runs.
            if (resultItems.NotNullAndAny())
            {
                items.AddRange(resultItems);
            }
            else
            {
                // The Danish placeholder text says there are no courses to show, and it is drawn
                // on the red background colour.
                items.AddRange(Model.ListItemModelFactory.NoDataDescription.SectionedList("Ingen kurser at vise", Styling.StyleManager.AppColor.BackgroundRed.ColorInfo));
            }

            SectionedListItems = items;
        }

        private async Task<List<List<CourseDTO>>> GetCourseListImpl ()
        {
            IsBusy = true;
            // Courses are requested for the app's current person ID; the busy flag covers only
            // this call, not the wrapping and styling below.
            var courses = await ServiceAPI.QRCourse.GetManagerCourseList(Lib.AppResources.GetCurrentPersonID());
            IsBusy = false;
            // A null reply leaves Courses and SectionedListItems as they were, and no placeholder
            // is shown in that case.
            if (courses != null)
            {
                Courses = courses;
                // Courses are wrapped by their DateFrom member, with DateTime as the key type and
                // section titles formatted as month and year.
                var resultItems = Model.ListItemModelFactory.Wrap(Courses, "DateFrom", TileIdentifier.TextRowListItem,
                    new ListItemTileConfiguration(TileIdentifier.TextRowListItem) { ShowVisualClickEffect = false },
                    new Model.ListItemModelFactory.WrappingDataSource<System.DateTime>(Model.ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                // Every wrapped item in every section gets its own styling: the course name as
                // title, the number as subtitle, the location on the left, the start time prefixed
                // with "Kl." on the right and the start date in the left-side date view.
                resultItems.Flatten().ForEach(x =>
                {
                    var payload = (CourseDTO)x.Payload;
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
                    {
                        TileBackgroundColor = Styling.StyleManager.AppColor.White.ColorInfo,
                        TitleFontSize = Styling.StyleManager.AppFont.Body.Size,
                        TitleFontWeight = MontserratFontWeight.Bold,
                        SubtitleFontSize = Styling.StyleManager.AppFont.BodySmall.Size,
                        SubtitleFontWeight = MontserratFontWeight.Regular,
                        DateViewTextColor = Styling.StyleManager.AppColor.FootballBlack.ColorInfo,
                        ShowVisualClickEffect = false,
                        RenderLeftSideDateView = true,
                        LeftTextRows = new[]
                       {
                          new AlreTor.BLL.DataSet.TextRow (payload.LocationName)
                          {
                              TextFontWeight = SystemFontWeight.Regular,
                              TextSize = Styling.StyleManager.AppFont.BodySmall.Size,
                              TextColor = Styling.StyleManager.AppColor.DarkGray.ColorInfo
                          }
                       },
                        RightTextRows = new[]
                        {
                           new AlreTor.BLL.DataSet.TextRow ($"Kl. {payload.TimeFrom}")
                           {
                              TextFontWeight = SystemFontWeight.Bold,
                              TextSize = Styling.StyleManager.AppFont.BodySmall.Size,
                              TextColor = Styling.StyleManager.AppColor.DarkGray.ColorInfo
                           }
                        },
                        LeftSideDate = payload.DateFrom,
                    };

                    x.Title = payload.Name;
                    x.Subtitle = payload.Number;

                    //This is the first item in the section
                    if (x.Section.IsFirstItem)
                    {
                        // Only the first item of each section carries the header bar, so each
                        // section title is drawn once.
                        x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            BarColorInfo = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo,                           
                            TextColorInfo = Styling.StyleManager.AppColor.FootballBlack.ColorInfo,
                            Title = x.Section.Title                         
                        };
                    }                   
                });
                ShowSearchResult(resultItems);
            }
            // The command always produces null; the loaded rows reach the view only through
            // SectionedListItems.
            return null;
        }


        protected override void InitPageHeaderItems ()
        {
            // Header tiles are built only once; later calls keep the existing list.
            if (PageHeaderItems != null)
            {
                return;
            }

            var items = new List<Model.TileModel>();
            var viewheader = new PageHeaderConfiguration()
            {
                Title = "Kurser",
                Summary = "Nedenfor listes de kurser/uddannelser, som du er medhjælper eller underviser på.",
                SummaryTextAlignment = TextAlignment.Center
            };
            // The floating header carries the Danish page title and centred summary, and the
            // second tile is a content header on the gray background.
            items.Add(new Model.TileModel() { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = viewheader });
            items.Add(new Model.TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = items;
        }
    }
}
