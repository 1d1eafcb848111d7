/*
 * Fetches lists of matches from the remote service, parses the XML reply into MatchProgram items
 * and can group them into sections by day or by month. One instance acts as the query. A Fetch
 * method sets the service method, adds its request parameters, builds a Request from the
 * instance's service, format, parameters and headers, and runs it. On an XML reply, ParseXml fills
 * ListOutput with one new MatchProgram per MatchProgram element. It then calls CreateDateSections
 * when DateSectionsResolution is not None, and raises completion. The index helpers read
 * ListOutput or the section lists, so they work only after a reply has been parsed.
 */
using TALTENEX.Fodbold.BLL.Helper;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public partial class MatchProgram : BaseDTO
    {
        public int MatchId { get; set; } // <MatchID>int</MatchID>
        public int PoolId { get; set; } // <PoolID>int</PoolID>
        public DateTime MatchDate { get; set; } // <MatchDate>DateTime</MatchDate>
        public string MatchTime { get; set; } // <MatchTime>string</MatchTime>
        public string HomeTeamName { get; set; } // <HomeTeamName>string</HomeTeamName>
        public string HomeTeamLogoUrl { get; set; } // <HomeTeamLogo>string</HomeTeamLogo>
        public string AwayTeamName { get; set; } // <AwayTeamName>string</AwayTeamName>
        public string AwayTeamLogoUrl { get; set; } // <AwayTeamLogo>string</AwayTeamLogo>
        public bool HomeTeamDropped { get; set; } // <HomeTeamDropped>bool</HomeTeamDropped>
        public bool AwayTeamDropped { get; set; } // <AwayTeamDropped>bool</AwayTeamDropped>
        public string StadiumName { get; set; } // <StadiumName>string</StadiumName>
        public int? MatchStateId { get; set; }
        public string MatchStateShort { get; set; } // <MatchStateShort>string</MatchStateShort>
        public int? LiveScoreStatusId { get; set; } // <LiveScoreStatus>int</LiveScoreStatus>
        public bool ShowResult { get; set; } // <ShowResult>bool</ShowResult>
        public string MatchResult { get; set; } // <MatchResult>string</MatchResult>
        public bool IsMatchPlayed { get; set; } // <IsMatchPlayed>bool</IsMatchPlayed>
        public bool HasMatchVideo { get; set; } // <HasMatchVideo>bool</HasMatchVideo>
        public string MatchVideoImgUrl { get; set; } // <MatchVideoImgUrl>string</MatchVideoImgUrl>
        public string LiveScoreImgUrl { get; set; } // <LiveScoreImgUrl>string</LiveScoreImgUrl>
        public string Distance { get; set; } // <Distance>string</Distance>

        public string Latitude;
        public string Longitude;
        public string Days;
        public string SearchDistance;
        public string DivisionGroup;
        public string Gender;
        public string TournamentType;
        public string User;
        public bool IsReloadItem;

        /// <summary>
        /// Each inner list is one section of ListOutput items. The lists are in the same order as
        /// dateSectionsText, which holds the header text for each section.
        /// </summary>
        private List<List<MatchProgram>> dateSections;
        private List<string> dateSectionsText;

        /// <summary>
        /// Must be set through DateSectionsResolution before the reply is parsed. It decides
        /// whether CreateDateSections runs and whether sections split by day or by month.
        /// </summary>
        private DateSectionResolution dateSectionResolution;

        /// <summary>
        /// A new list replaces this on every XML parse. Items that GetSingle could not read are
        /// left out.
        /// </summary>
        public List<MatchProgram> ListOutput { get; private set; }
        public string DisplayText1 { get; set; }
        public string DisplayText2 { get; set; }
        public string DisplayScoreText { get; set; }
        public bool IsFirstInSection { get; set; }
        public bool IsLastInSection { get; set; }
        public int SectionIndex { get; set; }
        public List<List<MatchProgram>> DateSections
        {
            get { return dateSections; }
            set { dateSections = value; }
        }
        public List<string> DateSectionsText { get { return dateSectionsText; } }
        public DateSectionResolution DateSectionsResolution { get { return dateSectionResolution; } set { dateSectionResolution = value; } }

        public MatchProgram()
        {
            // Items built by GetSingle use this constructor too, so each of them also gets IsTest
            // from Config.Test.MatchProgram.
            IsTest = Config.Test.MatchProgram;
        }

        public void FetchNearestMatches()
        {
            // This request adds no parameters of its own, so it sends whatever the instance's
            // parameters already hold.
            serviceMethod = "GetNearestMatches";

            Request rc = new Request(
                this.Service, this.serviceMethod, this.outputFormat, this.outputType,
                this.parameters, this.httpHeaders);
            // The request asks for outputFormat and parsing follows it; a value other than Xml
            // or Json parses nothing and raises neither event.
            rc.OnComplete += (rc_sender, rc_e) =>
            {
                switch (this.outputFormat)
                {
                    case Request.ServiceOutputFormat.Xml:
                        this.ParseXml(rc_e.Result.ToString());
                        break;
                    case Request.ServiceOutputFormat.Json:
                        this.ParseJson(rc_e.Result.ToString());
                        break;
                }
            };
            rc.OnFailure += (rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };
            // Run is called only after both handlers are attached, so neither outcome can be
            // missed.
            rc.Run();
        }

        public void FetchMatchesByMyTeams_(string teamPool, DateTime startDate, DateTime endDate)
        {
            serviceMethod = "GetMyTeamMatches";

            AddRequestParameter(teamPool);
            // Dates are sent as DateTime.Ticks, the count of 100-nanosecond intervals since the
            // start of the DateTime range. Their Kind and time zone are not carried.
            AddRequestParameter(startDate.Ticks);
            AddRequestParameter(endDate.Ticks);

            Request rc = new Request(
                this.Service, this.serviceMethod, this.outputFormat, this.outputType,
                this.parameters, this.httpHeaders);
            rc.OnComplete += (rc_sender, rc_e) =>
            {
                switch (this.outputFormat)
                {
                    case Request.ServiceOutputFormat.Xml:
                        this.ParseXml(rc_e.Result.ToString());
                        break;
                    case Request.ServiceOutputFormat.Json:
                        this.ParseJson(rc_e.Result.ToString());
                        break;
                }
            };
            rc.OnFailure += (rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };
            rc.Run();
        }

        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                // The base ParseXml runs first. The reply is then parsed again into the shared
                // xdoc field.
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);

                // Descendants finds MatchProgram elements at any depth under the
                // namespace-stripped root, in document order. The sections are later built in that
                // same order.
                IEnumerable<XElement> rows = from o in xdoc.Root.StripNameSpaces().Descendants("MatchProgram") select o;
                ListOutput = new List<MatchProgram>();
                if (rows == null)
                {
                    RaiseOnFailure("Parsing error");
                    return;
                }

                foreach (XElement item in rows)
                {
                    MatchProgram mp = GetSingle(item);
                    if (mp != null)
                    {
                        ListOutput.Add(mp);
                    }
                }

                // This inner try catches a failure while building sections, or one thrown by a
                // completion handler. Either is passed to RaiseOnFailure as a parsing error.
                try
                {
                    // If specified compose date list
                    if (dateSectionResolution != DateSectionResolution.None)
                    {
                        CreateDateSections();
                    }

                    RaiseOnComplete();
                }
                catch (Exception ex)
                {
                    RaiseOnFailure(ex, "Parsing error");
                }
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Splits ListOutput into consecutive runs: a new section starts whenever the day, or the
        /// month, differs from the previous item's. Items must already be in date order to get one
        /// section per day or month. Example with days A, A, B: items 0 and 1 form section 0, and
        /// item 0 is first. Item 2 opens section 1, marks item 1 as last in its section, and is
        /// itself first with SectionIndex 1.
        /// </summary>
        private void CreateDateSections()
        {
            // Initialize lists
            dateSections = new List<List<MatchProgram>>();
            dateSectionsText = new List<string>();

            // Iterate over input lists and categorize
            string currentDateSectionName = "0";
            // The start values "0" and -1 can never match a real date string or month, so the
            // first item always opens a section.
            int currentMonth = -1;
            for (int i = 0; i < ListOutput.Count; i++)
            {
                MatchProgram mp = ListOutput[i];

                // The time of day is dropped here. Two matches on the same day therefore give the
                // same key, whatever their times.
                string parsedDateSectionName = new DateTime(mp.MatchDate.Year, mp.MatchDate.Month, mp.MatchDate.Day).ToString();

                switch (dateSectionResolution)
                {
                    case DateSectionResolution.Days:

                        // If a new date is encountered, create a new date section
                        if (parsedDateSectionName != currentDateSectionName)
                        {
                            dateSections.Add(new List<MatchProgram>());
                            currentDateSectionName = parsedDateSectionName;
                            // A header text is added only when a section opens, so
                            // dateSectionsText stays the same length as dateSections.
                            dateSectionsText.Add(DateHelper.GetMatchProgramRoundDateString(mp.MatchDate));
                        }
                        break;

                    case DateSectionResolution.Months:

                        // If a new month is encountered, create a new date section
                        if (mp.MatchDate.Month != currentMonth)
                        {
                            dateSections.Add(new List<MatchProgram>());
                            currentMonth = mp.MatchDate.Month;
                            dateSectionsText.Add(DateHelper.GetMatchProgramMonthDateString(mp.MatchDate));
                        }
                        break;
                }

                // Add the current item to the active date section
                int section = dateSections.Count - 1;
                List<MatchProgram> al = dateSections[section];

                // Mark the previous item as the end of the date section
                if (i > 0 && al.Count == 0)
                {
                    ListOutput[i - 1].IsLastInSection = true;
                }

                // Add item to section list
                al.Add(mp);

                // Store property indicating the section index
                mp.SectionIndex = section;

                // The first item added to a new section, mark it as the first in the section
                if (al.Count == 1)
                {
                    mp.IsFirstInSection = true;
                }
            }
        }

        public static ServiceResult<MatchProgram> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                // Unlike ParseXml, this static path keeps null entries from GetList and builds no
                // date sections.
                return new ServiceResult<MatchProgram>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchProgram>(false, ex);
            }
        }

        public static List<MatchProgram> GetList(XElement xe)
        {
            try
            {
                List<MatchProgram> al = new List<MatchProgram>();
                // Each matched element gets one entry, which is null when GetSingle fails.
                foreach (XElement item in xe.Descendants("MatchProgram"))
                {
                    al.Add(GetSingle(item));
                }
                return al;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one match element. A missing element makes its .Value access throw, and any
        /// exception is logged through SSLogger and makes the whole item null.
        /// </summary>
        public static MatchProgram GetSingle(XElement xe)
        {
            try
            {
                MatchProgram mp = new MatchProgram();

                mp.With(x => 
                {
                    // The comparison is exact and case-sensitive, so only the text "true" sets the
                    // flag. "True" or "1" leaves it false.
                    x.AwayTeamDropped = xe.Element("AwayTeamDropped").Value == "true";
                    x.AwayTeamName = xe.Element("AwayTeamName").Value;
                    x.HomeTeamDropped = xe.Element("HomeTeamDropped").Value == "true";
                    x.HomeTeamName = xe.Element("HomeTeamName").Value;

                    x.LiveScoreStatusId = xe.Element("LiveScoreStatus").GetNullableInt();

                    x.LiveScoreImgUrl = xe.Element("LiveScoreImgUrl").Value;

                    // MatchDate comes from an ISO 8601 extended string. MatchTime is kept as raw
                    // text and combined with the date only in GetMatchDateTime.
                    x.MatchDate = xe.Element("MatchDate").Value.ParseISO8601ExtendedDateString();
                    x.MatchId = xe.Element("MatchID").GetInt(0);
                    x.IsMatchPlayed = xe.Element("IsMatchPlayed").GetBoolean(false, false);
                    x.MatchResult = xe.Element("MatchResult").Value;
                    x.MatchStateShort = xe.Element("MatchStateShort").Value;
                    x.MatchTime = xe.Element("MatchTime").Value;
                    x.PoolId = xe.Element("PoolID").GetInt(0);
                    x.ShowResult = xe.Element("ShowResult").Value == "true";
                    x.StadiumName = xe.Element("StadiumName").Value;
                    x.HomeTeamLogoUrl = xe.Element("HomeTeamLogo").Value;
                    x.AwayTeamLogoUrl = xe.Element("AwayTeamLogo").Value;

                    x.HasMatchVideo = xe.Element("HasMatchVideo").GetBoolean(false, false);
                    x.MatchVideoImgUrl = xe.Element("MatchVideoImgUrl").GetString("");
                });

                return mp;
            }
            catch (Exception ex)
            {
                System.SSLogger.Log(ex);
            }

            return null;
        }

        public string SelectHomeTeamName()
        {
            return this.HomeTeamName;
        }

        public string SelectAwayTeamName()
        {
            return this.AwayTeamName;
        }

        public string DisplayMatchup()
        {
            return string.Format("{0} - {1}", this.HomeTeamName, this.AwayTeamName);
        }

        public DateTime GetMatchDateTime()
        {
            try
            {
                // The time text is used only if it has visible characters and contains a colon.
                // Otherwise the date as parsed is returned.
                if (MatchTime.HasVisibleCharacters() && MatchTime.Contains(":"))
                {
                    // Only the first two parts are used, so "19:30" and "19:30:00" both give 19:30
                    // with seconds set to zero. The day comes from MatchDate, and any time already
                    // in MatchDate is replaced.
                    string[] timePart = MatchTime.Split(':');
                    return new DateTime(MatchDate.Year, MatchDate.Month, MatchDate.Day, timePart[0].ToInt(), timePart[1].ToInt(), 0);
                }

                return this.MatchDate;

            }
            catch (Exception)
            {
                // Any exception, such as an hour or minute out of range for the DateTime
                // constructor, falls back to the plain MatchDate.
                return this.MatchDate;
            }
        }

        /// <summary>
        /// Returns the index of the first match that starts after DateTime.Now, or the last index
        /// when none does; an empty list gives 0. Ticks are compared directly, so DateTime Kind is
        /// ignored. Example: if all three matches are in the past, the loop reaches i = 2, the last
        /// index, and returns it.
        /// </summary>
        public int GetNextMatchIndex()
        {
            for (int i = 0; i < ListOutput.Count; i++)
            {
                if (ListOutput[i].GetMatchDateTime().Ticks > DateTime.Now.Ticks || i == ListOutput.Count - 1)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the first index whose match is not played and where neither team dropped out. If
        /// there is none it returns the last index, and an empty list gives 0.
        /// </summary>
        public int GetNextUnplayedMatchIndex()
        {
            for (int i = 0; i < ListOutput.Count; i++)
            {
                MatchProgram item = ListOutput[i];
                if ((!item.IsMatchPlayed && !item.HomeTeamDropped && !item.AwayTeamDropped) ||
                    i == ListOutput.Count - 1)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Applies the same rule as GetNextUnplayedMatchIndex section by section, giving a section
        /// and a row within it. The fallback is the last row of the last section, and with no
        /// sections both outputs stay 0. dateSections must already have been built by
        /// CreateDateSections.
        /// </summary>
        public void GetNextUnplayedMatchIndexPath(out int sectionIndex, out int rowIndex)
        {
            sectionIndex = 0;
            rowIndex = 0;

            for (int i = 0; i < dateSections.Count; i++)
            {
                List<MatchProgram> section = dateSections[i];

                bool found = false;
                for (int j = 0; j < section.Count; j++)
                {
                    MatchProgram item = section[j];
                    if ((!item.IsMatchPlayed && !item.HomeTeamDropped && !item.AwayTeamDropped) ||
                        (i == dateSections.Count - 1 && j == section.Count - 1))
                    {
                        sectionIndex = i;
                        rowIndex = j;
                        found = true;
                        break;
                    }
                }

                // found lets a match in the inner loop also stop the outer loop.
                if (found)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the MatchDate of the first item in the given section and sets found to true. An
        /// out-of-range index, an empty section or sections never built throw inside the try, which
        /// sets found to false and returns the current time.
        /// </summary>
        public DateTime GetDateForSection(int sectionIndex, out bool found)
        {
            try
            {
                List<MatchProgram> section = dateSections[sectionIndex];

                found = true;

                return section[0].MatchDate;
            }
            catch (Exception)
            {
                found = false;
                return DateTime.Now;
            }
        }

        public void FetchMatchesMyTeamsByUser(string userId, DateTime startDate, DateTime endDate, int type)
        {
            serviceMethod = "GetMyTeamMatchesByUser";

            AddRequestParameter(userId);
            AddRequestParameter(startDate.Ticks);
            AddRequestParameter(endDate.Ticks);
            // Parameters are added in this order: user id, start ticks, end ticks, type.
            AddRequestParameter(type);

            Request rc = new Request(
                this.Service, this.serviceMethod, this.outputFormat, this.outputType,
                this.parameters, this.httpHeaders);
            rc.OnComplete += (rc_sender, rc_e) =>
            {
                switch (this.outputFormat)
                {
                    case Request.ServiceOutputFormat.Xml:
                        this.ParseXml(rc_e.Result.ToString());
                        break;
                    case Request.ServiceOutputFormat.Json:
                        this.ParseJson(rc_e.Result.ToString());
                        break;
                }
            };
            rc.OnFailure += (rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };
            rc.Run();
        }
    }
}
