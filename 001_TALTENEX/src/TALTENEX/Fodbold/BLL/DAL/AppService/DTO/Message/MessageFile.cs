namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// A file attached to a message.
    /// </summary>
    public class MessageFile
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
