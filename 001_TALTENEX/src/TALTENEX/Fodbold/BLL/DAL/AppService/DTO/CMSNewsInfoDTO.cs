/*
 * Builds a CMSNewsInfoDTO from XML holding a CMSUserId plus Folders and Categories sections. It
 * fills the two lists by calling CMSNewsFolderDTO.GetList and CMSNewsCategoryDTO.GetList.
 * ParseSingle and ParseList parse a string, strip namespaces from the root and pass it to
 * GetSingle or GetList. GetList calls GetSingle for every CMSNewsInfo element at any depth.
 * ParseSingle reports failure through ServiceResult, and the others return null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class CMSNewsInfoDTO
    {
        public int CMSUserId { get; set; }
        public List<CMSNewsFolderDTO> Folders { get; set; }
        public List<CMSNewsCategoryDTO> Categories { get; set; }
        
        public static ServiceResult<CMSNewsInfoDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<CMSNewsInfoDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<CMSNewsInfoDTO>(false, ex);
            }
        }
        
        public static CMSNewsInfoDTO GetSingle(XContainer xc)
        {
            try
            {
                // If the Folders or Categories element is absent, Element returns null and the
                // nested GetList catches the exception and returns null. That list is then null
                // while the rest of the object is still built.
                return new CMSNewsInfoDTO
                {
                    CMSUserId = xc.Element("CMSUserId").GetInt(),
                    Folders = CMSNewsFolderDTO.GetList(xc.Element("Folders")),
                    Categories = CMSNewsCategoryDTO.GetList(xc.Element("Categories"))
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<CMSNewsInfoDTO> ParseList(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch
            {
                return null;
            }
        }

        public static List<CMSNewsInfoDTO> GetList(XElement xe)
        {
            try
            {
                List<CMSNewsInfoDTO> ninfoDTOs = new List<CMSNewsInfoDTO>();

                // Matches at any depth; a root with no CMSNewsInfo elements gives an empty list.
                foreach (XElement xeItem in xe.Descendants("CMSNewsInfo"))
                {
                    CMSNewsInfoDTO ninfoDTO = GetSingle(xeItem);
                    // Entries that GetSingle failed to read are left out.
                    if (ninfoDTO != null)
                    {
                        ninfoDTOs.Add(ninfoDTO);
                    }
                }

                return ninfoDTOs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
