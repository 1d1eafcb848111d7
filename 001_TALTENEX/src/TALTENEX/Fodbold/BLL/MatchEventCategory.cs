/*
 * Values run 0 to 3, then Referee jumps to 5; 4 names nothing.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MatchEventCategory{

		Undefined,
		LiveScore,
		Social,
		Facts,
		Referee = 5

	}

}
