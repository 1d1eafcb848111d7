/*
 * Plain data holder for one item with an id, headline, URL, file flag and priority, with no logic.
 */
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class LawsOfTheGameItemDTO
    {
        #region Properties

        public int Id { get; set; }
        public string HeadLine { get; set; }
        public string Url { get; set; }
        public bool IsFile { get; set; }
        public int Priority { get; set; }
        #endregion

    }

}
