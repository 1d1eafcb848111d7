/*
 * Builds notification info from an Android push message's key-value data. The text comes from
 * "Message", and the deep link from "DeepLink", or from "^d" when "DeepLink" is absent.
 */
using System.Collections.Generic;
using Android.OS;

namespace AlreTor.BLL.CurrentPlatform.Notification
{
    public class AndroidNotificationInfo : AlreTor.BLL.Notification.SSNotificationInfo
    {
        public Dictionary<string, string> MessageData { get; set; }

        public AndroidNotificationInfo()
        {

        }

        public AndroidNotificationInfo(Dictionary<string, string> messageData)
        {
            MessageData = messageData;
            // GetValueOrDefault leaves Message null when the key is missing.
            Message = messageData.GetValueOrDefault("Message");

            if (messageData.ContainsKey("DeepLink"))
            {
                DeepLink = BLL.Notification.SSNotificationCenter.ParseDeepLinkUrl(messageData["DeepLink"]);
            }
            else if (messageData.ContainsKey("^d"))
            {
                DeepLink = BLL.Notification.SSNotificationCenter.ParseDeepLinkUrl(messageData["^d"]);
            }
        }
    }
}
