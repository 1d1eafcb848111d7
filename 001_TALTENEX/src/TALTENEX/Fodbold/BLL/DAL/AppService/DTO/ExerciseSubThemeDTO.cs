/*
 * Exercise subtheme: an ID and a name plus the ThemeId it belongs to.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseSubThemeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int ThemeId { get; set; }
    }
}
