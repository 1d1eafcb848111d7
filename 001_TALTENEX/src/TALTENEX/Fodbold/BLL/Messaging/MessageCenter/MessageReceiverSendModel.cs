/*
 * Pairs a person id with a player id for a receiver a message is sent to, and both default to
 * zero.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Newtonsoft.Json;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;

namespace TALTENEX.Fodbold.BLL.Messaging.MessageCenter
{
    public class MessageReceiverSendModel
    {
        public long Person { get; set; }
        public long Player { get; set; }

        public MessageReceiverSendModel()
        {
        }
    }
}
