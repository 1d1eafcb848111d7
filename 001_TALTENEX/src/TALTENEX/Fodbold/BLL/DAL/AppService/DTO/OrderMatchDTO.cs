using System;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A user's notification order for one match (GetUserNotificationMatch): whether live score
    /// notifications are on, and the text the service gives for the subscribe dialog.
    /// </summary>
    public class OrderMatchDTO : BaseDTO
    {
        public bool Livescore { get; set; }
        public string LivescoreMatchSubscriptionText { get; set; }

        public static ServiceResult<OrderMatchDTO> ParseSingle(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<OrderMatchDTO>(new OrderMatchDTO
                {
                    Livescore = xe.Element("LiveScore").GetBoolean(),
                    LivescoreMatchSubscriptionText = xe.Element("LivescoreMatchSubscriptionText").GetString("")
                });
            }
            catch (Exception ex)
            {
                return new ServiceResult<OrderMatchDTO>(false, ex);
            }
        }
    }
}
