/*
 * Wraps a single MediaInfo so a push notification can carry media.
 */
using AlreTor.BLL.Media;

namespace AlreTor.BLL.Messaging
{
	public class MediaAttachment
	{
		public MediaInfo Media { get; set; }
	}
}
