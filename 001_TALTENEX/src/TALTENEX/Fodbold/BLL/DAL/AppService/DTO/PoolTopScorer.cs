/*
 * Turns service XML into PoolTopScorer objects. ParseList parses a string, strips namespaces from
 * the root and passes it to GetList, which walks every PoolTopScorer element and reads each one
 * with GetSingle. Each level catches its own errors, so bad input comes back as null rather than
 * as an exception.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PoolTopScorer
    {
        public int CountGoals { get; set; }

        public int GoalsInLastMatch { get; set; }

        public string ID { get; set; }

        public System.DateTime LastUpdated { get; set; }

        public string PersonID { get; set; }

        public string PlayerName { get; set; }

        public string TeamName { get; set; }

        /// <summary>
        /// GetSingle never sets this, so parsed items keep false until a caller sets it.
        /// </summary>
        public bool IsSwitchModeItem { get; set; }

        /// <summary>
        /// Reads all seven fields from child elements of xc. If any read throws, the whole item is
        /// dropped and null is returned instead of a partly filled object.
        /// </summary>
        public static PoolTopScorer GetSingle(XContainer xc)
        {
            try
            {
                PoolTopScorer i = new PoolTopScorer()
                {
                    CountGoals = xc.Element("CountGoals").GetInt(),
                    GoalsInLastMatch = xc.Element("GoalsInLastMatch").GetInt(),
                    ID = xc.Element("ID").GetString(),
                    LastUpdated = xc.Element("LastUpdated").GetDateTime(),
                    PersonID = xc.Element("PersonID").GetString(),
                    PlayerName = xc.Element("PlayerName").GetString(),
                    TeamName = xc.Element("TeamName").GetString()
                };
                return i;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the string is not well-formed XML, but returns an empty list when it
        /// parses and holds no PoolTopScorer elements.
        /// </summary>
        public static List<PoolTopScorer> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return GetList(xe);
            }
            catch
            {
                return null;
            }
        }

        public static List<PoolTopScorer> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PoolTopScorer>();
                // Descendants finds matches at any depth, in document order, so wrapper elements
                // between the root and the items do not matter.
                foreach (XElement element in xe.Descendants("PoolTopScorer"))
                {
                    var item = PoolTopScorer.GetSingle(element);
                    // Items whose GetSingle failed are skipped, so the list can be shorter than
                    // the number of matched elements.
                    if (item != null) itemList.Add(item);
                }
                return itemList;
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
    }
}
