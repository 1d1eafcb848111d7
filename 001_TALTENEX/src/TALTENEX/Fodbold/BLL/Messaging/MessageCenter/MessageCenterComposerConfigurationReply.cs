/*
 * Composer setting for replying, carrying the message being answered.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Newtonsoft.Json;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;

namespace TALTENEX.Fodbold.BLL.Messaging.MessageCenter
{
    [JsonObject]
    public class MessageCenterComposerConfigurationReply : MessageCenterComposerConfiguration
    {
        public MessageModel OriginalMessage { get; set; }

        public MessageCenterComposerConfigurationReply()
        {
        }

        /// <summary>
        /// Fixes the mode to Reply. The parameterless constructor instead leaves the mode Undefined
        /// and OriginalMessage null until they are set.
        /// </summary>
        public MessageCenterComposerConfigurationReply(MessageModel originalMessage) :
            base(MessageCenterComposerMode.Reply)
        {
            OriginalMessage = originalMessage;
        }
    }
}
