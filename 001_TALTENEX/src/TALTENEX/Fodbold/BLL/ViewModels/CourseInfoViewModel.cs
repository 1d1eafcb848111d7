/*
 * Builds a two-row detail list for one course: a location tile made from the course's location
 * fields, with a map callback, and a settlement tile that gets the whole course. The constructor
 * registers the view model and stores the course. InitForm must then be called to fill
 * FlatListItems, and because it reads Course members the course passed in must not be null. A
 * nested CourseDate type formats a from/to pair of day-month-year strings and falls back to the
 * raw text when parsing fails.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System.Linq;
using ReactiveUI;
using System.Reactive;
using TALTENEX.Fodbold.BLL.Helper;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CourseInfoViewModel : ViewModelBase
    {
        #region Properties	
        public CourseDTO Course { get; private set; }
        #endregion

        public CourseInfoViewModel (CourseDTO course)
        {
            #region Default Data
            ViewModelProvider.Instance.Set(RuntimeID, this);

            Course = course;
            #endregion

            AnalyticsTrackingSegment = TrackingAppSegment.KU;
        }

        public void InitForm ()
        {
            // Holds zero, one or two detail lines; with none, the location tile shows only the
            // location name.
            var locationAddressRows = new List<AlreTor.BLL.DataSet.TextRow>();
            if (Course.LocationAddress.HasVisibleCharacters())
            {
                locationAddressRows.Add(new AlreTor.BLL.DataSet.TextRow(Course.LocationAddress));
            }

            // The postal line is added only when both the zip code text and the city have visible
            // characters, so a city without a zip code is left out entirely.
            if (Course.LocationZipCode.ToString().HasVisibleCharacters() && Course.LocationCity.HasVisibleCharacters())
            {
                locationAddressRows.Add(new AlreTor.BLL.DataSet.TextRow($"{Course.LocationZipCode} {Course.LocationCity}"));
            }

            var location = new Model.ListItemModel()
            {
                CellIdentifier = TileIdentifier.LocationListItem.ToString(),
                ShowVisualClickEffect = false,                                                     
                Title = Course.LocationName,
                TextDetails = locationAddressRows.ToArray(),
                TileConfiguration = LocationListItemTileConfiguration.Create(Course.LocationName, Course.LocationAddress, Course.LocationCity, Course.LocationZipCode.ToString(), (x) => {
                    // Tapping the location passes the tile's value to RequestMap; the lambda
                    // captures this view model.
                    RequestMap(x);
                          
                })
            };

            (location.TileConfiguration as LocationListItemTileConfiguration).CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo;

            // The settlement tile receives the whole CourseDTO rather than preformatted text.
            var courseDateSettlement = new CourseInfoListItemTileConfiguration(TileIdentifier.CourseSettlement)
            {
                CourseDTO = Course                  
            };

            var courseSettlement = new Model.ListItemModel()
            {
                CellIdentifier = TileIdentifier.CourseSettlement.ToString(),
                TileConfiguration = courseDateSettlement
            };

            // Assigns a fresh list, so calling InitForm again rebuilds the same two rows instead
            // of appending to the old ones.
            FlatListItems = new List<Model.ListItemModel>()
            {
                location,
                courseSettlement
            };
        }

        public class CourseDate
        {
            private string _dateFrom;
            public string DateFrom
            {
                get { return _dateFrom; }
                set
                {
                     _dateFrom = value;                  
                }
            }

            private string _dateTo;
            public string DateTo 
            {
                get { return _dateTo; }
                set
                {
                    _dateTo = value;
                }
            }

            /// <summary>
            /// With an end date, each part is parsed and reformatted on its own (short form for the
            /// start, full form for the end) and written back into DateFrom and DateTo before the
            /// two are joined with a dash; a part that fails to parse keeps its text. Without an
            /// end date, only the start is formatted, and text that cannot be parsed is returned
            /// unchanged.
            /// </summary>
            public string DisplayDate ()
            {
                if (DateTo.HasVisibleCharacters())
                {
                    try
                    {
                        DateFrom = DateHelper.GetCourseSettlementhDateStringShort(ParseDateFromService(DateFrom));
                    }
                    catch
                    {

                    }
                    try
                    {
                        DateTo = DateHelper.GetCourseSettlementhDateString(ParseDateFromService(DateTo));
                    }
                    catch
                    {

                    }
                    return $"{DateFrom} - {DateTo}";
                }
                else
                {
                    try
                    {
                        return DateHelper.GetCourseSettlementhDateString(ParseDateFromService(DateFrom));
                    }
                    catch
                    {
                        return DateFrom;
                    }
                }
            }

            public string TimeFrom { get; set; }

            public string TimeTo { get; set; }

            /// <summary>
            /// Accepts only the exact day-month-year pattern with dash separators, read with the
            /// invariant culture; any other shape makes ParseExact throw, which DisplayDate
            /// catches.
            /// </summary>
            private DateTime ParseDateFromService (string date)
            {
                var dateFormat = "dd'-'MM'-'yyyy";
                var d = System.Globalization.CultureInfo.InvariantCulture;
                return DateTime.ParseExact(date, dateFormat, d);
            }
        }
    }
}
