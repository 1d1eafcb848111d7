/*
 * Data transfer object holding a union's numeric identifier and its display name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication
{
    public class UnionModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
