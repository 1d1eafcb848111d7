/*
 * Holds a card entry with its id, name, owning page, and its active, shareable and has-description
 * flags.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Card
    {
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// PageID and PageName sit side by side, so the page is carried by both id and name.
        /// </summary>
        public int PageID { get; set; }
        public string PageName { get; set; }
        public bool IsActive { get; set; }
        public bool IsShareable { get; set; }
        public bool HasDescription { get; set; }
    }
}
