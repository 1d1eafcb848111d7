/*
 * Template text codes 14, 21 and 22; zero, the default, matches none.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice{

    public enum TemplateTextType{

	    ResignMember	= 14,
	    NewMember		= 21,
	    PracticeMatch	= 22

    }

}
