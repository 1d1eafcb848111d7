/*
 * Holds a team's season statistics and builds them from an XML response. Parse loads the string
 * into an XDocument, calls StripNameSpaces on the root and hands it to ParseItemXElement. That
 * method fills the scalar counts and averages from child elements named like the properties, and
 * passes each list-valued wrapper (lFormations, lPositions, lGoals, lGoalAgainst, lTopPlayers) to
 * the matching DTO's GetList. Failures come back as results rather than exceptions:
 * ParseItemXElement returns false on any exception, and Parse wraps either outcome in a
 * ServiceResult.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Team statistic
    /// </summary>
    public class TeamStatisticsDTO : BaseDTO
    {
        /// <summary>
        /// Matches
        /// </summary>
        public int Matches { get; set; }

        /// <summary>
        /// Wons
        /// </summary>
        public int Wons { get; set; }

        /// <summary>
        /// Draws
        /// </summary>
        public int Draws { get; set; }

        /// <summary>
        /// Losses
        /// </summary>
        public int Losses { get; set; }

        /// <summary>
        /// Position in current league standing
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Total number of teams in standing
        /// </summary>
        public int PositionTeams { get; set; }

        /// <summary>
        /// Penalty
        /// </summary>
        public int Penalty { get; set; }

        /// <summary>
        /// CleanSheets
        /// </summary>
        public int CleanSheets { get; set; }

        /// <summary>
        /// Goals scored - For
        /// </summary>
        public int Goals { get; set; }

        /// <summary>
        /// Goals allowed - Against
        /// </summary>
        public int GoalsAgainst { get; set; }

         /// <summary>
        /// YellowCards
        /// </summary>
        public int YellowCards { get; set; }

        /// <summary>
        /// RedCards
        /// </summary>
        public int RedCards { get; set; }

        /// <summary>
        /// Average height
        /// </summary>
        public decimal AvgHeight { get; set; }

        /// <summary>
        /// Average age
        /// </summary>
        public decimal AvgAge { get; set; }

        /// <summary>
        /// Average WEight
        /// </summary>
        public decimal AvgWeight { get; set; }

        /// <summary>
        /// Number of players
        /// </summary>
        public int NumberOfPlayers { get; set; }

         /// <summary>
        /// Form
        /// </summary>
        public int[] Form { get; set; }

        /// <summary>
        /// Formations
        /// </summary>
        public List<FormationStatisticsDTO> Formations { get; set; }

        /// <summary>
        /// Positions
        /// </summary>
        public List<PositionStatisticsDTO> Positions { get; set; }

        /// <summary>
        /// Goals
        /// </summary>
        public List<GoalStatisticsDTO> GoalStats { get; set; }

        /// <summary>
        /// GoalsAgainst
        /// </summary>
        public List<GoalStatisticsDTO> GoalsAgainstStats { get; set; }

        /// <summary>
        /// Top 3 players with goals
        /// </summary>
        public List<TeamProfilesStatisticsDTO> TopPlayers { get; set; }

        /// <summary>
        /// GoalInterval
        /// </summary>
        public List<int> GoalInterval { get; set; }

        /// <summary>
        /// Player statistic
        /// </summary>
        public PlayerStatisticsDTO PlayerStatistics { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TeamStatisticsDTO()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xe"></param>
        public TeamStatisticsDTO(System.Xml.Linq.XElement xe)
        {
            // The bool result is discarded, so a failed parse leaves a partly filled object with
            // no signal to the caller; use Parse when the outcome matters.
            this.ParseItemXElement(xe);
        }

        /// <summary>
        /// Parse XML to create TeamStatisticsDTO
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        public bool ParseItemXElement(System.Xml.Linq.XElement xe)
        {
            // Everything assigned before an exception stays set, so a false result can leave
            // earlier properties filled and later ones at their defaults.
            try
            {
                // XElement.Element returns null when the named child is absent, so how a missing
                // field turns out depends on the GetInt, GetDecimal and GetList extensions, which
                // are given 0 here.
                this.Matches = xe.Element("Matches").GetInt(0);
                this.Wons = xe.Element("Wons").GetInt(0);
                this.Draws = xe.Element("Draws").GetInt(0);
                this.Losses = xe.Element("Losses").GetInt(0);

                this.AvgHeight = xe.Element("AvgHeight").GetDecimal(0);
                this.AvgAge = xe.Element("AvgAge").GetDecimal(0);
                this.AvgWeight = xe.Element("AvgWeight").GetDecimal(0);
                this.NumberOfPlayers = xe.Element("NumberOfPlayers").GetInt(0);
                this.Position = xe.Element("Position").GetInt(0);
                this.PositionTeams = xe.Element("PositionTeams").GetInt(0);
                this.Penalty = xe.Element("Penalty").GetInt(0);
                this.CleanSheets = xe.Element("CleanSheets").GetInt(0);
                this.Goals = xe.Element("Goals").GetInt(0);
                // The source element is GoalAgainst, not the property name GoalsAgainst; the
                // lGoalAgainst list below follows the same naming.
                this.GoalsAgainst = xe.Element("GoalAgainst").GetInt(0);
                this.GoalInterval = xe.Element("lGoalInterval").GetList<int>();
                this.YellowCards = xe.Element("YellowCards").GetInt(0);
                this.RedCards = xe.Element("RedCards").GetInt(0);

                List<int> form = new List<int>();

                // lForm is optional, and it is read only when it is present and has content.
                System.Xml.Linq.XElement xeElement = xe.Element("lForm");
                if (xeElement != null && !xeElement.IsEmpty)
                {
                    // Each child of lForm, whatever its name, adds one int in document order;
                    // three children reading 1, 0 and 3 give Form = [1, 0, 3].
                    xeElement.Elements().ForEach(x => form.Add(x.GetInt(0)));
                }

                // Form is assigned only when at least one entry was read, so with no entries it
                // keeps its previous value, which is null on a new instance.
                if (form.Any())
                {
                    this.Form = form.ToArray();
                }

                // Each list is built by the nested DTO's own GetList from its wrapper element, and
                // those calls receive null when the wrapper is missing.
                this.Formations = FormationStatisticsDTO.GetList(xe.Element("lFormations"));
                this.Positions = PositionStatisticsDTO.GetList(xe.Element("lPositions"));
                this.GoalStats = GoalStatisticsDTO.GetList(xe.Element("lGoals"));
                this.GoalsAgainstStats = GoalStatisticsDTO.GetList(xe.Element("lGoalAgainst"));
                this.TopPlayers = TeamProfilesStatisticsDTO.GetList(xe.Element("lTopPlayers"));

                // PlayerStatistics is created only for a present, non-empty PlayerStatistic child;
                // otherwise it keeps its previous value.
                System.Xml.Linq.XElement xePlayerStatistic = xe.Element("PlayerStatistic");
                if (xePlayerStatistic != null && !xePlayerStatistic.IsEmpty)
                {
                    this.PlayerStatistics = new PlayerStatisticsDTO(xe.Element("PlayerStatistic"));
                }

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parse XML form API
        /// </summary>
        /// <returns></returns>
        public static ServiceResult<TeamStatisticsDTO> Parse(string xml)
        {
            try
            {
                System.Xml.Linq.XElement xeSegment = System.Xml.Linq.XDocument.Parse(xml).Root.StripNameSpaces();
                TeamStatisticsDTO item = new TeamStatisticsDTO();
                // A false from ParseItemXElement becomes a failed result carrying a
                // ServiceResponseParseException, so callers see mapping problems and XML errors
                // through the same ServiceResult shape.
                return item.ParseItemXElement(xeSegment) ? new ServiceResult<TeamStatisticsDTO>(item) : new ServiceResult<TeamStatisticsDTO>(false, new ServiceResponseParseException());
            }
            catch (System.Exception ex)
            {
                // Exceptions from loading the XML, such as null or malformed text, are returned
                // inside the result instead of being thrown.
                return new ServiceResult<TeamStatisticsDTO>(false, ex);
            }
        }
    }
}
