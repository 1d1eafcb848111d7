/*
 * Undefined is 0 and default; ServiceProxy, 1, is the only other member.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum TimeoutGenerator{

		Undefined,
		ServiceProxy

	}

}
