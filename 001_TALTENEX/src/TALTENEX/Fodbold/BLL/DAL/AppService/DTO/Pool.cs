using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A pool (group) of a row/series, as listed by GetPools.
    /// </summary>
    public class Pool : BaseDTO
    {
        /// <summary>
        /// Read from the "ID" element and kept as a string, as Row does.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// A missing element reads as an empty string.
        /// </summary>
        public static Pool GetSingle(XContainer xc)
        {
            try
            {
                return new Pool
                {
                    Id = xc.Element("ID").GetString(),
                    Name = xc.Element("Name").GetString()
                };
            }
            catch { return null; }
        }

        /// <summary>
        /// Null when the reply is not XML; pools that fail to read are skipped.
        /// </summary>
        public static List<Pool> ParseList(string xml)
        {
            try
            {
                var list = new List<Pool>();
                foreach (XElement xe in XDocument.Parse(xml).Root.StripNameSpaces().Descendants("Pool"))
                {
                    var pool = GetSingle(xe);
                    if (pool != null)
                        list.Add(pool);
                }
                return list;
            }
            catch { return null; }
        }
    }
}
