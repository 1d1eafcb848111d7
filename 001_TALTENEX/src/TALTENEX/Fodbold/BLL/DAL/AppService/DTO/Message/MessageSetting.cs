using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// The user's message settings: the teams and the exercise divisions, each list with its info
    /// text.
    /// </summary>
    public class MessageSetting
    {
        public string HeaderText { get; set; }
        public string HOTeamInfoText { get; set; }
        public List<MessageSettingHOTeam> HOTeamList { get; set; }
        public string ExerciseDivisionInfoText { get; set; }
        public List<MessageSettingExerciseDivision> ExerciseDivisionList { get; set; }
    }
}
