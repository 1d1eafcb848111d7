/*
 * Relation kind; None is 0, the default when nothing is set.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum ContactRelationType{

		None,
		Contact,
		Responsibility

	}

}
