/*
 * Reads match video entries (image, URL and type) from XML. GetList walks every MatchVideo element
 * and keeps only those GetSingle could read. ParseSingle wraps one item in a ServiceResult and
 * reports parse errors as a failed result, while ParseList returns the plain list, or null on any
 * error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchVideoDTO
    {
        public int Id { get; set; }

        public string ImageUrl { get; set; }

        public string Url { get; set; }

        public int TypeId { get; set; }

        public string TypeName { get; set; }

        #region Standard Methods

        public static MatchVideoDTO GetSingle(XContainer xc)
        {
            try
            {
                // Trim runs inside the initializer, so an exception from it or from any read makes
                // GetSingle return null and the whole video is lost.
                return new MatchVideoDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    ImageUrl = xc.Element("ImageUrl").GetString(),
                    Url = xc.Element("Url").GetString(),
                    TypeId = xc.Element("TypeId").GetInt(),
                    TypeName = xc.Element("TypeName").GetString().Trim(),
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchVideoDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchVideoDTO>();

                foreach (var x in xe.Descendants("MatchVideo"))
                {
                    MatchVideoDTO dto = GetSingle(x);
                    // Failed items are skipped here, unlike the other DTO lists in these files, so
                    // this list holds no null entries.
                    if (dto != null)
                    {
                        list.Add(dto);
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static ServiceResult<MatchVideoDTO> ParseSingle(String xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchVideoDTO>(GetSingle(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchVideoDTO>(false, ex);
            }
        }

        /// <summary>
        /// Returns null rather than a ServiceResult when the XML cannot be parsed.
        /// </summary>
        public static List<MatchVideoDTO> ParseList(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return GetList(e);
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
