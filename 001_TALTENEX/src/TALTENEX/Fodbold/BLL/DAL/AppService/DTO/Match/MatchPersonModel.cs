namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Match
{
    /// <summary>
    /// A person with a role at a match (e.g. a delegate), as listed on the match details.
    /// </summary>
    public class MatchPersonModel
    {
        public string PersonName { get; set; }
        public string TypeName { get; set; }
    }
}
