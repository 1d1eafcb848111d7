using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// How a coach may settle a team activity's conflict (TeamActivity/GetConflict, JSON): a
    /// description (HTML), the fields that changed, for a competition conflict the rounds to choose from, and which
    /// actions the conflict page offers.
    /// </summary>
    public class HOTeamActivityConflictHandling
    {
        public string Description { get; set; }
        public List<HOTeamActivityConflictHandlingData> DataChangeList { get; set; }
        public List<HOTeamActivityConflictCompetitionRoundData> CompetitionRoundList { get; set; }
        public bool ShowResetActivity { get; set; }
        public bool ShowDeleteButton { get; set; }
        public bool ShowUpdateButton { get; set; }
    }

    /// <summary>
    /// One changed field of the activity: its name, the value now and the value it would get.
    /// Rows are shown in Priority order.
    /// </summary>
    public class HOTeamActivityConflictHandlingData
    {
        public int Priority { get; set; }
        public string Name { get; set; }
        public string CurrentData { get; set; }
        public string NewData { get; set; }
    }

    /// <summary>
    /// A competition round the activity can be moved to. StadiumIdAndRound is what is sent back
    /// when the round is chosen; ConflictData holds the fields that would change.
    /// </summary>
    public class HOTeamActivityConflictCompetitionRoundData
    {
        public string StadiumNameAndDate { get; set; }
        public string StadiumIdAndRound { get; set; }
        public List<HOTeamActivityConflictHandlingData> ConflictData { get; set; }
    }
}
