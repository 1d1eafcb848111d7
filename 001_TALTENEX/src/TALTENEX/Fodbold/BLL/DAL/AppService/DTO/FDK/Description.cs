/*
 * Holds the descriptive text for a card, keyed by CardID: a headline, a sub-header and body text.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Description
    {
        public int CardID { get; set; }
        public string Headline { get; set; }
        public string SubHeader { get; set; }
        public string Text { get; set; }
    }
}
