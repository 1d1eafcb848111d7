/*
 * Loads the matches for which the logged-in person can submit results and groups them by day for
 * three lists. The constructor reads the user once; the GetMatches command then posts the person
 * ID and the co-op flag to the GetResultList service, ParseAvailableMatchesResponse fills the
 * assignment, match and user-team lists from the XML reply, and CreateMatchListSections turns
 * filtered matches into day sections. Each Available* tuple holds parallel lists: Item1[k] is the
 * k-th section of matches and Item2[k] its header text. ClearAll empties these lists in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Helper;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SubmitMatchResultViewModel : ViewModelBase
    {
        private int userId;
        private long personId;
        private bool userLoggedIn;
        private List<MatchDTO> matches;
        private MatchDTO lastItem;
        public bool done;

        public List<PersonTeamAssignmentDTO> MyTeamAssignments { get; private set; }
        public List<PersonTeamAssignmentDTO> HOTeamAssignments { get; private set; }
        public List<UserTeamDTO> UserTeams { get; private set; }

        public List<MatchDTO> allMatches;

        private List<DateTime> dateSections;

        public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> AvailableMyTeamsMatches { get; set; }
        public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> AvailableHOMatches { get; set; }
        public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> AvailableClubTeamsMatches { get; set; }

        public ReactiveCommand<bool, bool> GetMatches { get; private set; }

        public List<MatchDTO> Matches
        {
            get { return matches; }
            set { this.RaiseAndSetIfChanged(ref matches, value); }
        }

        public List<DateTime> DateSections
        {
            get { return dateSections; }
            set { dateSections = value; }
        }

        public SubmitMatchResultViewModel()
        {
            // The command's bool argument becomes the WithCoop payload value; its result is true
            // only when the whole load succeeded.
            GetMatches = ReactiveCommand.CreateFromTask<bool, bool>(p => GetMatchesImpl(p));

            // userId, personId and userLoggedIn are read once here and reused by every later
            // GetMatches run.
            UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn);
        }

        private async Task<bool> GetMatchesImpl(bool withcoop)
        {
            try
            {
                // Without a logged-in user the method returns false before IsBusy is set or any
                // request is made.
                if (!userLoggedIn) return false;

                ServiceProxy<string> getResultListService;

                IsBusy = true;

                getResultListService = new ServiceProxy<string>("GetResultList");

                var payLoad = new PostPayload();
                payLoad.AddItem("Person", personId);
                payLoad.AddItem("WithCoop", withcoop);

                DateSections = new List<DateTime>();
                string fileContents = null;
                try
                {
                    fileContents = await getResultListService.Post(payLoad);
                    IsBusy = false;

                    // Parsing inside this try makes a malformed reply return false here, before
                    // ParseAvailableMatchesResponse parses it again.
                    var teamPersonListXML = XDocument.Parse(fileContents);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    IsBusy = false;
                    return false;
                }

                ParseAvailableMatchesResponse(fileContents);

                AvailableMyTeamsMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());

                // My-team IDs combine the user's own teams with the team of each assignment in
                // MyTeamAssignments.
                var myTeamIDs = UserTeams.Select(x => x.TeamId).ToList();
                foreach (var assignment in MyTeamAssignments)
                {
                    myTeamIDs.AddUnique(assignment.TeamId);
                }

                List<MatchDTO> myTeamsMatchesUnsorted = new List<MatchDTO>();
                if (myTeamIDs.NotNullAndAny())
                {
                    allMatches.ForEach(m =>
                    {
                        // A match qualifies when either side's team is in the set, and it is added
                        // once even if both sides are.
                        if (myTeamIDs.Exists(id => id == m.HomeTeamId.ToInt() || id == m.AwayTeamId.ToInt())) myTeamsMatchesUnsorted.Add(m);
                    });
                }
                CreateMatchListSections(AvailableMyTeamsMatches, myTeamsMatchesUnsorted);


                AvailableHOMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());

                var hoTeamIDs = HOTeamAssignments.Select(my => my.TeamId).ToList();
                List<MatchDTO> hoMatchesUnsorted = new List<MatchDTO>();
                if (hoTeamIDs.NotNullAndAny())
                {
                    allMatches.ForEach(m =>
                    {
                        // For the HO list a side only counts when its card flag is set; the
                        // else-if keeps a match from being added twice.
                        if (m.HomeTeamCard && hoTeamIDs.Exists(id => id == m.HomeTeamId.ToInt())) hoMatchesUnsorted.Add(m);
                        else if (m.AwayTeamCard && hoTeamIDs.Exists(id => id == m.AwayTeamId.ToInt())) hoMatchesUnsorted.Add(m);
                    });
                }
                CreateMatchListSections(AvailableHOMatches, hoMatchesUnsorted);

                AvailableClubTeamsMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());
                // The club list takes every parsed match without filtering.
                CreateMatchListSections(AvailableClubTeamsMatches, allMatches);

                // Matches now refers to the same list object as allMatches, so clearing one clears
                // the other.
                Matches = allMatches;
            }
            catch (Exception ex)
            {
                // Any exception from filtering or sectioning ends the load with false; lists built
                // before the failure stay assigned.
                System.Console.WriteLine(ex);
                return false;
            }

            return true;
        }

        private bool ParseAvailableMatchesResponse(string xml)
        {
            // This parse sits outside the try below, so malformed XML throws to GetMatchesImpl's
            // catch.
            var data = XDocument.Parse(xml).Root.StripNameSpaces();
            try
            {
                MyTeamAssignments = new List<PersonTeamAssignmentDTO>();
                // The reply's Data element holds four parts in order: m_Item1 the person's
                // assignments, m_Item2 the HO assignments, m_Item3 the matches and m_Item4 the
                // user teams. Assignment and match items whose ParseXElement returns false are
                // skipped; a missing element throws and the catch returns false.
                foreach (XElement element in data.Element("Data").Element("m_Item1").Descendants("PersonTeamAssignment"))
                {
                    var model = new PersonTeamAssignmentDTO();
                    if (model.ParseXElement(element))
                    {
                        MyTeamAssignments.Add(model);
                    }
                }

                HOTeamAssignments = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in data.Element("Data").Element("m_Item2").Descendants("PersonTeamAssignment"))
                {
                    var model = new PersonTeamAssignmentDTO();
                    if (model.ParseXElement(element))
                    {
                        HOTeamAssignments.Add(model);
                    }
                }

                allMatches = new List<MatchDTO>();
                foreach (XElement element in data.Element("Data").Element("m_Item3").Descendants("Match"))
                {
                    var model = new MatchDTO();
                    if (model.ParseXElement(element))
                    {
                        allMatches.Add(model);
                    }
                }
                
                try
                {
                    // A failure in the user-team part returns false, but the three lists filled
                    // above keep their new contents.
                    UserTeams = new List<UserTeamDTO>();

                    foreach (XElement element in data.Element("Data").Element("m_Item4").Descendants("UserTeam"))
                    {
                        UserTeams.Add(new UserTeamDTO(element));
                    }
                }
                catch (Exception x)
                {
                    System.Console.WriteLine(x.Message);
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Groups matches into day sections in their given order without sorting, so a day only
        /// forms one section when its matches are adjacent. For dates 1 May, 1 May, 2 May, 1 May
        /// this yields three sections of 2, 1 and 1 matches with three headers. Results are
        /// appended to matchSet, so each caller passes fresh lists.
        /// </summary>
        private void CreateMatchListSections(Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> matchSet, List<MatchDTO> unsortedMatches)
        {
            // The "0" start value cannot equal a formatted date, so the first match always opens a
            // section.
            string lastDate = "0";
            for (int i = 0; i < unsortedMatches.Count; i++)
            {
                var m = unsortedMatches[i];
                // Rebuilding the date from year, month and day drops the time of day, so two
                // kick-offs on one day compare equal.
                var currentDate = new DateTime(m.Date.Year, m.Date.Month, m.Date.Day).ToString();
                if (!currentDate.Equals(lastDate))
                {
                    matchSet.Item1.Add(new List<SectionedDataItem<MatchDTO>>());
                    lastDate = currentDate;

                    // The header is appended together with the new section, keeping Item2 aligned
                    // index for index with Item1.
                    matchSet.Item2.Add(DateHelper.GetMatchProgramRoundDateString(m.Date));
                }

                matchSet.Item1.Last().Add(new SectionedDataItem<MatchDTO>(m));
            }

            if (matchSet.Item1.Any())
            {
                for (int i = 0; i < matchSet.Item1.Count; i++)
                {
                    var section = matchSet.Item1[i];
                    if (section.Any())
                    {
                        // A single-match section gets both flags on the same item.
                        section.First().Section.IsFirstItem = true;
                        section.Last().Section.IsLastItem = true;

                        // Each item stores its section's position, the same index as its header in
                        // Item2.
                        section.ForEach(s => s.Section.Index = i);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the lists in place rather than replacing them, so anything holding the same list
        /// objects also sees them empty; null lists are skipped.
        /// </summary>
        public void ClearAll()
        {
            if (AvailableMyTeamsMatches != null)
            {
                AvailableMyTeamsMatches.Item1.Clear();
                AvailableMyTeamsMatches.Item2.Clear();
            }
            if (Matches != null) Matches.Clear();

            if (AvailableHOMatches != null)
            {
                AvailableHOMatches.Item1.Clear();
                AvailableHOMatches.Item2.Clear();
            }
            if (AvailableClubTeamsMatches != null)
            {
                AvailableClubTeamsMatches.Item1.Clear();
                AvailableClubTeamsMatches.Item2.Clear();
            }

            if (allMatches != null) allMatches.Clear();

            if (UserTeams != null) UserTeams.Clear();
        }
    }
}
