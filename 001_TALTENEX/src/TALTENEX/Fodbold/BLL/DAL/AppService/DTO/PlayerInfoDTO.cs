using System;
using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Player details attached to a person (the PlayerInfo element).
    /// </summary>
    public class PlayerInfoDTO
    {
        public string NickName { get; set; }

        public PlayerInfoDTO() { }

        /// <summary>
        /// A missing element leaves NickName null.
        /// </summary>
        public PlayerInfoDTO(XElement xe)
        {
            NickName = xe?.Element("NickName").GetString(null);
        }
    }
}
