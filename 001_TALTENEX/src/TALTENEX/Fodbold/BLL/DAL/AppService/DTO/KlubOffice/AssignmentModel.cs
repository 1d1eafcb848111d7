namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A club assignment (a role in the club) that mail copies can go to.
    /// </summary>
    public class AssignmentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
