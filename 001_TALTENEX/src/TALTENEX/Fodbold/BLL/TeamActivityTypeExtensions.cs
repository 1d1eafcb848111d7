/*
 * Maps team activity types to the Danish labels shown to users.
 */
namespace TALTENEX.Fodbold.BLL;

public static class TeamActivityTypeExtensions
{
    /// <summary>
    /// Any value not listed, including one added to the enum later, maps to an empty string rather
    /// than null.
    /// </summary>
    public static string DisplayName(this TeamActivityType x)
        => x switch
        {
            TeamActivityType.Training => "Træning",
            TeamActivityType.Match => "Kamp",
            TeamActivityType.Other => "Andet",
            TeamActivityType.Competition => "Stævne",
            TeamActivityType.TrainingMatch => "Træningskamp",
            TeamActivityType.Meeting => "Møde",
            TeamActivityType.TALTENEXCompetition => "TALTENEX-Stævne",
            TeamActivityType.OtherMatch => "Øvrige kampe",
            TeamActivityType.Group => "Samling",
            _ => ""
        };
}
