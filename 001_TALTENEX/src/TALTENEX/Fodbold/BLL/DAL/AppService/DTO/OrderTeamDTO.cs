using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A user's notification order for a team in a pool (GetUserNotificationTeams): which
    /// notifications are on. DisplayName, LinkedProperty and SectionTitle are not read from the
    /// service; the settings screen shows one copy per flag, each linked to the flag it edits.
    /// </summary>
    public class OrderTeamDTO : BaseGroupableDTO
    {
        public int Team { get; set; }
        public int Pool { get; set; }
        public bool Changes { get; set; }
        public bool Start { get; set; }
        public bool Result { get; set; }
        public bool Livescore { get; set; }
        public bool IsPool { get; set; }

        public string DisplayName { get; set; }
        public string LinkedProperty { get; set; }
        public string SectionTitle { get; set; }

        /// <summary>
        /// A shallow copy: flags and texts are copied, nothing is shared but strings.
        /// </summary>
        public OrderTeamDTO Copy()
        {
            return (OrderTeamDTO)MemberwiseClone();
        }

        /// <summary>
        /// Null when the element does not parse.
        /// </summary>
        public static OrderTeamDTO GetSingle(XElement xe)
        {
            try
            {
                return new OrderTeamDTO
                {
                    Team = xe.Element("Team").GetInt(0),
                    Pool = xe.Element("Pool").GetInt(0),
                    Changes = xe.Element("Changes").GetBoolean(),
                    Start = xe.Element("Start").GetBoolean(),
                    Result = xe.Element("Result").GetBoolean(),
                    Livescore = xe.Element("LiveScore").GetBoolean(),
                    IsPool = xe.Element("IsPool").GetBoolean()
                };
            }
            catch
            {
                return null;
            }
        }

        public static ServiceResult<OrderTeamDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<OrderTeamDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<OrderTeamDTO>(false, ex);
            }
        }

        /// <summary>
        /// Every OrderTeam element below xe; ones that fail to parse are left out.
        /// </summary>
        public static List<OrderTeamDTO> GetList(XElement xe)
        {
            var list = new List<OrderTeamDTO>();
            foreach (var x in xe.Descendants("OrderTeam"))
            {
                var item = GetSingle(x);
                if (item != null)
                    list.Add(item);
            }
            return list;
        }
    }
}
