/*
 * Parses XML replies about club logos into ClubLogoDTO objects with an image path and a thumbnail
 * path. Each static parser turns a string into an XDocument, strips namespaces from its root and
 * passes it to GetSingle or GetList. It wraps the outcome in a ServiceResult, or wraps the
 * exception in one constructed with false. One ParseList overload also returns the
 * namespace-stripped document through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubLogoDTO : BaseDTO
    {
        public string ImagePath { get; set; }
        public string ImageThumbnailPath { get; set; }

        public ClubLogoDTO()
        {
            // Uses the same Config.Test.Club flag as ClubDTO.
            this.IsTest = Config.Test.Club;
        }

        public static ServiceResult<ClubLogoDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);

                ClubLogoDTO ndto = GetSingle(xdoc.Root.StripNameSpaces());

                // GetSingle returns null instead of throwing when a path cannot be read, so that
                // null is wrapped here as a normal result.
                return new ServiceResult<ClubLogoDTO>(ndto);
            }
            catch (Exception ex)
            {
                return new ServiceResult<ClubLogoDTO>(false, ex);
            }
        }

        public static ServiceResult<ClubLogoDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);

                return new ServiceResult<ClubLogoDTO>(GetList(xdoc.Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<ClubLogoDTO>(false, ex);
            }
        }

        public static ServiceResult<ClubLogoDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                // cleanedXml is the document that owns the element StripNameSpaces returned.
                cleanedXml = xe.Document;

                return new ServiceResult<ClubLogoDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                // An out parameter has to be assigned on every path, so the failure path sets it
                // to null.
                cleanedXml = null;
                return new ServiceResult<ClubLogoDTO>(false, ex);
            }
        }

        public static ClubLogoDTO GetSingle(XContainer xc)
        {
            try
            {
                return new ClubLogoDTO
                {
                    ImagePath = xc.Element("ImagePath").GetString(),
                    ImageThumbnailPath = xc.Element("ImageThumbnailPath").GetString()
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<ClubLogoDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubLogoDTO> cldtoList = new List<ClubLogoDTO>();

                foreach (XElement xelm in xe.Descendants("ClubLogo"))
                {
                    // Each ClubLogo element at any depth adds exactly one entry, holding whatever
                    // GetSingle returned for it.
                    cldtoList.Add(GetSingle(xelm));
                }

                return cldtoList;
            }
            catch
            {
                return null;
            }
        }
    }
}
