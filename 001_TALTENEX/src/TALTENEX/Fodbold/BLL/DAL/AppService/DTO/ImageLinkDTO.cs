/*
 * Plain data holder pairing an image URL with a deep-link URL, with no parsing or request logic.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ImageLinkDTO
    {
        #region Properties
        public string ImageUrl {get;set;}
        public string DeepLinkUrl { get; set; }

        #endregion
    }
}
