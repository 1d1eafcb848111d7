/*
 * Pairs an image URL with a deep link URL for a feed tile.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public class ImageTile
    {
        public string ImageUrl { get; set; }
        public string DeepLinkUrl { get; set; }
    }
}
