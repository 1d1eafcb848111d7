/*
 * Message naming a system-monitor action; the parameterless constructor leaves Action at
 * Undefined, the first enum value.
 */
using System;

namespace AlreTor.BLL.Messaging
{
	public class SystemMonitorMessage
	{
		public enum MessageAction
        {
			Undefined,
			DisplaySystemUpdate
        }

        public SystemMonitorMessage()
        {
        }

		public SystemMonitorMessage(MessageAction action)
        {
			Action = action;
		}

		public MessageAction Action { get; set; }
	}
}
