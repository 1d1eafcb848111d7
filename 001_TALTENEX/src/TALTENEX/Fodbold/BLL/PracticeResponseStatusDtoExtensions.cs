using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL
{
	public static class PracticeResponseStatusDtoExtensions
    {
	    /// <summary>
	    /// Maps a practice response status to an image resource id: id 2 gets a green check mark,
	    /// id 3 a red cross, and any other id, including unknown ones, a question mark.
	    /// </summary>
	    public static int GetIcon(this PracticeResponseStatusDTO dto)
	    {
		    switch (dto.Id)
		    {
			    case 2:
				    return AppResources.GetImageResource("ListIcon_CheckMarkGreen");
			    case 3:
				    return AppResources.GetImageResource("ListIcon_RedCross");
				default:
					return AppResources.GetImageResource("ListIcon_QuestionMark");
		    }
	    }
    }
}
