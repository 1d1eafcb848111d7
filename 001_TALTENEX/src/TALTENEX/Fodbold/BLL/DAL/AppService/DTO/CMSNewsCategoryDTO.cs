/*
 * Turns service XML into CMSNewsCategoryDTO objects, each with an Id and a Name read from child
 * elements. ParseSingle and ParseList parse a string, pass its root through StripNameSpaces and
 * hand it to GetSingle or GetList. GetList calls GetSingle on every CMSNewsCategory element it
 * finds. ParseSingle reports errors as a failed ServiceResult carrying the exception, while the
 * other three methods return null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class CMSNewsCategoryDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// GetSingle never reads this, so it stays false after parsing and only callers set it.
        /// </summary>
        public bool IsSelected { get; set; }
        
        public static ServiceResult<CMSNewsCategoryDTO> ParseSingle(string xml)
        {
            try
            {
                // Only XML that fails to parse reaches the catch; a category element that cannot
                // be read makes GetSingle return null, and that null becomes the result's value.
                return new ServiceResult<CMSNewsCategoryDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<CMSNewsCategoryDTO>(false, ex);
            }
        }
        
        public static CMSNewsCategoryDTO GetSingle(XContainer xc)
        {
            try
            {
                return new CMSNewsCategoryDTO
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

        public static List<CMSNewsCategoryDTO> ParseList(string xml)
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

        public static List<CMSNewsCategoryDTO> GetList(XElement xe)
        {
            try
            {
                List<CMSNewsCategoryDTO> onCategoryDTOs = new List<CMSNewsCategoryDTO>();

                // Descendants matches at any depth, so categories nested inside other elements are
                // collected too; a root with no matches gives an empty list, not null.
                foreach (XElement xeItem in xe.Descendants("CMSNewsCategory"))
                {
                    CMSNewsCategoryDTO onCategoryDTO = GetSingle(xeItem);
                    // Elements that GetSingle could not read are dropped rather than added as
                    // null.
                    if (onCategoryDTO != null)
                    {
                        onCategoryDTOs.Add(onCategoryDTO);
                    }
                }

                return onCategoryDTOs;
            }
            catch(Exception ex)
            {
                return null;
            }
        }
    }
}
