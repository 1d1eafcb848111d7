namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A mail sent from the club office, with the ids of the persons and club assignments that
    /// get a copy.
    /// </summary>
    public class KOMailModel
    {
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public decimal[] PersonList { get; set; }
        public int[] ClubAssignmentList { get; set; }
    }
}
