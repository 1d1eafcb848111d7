using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A user's news notification order for one news feed (GetUserNotificationNews). Union is the
    /// feed's url code. DisplayName and Sort come from the app's own union list, not the service.
    /// </summary>
    public class OrderNewsDTO : BaseDTO
    {
        public string Union { get; set; }
        public bool IsNotification { get; set; }
        public string DisplayName { get; set; }
        public int Sort { get; set; }

        public static ServiceResult<OrderNewsDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<OrderNewsDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<OrderNewsDTO>(false, ex);
            }
        }

        /// <summary>
        /// Every OrderNews element below xe.
        /// </summary>
        public static List<OrderNewsDTO> GetList(XElement xe)
        {
            var list = new List<OrderNewsDTO>();
            foreach (var x in xe.Descendants("OrderNews"))
            {
                list.Add(new OrderNewsDTO
                {
                    Union = x.Element("Union").GetString(""),
                    IsNotification = x.Element("IsNotification").GetBoolean()
                });
            }
            return list;
        }
    }
}
