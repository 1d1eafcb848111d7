/*
 * Turns XML service responses into banner-position objects that carry a key, a width and height, a
 * position and a screen-fit flag. ParseSingle and ParseList parse the text, pass the root to
 * GetSingle or GetList, and wrap the outcome in a ServiceResult. Any exception they catch becomes
 * a failed result instead. GetList collects every DFPBannerPosition element at any depth below the
 * root and hands each one to GetSingle.
 */
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class DFPBannerPositionDTO
    {
        public string Key { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }

        public int Position { get; set; }
        public bool FitScreen { get; set; }


        public static ServiceResult<DFPBannerPositionDTO> ParseSingle(string xml)
        {
            try
            {
                // Malformed XML makes XDocument.Parse throw, and that lands in the catch below.
                // GetSingle swallows its own errors, so it does not add exceptions of its own.
                var item = GetSingle(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<DFPBannerPositionDTO>(item);
            }
            catch (Exception ex)
            {
                return new ServiceResult<DFPBannerPositionDTO>(false, ex);
            }
        }

        public static ServiceResult<DFPBannerPositionDTO> ParseList(string xml)
        {
            try
            {
                var item = GetList(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<DFPBannerPositionDTO>(item);
            }
            catch (Exception ex)
            {
                return new ServiceResult<DFPBannerPositionDTO>(false, ex);
            }
        }

        public static DFPBannerPositionDTO GetSingle(XContainer xc)
        {
            try
            {
                var item = new DFPBannerPositionDTO()
                {
                    Key = xc.Element("Key").GetString(""),
                    Width = xc.Element("Width").GetInt(),
                    Height = xc.Element("Height").GetInt(),
                    Position = xc.Element("Position").GetInt(),
                    FitScreen = xc.Element("FitScreen").GetBoolean()
                };
                return item;
            }
            catch
            {
                // Any exception while building the item yields null, never a partly filled object.
                return null;
            }
        }

        public static List<DFPBannerPositionDTO> GetList(XElement xe)
        {
            try
            {
                var items = new List<DFPBannerPositionDTO>();
                foreach (var x in xe.Descendants("DFPBannerPosition"))
                {
                    // A node that fails in GetSingle is added as a null entry, not skipped, so
                    // callers may meet nulls in the list. For example, three nodes with a broken
                    // second one give item, null, item.
                    items.Add(GetSingle(x));
                }
                return items;
            }
            catch
            {
                return null;
            }
        }
    }
}
