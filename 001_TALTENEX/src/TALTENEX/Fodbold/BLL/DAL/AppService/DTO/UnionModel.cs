/*
 * Extends the id-and-name model with address, contact and web details plus a location given as
 * latitude and longitude doubles; it only holds data and has no behavior.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    public class UnionModel : UnionBaseModel {

        public string Address { get; set; }
        public string LocalCity { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Url { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
