using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A club a user may write club news for (GetClubCMSClubList), with the address of the
    /// club's CMS.
    /// </summary>
    public class PersonClubAssignmentDTO : BaseDTO
    {
        public int ClubId { get; set; }
        public string ClubName { get; set; }
        public string ClubLogo { get; set; }
        public string ClubCMSUrl { get; set; }

        /// <summary>
        /// Null when the element does not parse.
        /// </summary>
        public static PersonClubAssignmentDTO GetSingle(XElement xe)
        {
            try
            {
                return new PersonClubAssignmentDTO
                {
                    ClubId = xe.Element("ClubId").GetInt(0),
                    ClubName = xe.Element("ClubName").GetString(""),
                    ClubLogo = xe.Element("ClubLogo").GetString(""),
                    ClubCMSUrl = xe.Element("ClubCMSUrl").GetString("")
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null when the reply is not XML.
        /// </summary>
        public static List<PersonClubAssignmentDTO> ParseList(string xml)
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

        /// <summary>
        /// Every PersonClubAssignment element below xe; ones that fail to parse are left out.
        /// </summary>
        public static List<PersonClubAssignmentDTO> GetList(XElement xe)
        {
            var list = new List<PersonClubAssignmentDTO>();
            foreach (var x in xe.Descendants("PersonClubAssignment"))
            {
                var item = GetSingle(x);
                if (item != null)
                    list.Add(item);
            }
            return list;
        }
    }
}
