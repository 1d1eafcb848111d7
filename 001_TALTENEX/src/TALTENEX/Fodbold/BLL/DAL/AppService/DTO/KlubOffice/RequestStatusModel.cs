namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A status the club office lists of requests can be filtered by.
    /// </summary>
    public class RequestStatusModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
