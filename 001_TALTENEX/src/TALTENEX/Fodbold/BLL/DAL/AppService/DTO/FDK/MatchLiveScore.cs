/*
 * One live-score event: type, team, up to two persons, minute plus extra minute, priority and a
 * highlight clip window.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchLiveScore
	{
		public int Id { get; set; }
		public int EventTypeId { get; set; }
		public string EventTypeName { get; set; }
		public int? TeamId { get; set; }
		public PersonModel Person { get; set; }
		public PersonModel Person2 { get; set; }
		public int? Minute { get; set; }
		public int? ExtraMinute { get; set; }
		public int? Priority { get; set; }
        /// <summary>
        /// Casing differs from HighlightVideoDuration below; mappings must use each name exactly.
        /// </summary>
        public int? HighLightVideoStart { get; set; }
        public int? HighlightVideoDuration { get; set; }
	}
}
