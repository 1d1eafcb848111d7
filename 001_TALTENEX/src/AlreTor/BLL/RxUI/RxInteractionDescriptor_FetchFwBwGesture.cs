/*
 * A descriptor carrying a message, forward and backward labels, and the action that goes with each
 * direction.
 */
using System;

namespace AlreTor.BLL.RxUI
{
	public class RxInteractionDescriptor_FetchFwBwGesture : RxInteraction.InteractionDescriptor
	{
		public string Message { get; set; }

		public string ForwardMessage { get; set; }

		public string BackwardMessage { get; set; }

		public Action ForwardAction { get; set; }

		public Action BackwardAction { get; set; }
	}
}
