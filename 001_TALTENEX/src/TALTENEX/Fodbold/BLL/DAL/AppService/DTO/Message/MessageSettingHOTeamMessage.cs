using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// The message settings of one team: the sign-up-only switch and the message types, each
    /// carrying the category it is shown under.
    /// </summary>
    public class MessageSettingHOTeamMessage
    {
        public bool OnlyMessageOnSignUp { get; set; }
        public string OnlyMessageOnSignUpHeaderText { get; set; }
        public string OnlyMessageOnSignUpInfoText { get; set; }
        public List<MessageSettingHOTeamMessageType> TypeList { get; set; }
    }

    public class MessageSettingHOTeamMessageType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }
        public string CategoryName { get; set; }
        public int CategoryPriority { get; set; }
        public string CategoryInfoText { get; set; }
        public string CategorySubText { get; set; }
    }
}
