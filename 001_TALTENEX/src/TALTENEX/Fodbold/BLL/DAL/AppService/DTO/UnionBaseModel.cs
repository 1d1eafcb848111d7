/*
 * Plain data holder pairing an integer identifier with a name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    public class UnionBaseModel {

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
