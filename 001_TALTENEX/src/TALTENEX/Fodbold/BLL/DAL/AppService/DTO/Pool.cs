using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// One pool (group) of a row/series, as fetched from the server.
    /// </summary>
    public class Pool : BaseDTO
    {
        /// <summary>
        /// Read from the "ID" element and kept as a string, like Row.Id.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A missing element reads as an empty string (GetString).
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
        /// Every "Pool" element at any depth; pools that fail to read are skipped. Malformed XML gives null.
        /// </summary>
        public static List<Pool> ParseList(string xml)
        {
            try
            {
                var pools = new List<Pool>();
                foreach (var xe in XDocument.Parse(xml).Root.StripNameSpaces().Descendants("Pool"))
                {
                    var pool = GetSingle(xe);
                    if (pool != null)
                    {
                        pools.Add(pool);
                    }
                }
                return pools;
            }
            catch { return null; }
        }
    }
}
