/*
 * Maps one XML element of a club access card onto a Newtonsoft-serialisable card derived from
 * CardModel, and collects every such card found in a larger XML tree. GetList walks all descendant
 * ClubAccessCard elements at any depth and hands each to GetSingle, which fills the card in a
 * single object initializer. Failures are absorbed rather than thrown: a bad card becomes null and
 * is dropped, and a failure of the whole walk returns null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class ClubAccessCardDTO : CardModel
    {
        /// <summary>
        /// TypeId and LogoImageUrl have public setters and are not read by GetSingle, so after
        /// parsing they hold 0 and null until a caller assigns them; the remaining card fields can
        /// only be set from inside this class.
        /// </summary>
        public int TypeId { get; set; }
        public string Name { get; private set; }
        public string ClubName { get; private set; }
        public string ClubLogo { get; private set; }
        public string LogoImageUrl { get; set; }
        public PersonDTO Person { get; private set; }
        public string PrimaryColor { get; private set; }
        public string SecondaryColor { get; private set; }
        public string TertiaryColor { get; private set; }
        public string QRCode { get; private set; }
        public string Website { get; private set; }
        /// <summary>
        /// Nullable, so the sponsor flag can stay unset, unlike IsProfileImageRequired and
        /// NoSponsors, which always end up as a plain true or false.
        /// </summary>
        public bool? HideTALTENEXSponsor { get; private set; }
        public bool IsProfileImageRequired { get; private set; }
        public int NewSponsor { get; private set; }
        public string BackpageTitle { get; private set; }
        public string BackpageText { get; private set; }
        public string BackgroundImageUrl { get; private set; }
        public string PersonImageRequiredText { get; private set; }
        public bool NoSponsors { get; private set; }

        
        /// <summary>
        /// Id is the member inherited from CardModel. If any element read or the PersonDTO
        /// constructor throws, the partly built card is abandoned and null is returned, so callers
        /// must check for null.
        /// </summary>
        public static ClubAccessCardDTO GetSingle(XContainer xc)
        {
            try
            {
                ClubAccessCardDTO card = new ClubAccessCardDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(""),
                    ClubName = xc.Element("ClubName").GetString(""),
                    ClubLogo = xc.Element("ClubLogo").GetString(""),
                    Person = new PersonDTO(xc.Element("Person")),
                    PrimaryColor = xc.Element("PrimaryColor").GetString(""),
                    SecondaryColor = xc.Element("SecondaryColor").GetString(""),
                    TertiaryColor = xc.Element("TertiaryColor").GetString(""),
                    QRCode = xc.Element("QRCode").GetString(""),
                    Website = xc.Element("Website").GetString(""),
                    HideTALTENEXSponsor = xc.Element("HideTALTENEXSponsor").GetNullableBoolean(),
                    IsProfileImageRequired = xc.Element("IsProfileImageRequired").GetBoolean(),
                    NewSponsor = xc.Element("NewSponsor").GetInt(0),
                    BackpageTitle = xc.Element("BackpageTitle").GetString(""),
                    BackpageText = xc.Element("BackpageText").GetString(""),
                    BackgroundImageUrl = xc.Element("BackgroundImageUrl").GetString(""),
                    PersonImageRequiredText = xc.Element("PersonImageRequiredText").GetString(""),
                    NoSponsors = xc.Element("NoSponsors").GetBoolean(false)
                };
                return card;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty list when no ClubAccessCard element exists, and null when the walk
        /// itself throws, for example on a null xe; cards that GetSingle rejects are skipped
        /// without affecting the rest.
        /// </summary>
        public static List<ClubAccessCardDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubAccessCardDTO> list = new List<ClubAccessCardDTO>();

                foreach (XElement node in xe.Descendants("ClubAccessCard"))
                {
                    ClubAccessCardDTO card = ClubAccessCardDTO.GetSingle(node);
                    if (card != null) list.Add(card);
                }
               
                return list;
            }
            catch (Exception e)
            {
                return null;
            }
        }

    }
}
