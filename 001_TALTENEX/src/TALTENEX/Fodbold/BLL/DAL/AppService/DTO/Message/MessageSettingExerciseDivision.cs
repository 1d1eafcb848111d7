/*
 * An exercise division in the message settings, and whether it is checked.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    public class MessageSettingExerciseDivision
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }
    }
}
