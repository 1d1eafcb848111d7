/*
 * Validation outcome; Undefined is 0, so an unset value never reads as Ok.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum MatchTeamCardDataValidation
    {
        Undefined,
        Ok,
        MatchDataInvalid,
        TeamCardNotEditable
    }
}
