/*
 * Plain data holder for a division: an id, a display name and an optional sort value.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class DivisionModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? Sort { get; set; }
    }
}
