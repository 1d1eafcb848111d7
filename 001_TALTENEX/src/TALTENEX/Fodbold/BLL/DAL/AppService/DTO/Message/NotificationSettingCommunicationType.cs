namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// One way (SMS, e-mail, app, secondary e-mail) a notification setting can reach the user.
    /// UserSettingId is the user's own setting row, absent or 0 when there is none.
    /// </summary>
    public class NotificationSettingCommunicationType
    {
        public int CommunicationId { get; set; }
        public string CommunicationName { get; set; }
        public int? UserSettingId { get; set; }
        public bool IsSignOff { get; set; }
        public bool IsEditable { get; set; }
    }
}
