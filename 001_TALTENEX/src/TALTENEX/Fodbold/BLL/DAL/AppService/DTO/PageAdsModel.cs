namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// An ad slot on an app page (Page/GetListPageAds, JSON): the ad unit and its size.
    /// </summary>
    public class PageAdsModel
    {
        public string AdUnitId { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
