/*
 * Plain pairing of a division ID with its display name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseDivision
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
