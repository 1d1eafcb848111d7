namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    /// <summary>
    /// Plain record with a code and a roles string.
    /// </summary>
    public class UserTrackingDTO {

        public string Code { get; set; }
        public string Roles { get; set; }
    }
}
