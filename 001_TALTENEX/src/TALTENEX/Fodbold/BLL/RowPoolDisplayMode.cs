/*
 * Row 1 OR Pool 2 gives 3, RowPool, though the type lacks Flags.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum RowPoolDisplayMode{

		None,
		Row,
		Pool,
		RowPool

	}

}
