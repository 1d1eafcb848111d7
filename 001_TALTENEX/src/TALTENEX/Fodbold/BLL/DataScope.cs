/*
 * Data scope filter; Undefined is 0, the default when nothing is chosen.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum DataScope{

		Undefined,
		All,
		My,
		Club,
		HO,
		Home,
		Away

	}

}
