/*
 * Plain holder for a system message's text, a link and the label of its button.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SystemMessageDTO
    {
        public string Text { get; set; }
        public string Url { get; set; }
        public string ButtonText { get; set; }
    }
}
