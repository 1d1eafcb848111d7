namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Signs a person up or off an activity. TeamPersonId is set when the person is on the team;
    /// CreatedByTeamPerson when a coach does it for the person.
    /// </summary>
    public class KOTeamActivityPersonModel
    {
        public int ActivityId { get; set; }
        public decimal PersonId { get; set; }
        public int? TeamPersonId { get; set; }
        public int SignUpStatusId { get; set; }
        public string Comment { get; set; }
        public bool IsPrivateComment { get; set; }
        public bool CreatedByTeamPerson { get; set; }
    }
}
