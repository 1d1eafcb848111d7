/*
 * Plain title and description pair describing a conflict.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ConflictTextModel
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
