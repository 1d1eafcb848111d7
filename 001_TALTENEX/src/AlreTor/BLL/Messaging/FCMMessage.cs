/*
 * Plain property bag for one FCM message, including notification title and body. Data has no
 * access modifier, so only this class can reach it.
 */
using System.Collections.Generic;

namespace AlreTor.BLL.Messaging
{
	public class FCMMessage
	{
        public string CollapseKey { get; set; }

        Dictionary<string, string> Data { get; set; }


        public string From { get; set; }
        public string MessageId { get; set; }
        public string MessageType { get; set; }
        public int OriginalPriority { get; set; }
        public int Priority { get; set; }
        public long SentTime { get; set; }
        public string To { get; set; }
        public int Ttl { get; set; }
        public string NotificationBody { get; set; }
        public string NotificationTitle { get; set; }

	}
}
