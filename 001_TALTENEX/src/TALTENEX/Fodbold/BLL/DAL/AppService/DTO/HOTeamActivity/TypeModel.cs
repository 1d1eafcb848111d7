/*
 * Holds an activity type with its default sign-up type id, whether to show the reminder setting,
 * and an active flag.
 */
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DefaultSignupTypeId { get; set; }
        public bool ShowReminderSetting { get; set; }
        public bool IsActive { get; set; }
    }
}
