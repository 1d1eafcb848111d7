/*
 * Summarises one thread for a list, taking its activity time and unread state from LastMessage.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication
{
	public class ThreadModel
	{
		public int Id { get; set; }
		public string UnionName { get; set; }
		public bool HasFiles { get; set; }
		public int MessageCount { get; set; }
		public bool IsCreatedByPerson { get; set; }
		public ThreadMessageModel LastMessage { get; set; }
		public DateTime Created { get; set; }

		/// <summary>
		/// With no LastMessage the thread's own Created is used.
		/// </summary>
		public DateTime ActivityStamp => LastMessage?.Created ?? Created;
		/// <summary>
		/// A null LastMessage gives false; only the last message's IsRead counts.
		/// </summary>
		public bool HasUnreads => LastMessage?.IsRead == false;
	}
}
