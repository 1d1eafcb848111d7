using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// The kind of an access card (the Type element of a card): its name, the images and texts
    /// the wallet shows for it, its conditions, and whether cards of this kind may be lent out.
    /// </summary>
    public class ACardTypeDTO
    {
        public string Name { get; set; }
        public bool ShareCard { get; set; }
        public string FrontCardImgUrl { get; set; }
        public string FrontCardTitleFirstPart { get; set; }
        public string FrontCardTitleSecondPart { get; set; }
        public string WalletCollapseImgUrl { get; set; }
        public string WalletBackText { get; set; }
        public string ConditionsText { get; set; }

        /// <summary>
        /// A null element gives an empty type (texts "", ShareCard false).
        /// </summary>
        public static ACardTypeDTO GetSingle(XElement xe)
        {
            return new ACardTypeDTO
            {
                Name = xe?.Element("Name").GetString(""),
                ShareCard = xe?.Element("ShareCard").GetBoolean() ?? false,
                FrontCardImgUrl = xe?.Element("FrontCardImgUrl").GetString(""),
                FrontCardTitleFirstPart = xe?.Element("FrontCardTitleFirstPart").GetString(""),
                FrontCardTitleSecondPart = xe?.Element("FrontCardTitleSecondPart").GetString(""),
                WalletCollapseImgUrl = xe?.Element("WalletCollapseImgUrl").GetString(""),
                WalletBackText = xe?.Element("WalletBackText").GetString(""),
                ConditionsText = xe?.Element("ConditionsText").GetString("")
            };
        }
    }
}
