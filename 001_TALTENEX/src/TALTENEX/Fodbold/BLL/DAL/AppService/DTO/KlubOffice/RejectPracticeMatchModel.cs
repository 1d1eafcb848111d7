namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Rejects a practice match request, with the mail that tells the requester.
    /// </summary>
    public class RejectPracticeMatchModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int SystemAccountId { get; set; }
        public KOMailModel Mail { get; set; }
    }
}
