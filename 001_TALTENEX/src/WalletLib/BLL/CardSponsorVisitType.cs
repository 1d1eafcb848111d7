/*
 * Kinds of card sponsor visit, numbered from 1, so a default zero value matches no member.
 */
namespace WalletLib.BLL;

public enum CardSponsorVisitType {
    Wallet = 1,
    CardFlipSide = 2,
    List = 3,
    SponsorPage = 4,
    ExternalLink = 5,
    BrugFordel = 6
}
