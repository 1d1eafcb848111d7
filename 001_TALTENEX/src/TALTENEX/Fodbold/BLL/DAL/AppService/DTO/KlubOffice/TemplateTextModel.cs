namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A mail template of the club; its body is fetched on its own by Id.
    /// </summary>
    public class TemplateTextModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
