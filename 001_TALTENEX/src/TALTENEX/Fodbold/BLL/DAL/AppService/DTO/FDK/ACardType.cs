/*
 * Describes a card type: its name, whether it is a share card, and the image URLs for its front
 * and back faces.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ACardType : ModelBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool ShareCard { get; set; }
        public string FrontCardImgUrl { get; set; }
        public string BackCardImgUrl { get; set; }
    }
}
