namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// The header of an app page as the web API gives it (Page/GetPageHeader, JSON): the address
    /// of the image shown at the top of the page.
    /// </summary>
    public class PageHeaderDTO
    {
        public string HeaderImgUrl { get; set; }
    }
}
