/*
 * Plain season data holder with an optional id, a name and a flag.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SeasonModel
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool IsPersonDataHidden { get; set; }

    }
}
