/*
 * Describes a team task with its name, image path, and comment, driving, selection and car seat
 * settings.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamTasksModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool AllowComments { get; set; }
        public string ImagePath { get; set; }
        public bool IsDrivingTask { get; set; }
        /// <summary>
        /// Nullable, so "not chosen yet" (null) is kept apart from false.
        /// </summary>
        public bool? IsSelected { get; set; }
        public int? MinCarSeats { get; set; }
        public bool OpenForCarSelection { get; set; }
    }
}
