using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// An access card (ACard element) in the wallet: holder, card kind, union or committee, expiry,
    /// and the person it is lent to, if any.
    /// </summary>
    public class ACardDTO : CardModel
    {
        public DateTime ValidTo { get; set; }
        public bool IsExpired { get; set; }
        public ACardTypeDTO Type { get; set; }
        public PersonDTO Person { get; set; }
        public string CommitteeName { get; set; }
        public Union Union { get; set; }
        public PersonDTO ShareCardPerson { get; set; }
        public DateTime ShareCardPersonCreated { get; set; }

        /// <summary>
        /// A card that is not lent out counts as owned; a lent card is owned by everyone but the
        /// person it is lent to.
        /// </summary>
        public bool IsOwnerOfSharedCard()
        {
            return ShareCardPerson == null || ShareCardPerson.ID != UserAccount.GetPersonId();
        }

        /// <summary>
        /// Also returns the namespace-stripped document (for the offline copy); it is null when
        /// the reply is not XML.
        /// </summary>
        public static ServiceResult<ACardDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                cleanedXml = xe.Document;
                return new ServiceResult<ACardDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<ACardDTO>(success: false, exception: e);
            }
        }

        /// <summary>
        /// Null when a read throws. An absent or empty ShareCardPerson (ID 0) means the card is
        /// not lent out, and ShareCardPerson is then null.
        /// </summary>
        public static ACardDTO GetSingle(XContainer xc)
        {
            try
            {
                var card = new ACardDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Number = xc.Element("Number").GetString(),
                    ValidTo = xc.Element("ValidTo").GetDateTime(),
                    IsExpired = xc.Element("IsExpired").GetBoolean(),
                    Type = ACardTypeDTO.GetSingle(xc.Element("Type")),
                    Person = new PersonDTO(xc.Element("Person")),
                    CommitteeName = xc.Element("CommitteeName").GetString(),
                    Union = xc.Element("Union") != null ? Union.GetSingle(xc.Element("Union")) : null,
                    ShareCardPerson = new PersonDTO(xc.Element("ShareCardPerson")),
                    ShareCardPersonCreated = xc.Element("ShareCardPersonCreated").GetDateTime()
                };
                if (card.ShareCardPerson.ID == 0)
                {
                    card.ShareCardPerson = null;
                }
                // The service writes line breaks in the conditions as <br/>.
                if (card.Type.ConditionsText.HasVisibleCharacters())
                {
                    card.Type.ConditionsText = card.Type.ConditionsText.Replace("<br/>", Environment.NewLine).Replace("<br />", Environment.NewLine);
                }
                return card;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Every ACard element below xe; cards that fail to parse are left out.
        /// </summary>
        public static List<ACardDTO> GetList(XElement xe)
        {
            var list = new List<ACardDTO>();
            foreach (var x in xe.Descendants("ACard"))
            {
                var card = GetSingle(x);
                if (card != null)
                    list.Add(card);
            }
            return list;
        }
    }
}
