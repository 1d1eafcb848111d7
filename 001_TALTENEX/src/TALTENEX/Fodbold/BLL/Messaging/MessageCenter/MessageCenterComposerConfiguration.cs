/*
 * Serializable message center composer setting that holds only the composer mode, which the
 * subclasses extend with their own data.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Newtonsoft.Json;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;

namespace TALTENEX.Fodbold.BLL.Messaging.MessageCenter
{
    [JsonObject]
    public class MessageCenterComposerConfiguration
    {
        public MessageCenterComposerMode ComposerMode { get; set; }

        /// <summary>
        /// Chains to the mode constructor with Undefined, so an instance made without arguments
        /// starts in that mode.
        /// </summary>
        public MessageCenterComposerConfiguration() : this(MessageCenterComposerMode.Undefined)
        {

        }

        public MessageCenterComposerConfiguration(MessageCenterComposerMode composerMode)
        {
            this.ComposerMode = composerMode;
        }
    }
}
