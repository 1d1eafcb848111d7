/*
 * Holds one sortable list entry's display data: title and details with their font sizes, a left
 * image whose size defaults to 30, a priority and an untyped payload.
 */
using System.Collections.Generic;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels.Sortable
{
    public class SortableItem
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public float TitleFontSize { get; set; }
		public List<string> Details { get; set; }
		public float DetailsFontSize { get; set; }
		public ImageReference LeftImage { get; set; }
		public float LeftImageSize { get; set; } = 30f;
		public int Priority { get; set; }
		public object Payload { get; set; }
	}
}
