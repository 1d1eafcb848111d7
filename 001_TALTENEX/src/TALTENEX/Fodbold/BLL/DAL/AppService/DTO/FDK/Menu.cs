/*
 * One app menu entry with display texts, category, icon, target page, per-platform version
 * strings, ordering priorities, beta and new flags and a badge count.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Menu
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int CategoryPriority { get; set; }
        public string IconName { get; set; }
        public string PageName { get; set; }
        public string IOSVersion { get; set; }
        public string AndroidVersion { get; set; }
        public int Priority { get; set; }
        public bool IsBeta { get; set; }
        public bool IsNew { get; set; }
		/// <summary>
		/// Null means no badge value was supplied, as distinct from 0.
		/// </summary>
		public int? BadgeCount { get; set; }
	}
}
