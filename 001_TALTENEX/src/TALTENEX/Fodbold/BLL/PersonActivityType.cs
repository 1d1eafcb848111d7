/*
 * Activity kind; Undefined is 0 and the default, others follow in order.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum PersonActivityType{

		Undefined,
		Training,
		Match,
		Other,
		Cup,
		Friendly,
		Meeting,
		Round,
		OtherMatch

	}

}
