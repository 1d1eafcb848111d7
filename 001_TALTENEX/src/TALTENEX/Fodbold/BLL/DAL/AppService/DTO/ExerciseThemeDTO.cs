/*
 * Exercise theme reduced to an ID and a name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseThemeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
