using System;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A pool's header data (GetPoolInfo): names, the union it belongs to, the pool comment and
    /// which parts of the pool page (standings, programme, teams) it has.
    /// </summary>
    public class PoolInfoDTO : BaseDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string RowName { get; set; }
        public string Union { get; set; }
        public string Comment { get; set; }
        public bool HasPosition { get; set; }
        public bool ShowProgram { get; set; }
        public bool ShowTeams { get; set; }
        public bool UseSubPool { get; set; }
        public bool IsTALTENEX { get; set; }

        /// <summary>
        /// Null when the reply is not XML.
        /// </summary>
        public static PoolInfoDTO ParseSingle(string xml)
        {
            try
            {
                return GetSingle(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null for a null element.
        /// </summary>
        public static PoolInfoDTO GetSingle(XElement xe)
        {
            if (xe == null)
                return null;
            return new PoolInfoDTO
            {
                Id = xe.Element("Id").GetString(""),
                Name = xe.Element("Name").GetString(""),
                RowName = xe.Element("RowName").GetString(""),
                Union = xe.Element("Union").GetString(""),
                Comment = xe.Element("Comment").GetString(""),
                HasPosition = xe.Element("HasPosition").GetBoolean(),
                ShowProgram = xe.Element("ShowProgram").GetBoolean(),
                ShowTeams = xe.Element("ShowTeams").GetBoolean(),
                UseSubPool = xe.Element("UseSubPool").GetBoolean(),
                IsTALTENEX = xe.Element("IsTALTENEX").GetBoolean()
            };
        }
    }
}
