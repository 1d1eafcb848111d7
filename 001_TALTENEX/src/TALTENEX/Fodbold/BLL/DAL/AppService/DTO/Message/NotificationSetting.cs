using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// A kind of message the user can be notified of, with the ways it can reach the user.
    /// </summary>
    public class NotificationSetting : AlreTor.BLL.DAL.Remote.Service.DTO.BaseGroupableDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        public string CategoryName { get; set; }
        public int CategoryPriority { get; set; }
        public int Priority { get; set; }
        public List<NotificationSettingCommunicationType> TypeList { get; set; }
    }
}
