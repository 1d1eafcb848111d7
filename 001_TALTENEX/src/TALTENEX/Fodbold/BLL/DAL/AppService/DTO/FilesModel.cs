/*
 * File record holding an ID, a file name and a path.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class FilesModel {

        public int Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
