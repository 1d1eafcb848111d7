/*
 * Wallet card kinds, numbered 1 to 7, so zero is not a named member.
 */
namespace WalletLib.BLL;

public enum CardType
{
    AccessCard = 1,
    ClubCard = 2,
    CoachLicense = 3,
    RefereeID = 4,
    AdvantageCard = 5,
    ClubAccessCard = 6,
    CompanyCard = 7
}
