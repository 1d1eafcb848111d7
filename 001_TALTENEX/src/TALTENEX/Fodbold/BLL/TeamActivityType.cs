/*
 * Team activity kinds from Undefined 0 to Group 9, numbered by declared position.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum TeamActivityType
    { 
		Undefined,
        Training,
        Match,
        Other,
        Competition,
        TrainingMatch,
        Meeting,
        TALTENEXCompetition,
        OtherMatch,
        Group,
    }

}
