/*
 * Describes one sponsor shown on a club card, with name, texts, images, Percent, Priority,
 * TALTENEX flags and usage counters, and builds sponsors from service XML. The parsers follow the
 * same pattern as ClubCardDTO: ParseSingle wraps GetSingle in a ServiceResult, ParseList returns
 * GetList's list or null, and GetList collects every ClubCardSponsor element at any depth. The
 * class has no base type, so it carries no Id or IsTest from a shared DTO class; Id is declared
 * here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    public class ClubCardSponsorDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Website { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string LogoImageUrl { get; set; }
        public string DetailImageUrl { get; set; }
        /// <summary>
        /// Percent and Priority are plain ints read with GetInt(); nothing in this class bounds
        /// Percent or orders sponsors by Priority.
        /// </summary>
        public int Percent { get; set; }
        public int Priority { get; set; }
        public bool IsTALTENEX { get; set; }
        public bool IsTALTENEXPartner { get; set; }
        public int? MaxNumberOfUse { get; set; }
        public int? NumberOfUsed { get; set; }
        public string SlideText { get; set; }


        #region RecieveData.

        public static ServiceResult<ClubCardSponsorDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                // A rejected sponsor element makes GetSingle return null, which is wrapped as it
                // is; malformed XML instead becomes a failed ServiceResult carrying the exception.
                return new ServiceResult<ClubCardSponsorDTO>(ClubCardSponsorDTO.GetSingle(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<ClubCardSponsorDTO>(false, e);
            }
        }

        public static ClubCardSponsorDTO GetSingle(XContainer xc)
        {
            try
            {
                // All fields are read in one initializer, so the first read that throws discards
                // the whole sponsor and null is returned.
                return new ClubCardSponsorDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(""),
                    Website = xc.Element("Website").GetString(""),
                    Description = xc.Element("Description").GetString(""),
                    ShortDescription = xc.Element("ShortDescription").GetString(""),
                    LogoImageUrl = xc.Element("LogoImageUrl").GetString(""),
                    DetailImageUrl = xc.Element("DetailImageUrl").GetString(""),
                    Percent = xc.Element("Percent").GetInt(),
                    Priority = xc.Element("Priority").GetInt(),
                    IsTALTENEX = xc.Element("IsTALTENEX").GetBoolean(),
                    IsTALTENEXPartner = xc.Element("IsTALTENEXPartner").GetBoolean(),
                    MaxNumberOfUse = xc.Element("MaxNumberOfUse").GetInt(),
                    NumberOfUsed = xc.Element("NumberOfUsed").GetInt(),
                    SlideText = xc.Element("SlideText").GetString("")
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<ClubCardSponsorDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return ClubCardSponsorDTO.GetList(xroot);
            }
            catch
            {
                // Every failure, including malformed XML, collapses into null here, with no
                // exception passed on.
                return null;
            }
        }

        public static List<ClubCardSponsorDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubCardSponsorDTO> list = new List<ClubCardSponsorDTO>();
                foreach (var xsingle in xe.Descendants("ClubCardSponsor"))
                {
                    ClubCardSponsorDTO card = ClubCardSponsorDTO.GetSingle(xsingle);
                    // Null sponsors from GetSingle are dropped, so one bad element does not cost
                    // the rest of the list.
                    if (card != null) list.Add(card);
                }

                return list;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        #endregion

    }
}
