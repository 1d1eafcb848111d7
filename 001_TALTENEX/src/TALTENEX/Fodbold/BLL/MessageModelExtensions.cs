/*
 * Provides message-category tests on a MessageModel by forwarding to the NotificationSetting
 * predicates in NotificationSettingDtoExtensions. Those predicates compare the setting's Id
 * against fixed id sets. Every method here returns false when the message has no
 * NotificationSetting, so callers can test any message without a null check. The request, response
 * and status tests each match one of the ids 12, 13 and 14 that IsMatchPracticeMessage accepts. A
 * message that passes any of those three therefore also passes IsMatchPracticeMessage.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL
{
    public static class MessageModelExtensions
    {
        /// <summary>
        /// True for setting ids 1, 2, 3, 4, 8, 9 and 16.
        /// </summary>
        public static bool IsHOActivityMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsHOActivityMessage();
        }

        /// <summary>
        /// True only for setting id 10.
        /// </summary>
        public static bool IsUserMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsUserMessage();
        }

        /// <summary>
        /// True for setting ids 6 and 7.
        /// </summary>
        public static bool IsHOCommunicationBoardMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsHOCommunicationBoardMessage();
        }

        public static bool IsMatchPracticeMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsMatchPracticeMessage();
        }

        public static bool IsMatchPracticeRequestMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsMatchPracticeRequestMessage();
        }

        public static bool IsMatchPracticeResponseMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsMatchPracticeResponseMessage();
        }

        public static bool IsMatchPracticeResponseStatusMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsMatchPracticeResponseStatusMessage();
        }

        /// <summary>
        /// True only for setting id 30.
        /// </summary>
        public static bool IsExerciseTraining(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }

            return message.NotificationSetting.IsExerciseTraining();
        }
        
        /// <summary>
        /// True for setting ids 5 and 15.
        /// </summary>
        public static bool IsMatchTeamCardMessage(this MessageModel message)
        {
            if (message.NotificationSetting == null)
            {
                return false;
            }
            
            return message.NotificationSetting.IsMatchTeamCardMessage();
        }
    }
}
