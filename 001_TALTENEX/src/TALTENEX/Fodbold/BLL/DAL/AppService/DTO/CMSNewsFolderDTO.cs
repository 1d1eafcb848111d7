/*
 * Reads service XML into CMSNewsFolderDTO objects holding an Id and a Name. String input goes
 * through ParseSingle or ParseList, which parse it, strip namespaces from the root and delegate to
 * GetSingle or GetList. GetList applies GetSingle to every CMSNewsFolder element below the given
 * one. Failures show up as a failed ServiceResult from ParseSingle and as null from the other
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class CMSNewsFolderDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Not filled from XML, so it is false after parsing until a caller sets it.
        /// </summary>
        public bool IsSelected { get; set; }
        
        public static ServiceResult<CMSNewsFolderDTO> ParseSingle(string xml)
        {
            try
            {
                // The catch only sees errors from parsing the text itself, because GetSingle
                // swallows its own exceptions and returns null, which is then wrapped as the
                // value.
                return new ServiceResult<CMSNewsFolderDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<CMSNewsFolderDTO>(false, ex);
            }
        }
        
        public static CMSNewsFolderDTO GetSingle(XContainer xc)
        {
            try
            {
                return new CMSNewsFolderDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString()
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<CMSNewsFolderDTO> ParseList(string xml)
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

        public static List<CMSNewsFolderDTO> GetList(XElement xe)
        {
            try
            {
                List<CMSNewsFolderDTO> onFolderDTOs = new List<CMSNewsFolderDTO>();

                // Folders are matched at any depth below the element, and an element without any
                // gives an empty list.
                foreach (XElement xeItem in xe.Descendants("CMSNewsFolder"))
                {
                    CMSNewsFolderDTO onFolderDTO = GetSingle(xeItem);
                    // Folders whose Id or Name could not be read are skipped instead of added as
                    // null.
                    if (onFolderDTO != null)
                    {
                        onFolderDTOs.Add(onFolderDTO);
                    }
                }

                return onFolderDTOs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
