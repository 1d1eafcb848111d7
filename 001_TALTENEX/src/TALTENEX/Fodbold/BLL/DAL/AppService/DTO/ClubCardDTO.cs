/*
 * Represents a club membership card derived from CardModel and serialisable with Newtonsoft, and
 * fills it from service XML. ParseSingle parses a raw string and wraps GetSingle's result in a
 * ServiceResult, while ParseList parses a string and returns GetList's plain list, or null on any
 * failure. GetList visits every ClubCard element at any depth and keeps the cards GetSingle could
 * build. GetSingle reads each field in one object initializer, so a single failing read discards
 * the whole card.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class ClubCardDTO : CardModel
    {
        /// <summary>
        /// TypeId, Sponsors and ContactPersonDisplayName are not read by GetSingle; after parsing
        /// they hold 0, null and null until a caller assigns them.
        /// </summary>
        public int TypeId { get; set; }
        public string BackgroundImageUrl { get; set; }
        public string PersonImageRequiredText { get; set; }
        public string Name { get; set; }
        public string ClubName { get; set; }
        public string ClubLogo { get; set; }
        public string LogoImageUrl { get; set; }
        public PersonDTO Person { get; set; }
        public string PrimaryColor { get; set; }
        public string SecondaryColor { get; set; }
        public string TertiaryColor { get; set; }
        public string QRCode { get; set; }
        public string Website { get; set; }
        public bool? HideTALTENEXSponsor { get; set; }
        public bool IsProfileImageRequired { get; set; }
        public int NewSponsor { get; set; }
        public string BackpageTitle { get; set; }
        public string BackpageText { get; set; }
        public bool NoSponsors { get; set; }
        public List<ClubCardSponsorDTO> Sponsors { get; set; }
        public string ContactPersonDisplayName { get; set; }

        #region RecieveData.

        public static ServiceResult<ClubCardDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                // GetSingle returns null instead of throwing for a bad card, so this can wrap a
                // null card even though the XML itself parsed.
                return new ServiceResult<ClubCardDTO>(ClubCardDTO.GetSingle(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<ClubCardDTO>(false, e);
            }
        }

        public static ClubCardDTO GetSingle(XContainer xc)
        {
            try
            {
                // Id is the member inherited from CardModel. Unlike the reader in
                // ClubAccessCardDTO, this one also fills LogoImageUrl.
                ClubCardDTO card = new ClubCardDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(""),
                    ClubName = xc.Element("ClubName").GetString(""),
                    ClubLogo = xc.Element("ClubLogo").GetString(""),
                    LogoImageUrl = xc.Element("LogoImageUrl").GetString(""),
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
        /// Unlike ParseSingle, this returns the bare list and collapses every failure, including
        /// malformed XML, into null, so the cause of the error does not reach the caller.
        /// </summary>
        public static List<ClubCardDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return ClubCardDTO.GetList(xroot);
            }
            catch
            {
                return null;
            }
        }

        public static List<ClubCardDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubCardDTO> list = new List<ClubCardDTO>();
                // Descendants matches ClubCard elements at any depth under xe; a card that
                // GetSingle rejects is skipped and the rest are kept.
                foreach (var xsingle in xe.Descendants("ClubCard"))
                {
                    ClubCardDTO card = ClubCardDTO.GetSingle(xsingle);
                    if (card != null) list.Add(card);
                }

                return list;
            }
            catch (Exception e)
            {
                // Null means the walk threw, for example on a null xe; an empty list means no
                // ClubCard elements were present.
                return null;
            }
        }

        #endregion

    }
}
