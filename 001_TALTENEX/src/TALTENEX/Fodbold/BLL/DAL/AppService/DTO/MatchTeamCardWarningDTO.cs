/*
 * Turns MatchTeamCardWarning elements from XML into objects with a name, description and status.
 * ParseList parses the string, strips namespaces and returns GetList's list directly, without a
 * ServiceResult, so a failure shows up only as null. GetList sends each element to GetSingle,
 * which returns null when a read throws.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchTeamCardWarningDTO
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool Status { get; set; }

        #region Standard Methods

        public static MatchTeamCardWarningDTO GetSingle(XContainer xc)
        {
            try
            {
                return new MatchTeamCardWarningDTO()
                {
                    Name = xc.Element("Name").GetString(),
                    Description = xc.Element("Description").GetString(),
                    Status = xc.Element("Status").GetBoolean(),
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchTeamCardWarningDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchTeamCardWarningDTO>();

                foreach (var x in xe.Descendants("MatchTeamCardWarning"))
                {
                    // A null from GetSingle is kept as an entry, and no matching elements gives an
                    // empty list.
                    list.Add(GetSingle(x));
                }

                return list;
            }
            catch
            {
                return null;
            }
        }


        public static List<MatchTeamCardWarningDTO> ParseList(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                // A parse error and a failing GetList both return null, so the caller cannot tell
                // them apart.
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
