namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    public partial class KOPlayerCertificateModel
    {
        public int BookingDays { get; set; }
        public string BookingRow { get; set; }
    }
}
