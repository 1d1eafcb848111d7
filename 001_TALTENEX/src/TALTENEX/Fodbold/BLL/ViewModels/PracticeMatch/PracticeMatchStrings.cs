/*
 * Holds the Danish user-facing text for the practice-match screens as compile-time constants. The
 * constants are grouped by screen: a general intro and empty-list messages come first, followed by
 * the user's own team form, the opponent form, the level form and the match-time form, each with
 * an info text and field placeholders. Because these are const, other assemblies copy the values
 * in when they are compiled, so any that read them must be rebuilt to pick up a changed text.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;

public struct PracticeMatchStrings
{
    /// <summary>
    /// This intro explains that practice matches agreed with other clubs must be approved by the
    /// user's club before they are created and before a referee can be requested.
    /// </summary>
    public const string GeneralInfoText = "Her kan du oprette træningskampe, som du har aftalt med andre klubber. Kampen skal godkendes af klubben i KlubOffice, før den bliver oprettet i systemet og der kan anmodes om en dommer. Hvis du er træner/holdleder For et hold i KampKlar, kan du få kampen i holdets kalender, når klubben har godkendt.";

    /// <summary>
    /// Empty-state messages for the pending, approved and unfiltered match lists.
    /// </summary>
    public const string NoPendingMatchesToDisplay = "Ingen afventende kampe at vise";

    public const string NoApprovedMatchesToDisplay = "Ingen godkendte kampe at vise";

    public const string NoMatchesToDisplay = "Ingen kampe at vise";


    /// <summary>
    /// Placeholders for the user's own team form: club, team name, optional base team, gender, age
    /// group and local union.
    /// </summary>
    public const string MyInfoFormClubPlaceholder = "Vælg din klub";
    public const string MyInfoFormTeamNamePlaceholder = "Angiv dit holdnavn";
    public const string MyInfoFormTeamPlaceholder = "Vælg evt. dit stamhold";
    public const string MyInfoFormGenderPlaceholder = "Vælg dit holds køn";
    public const string MyInfoFormDivisionPlaceholder = "Vælg dit holds alder";
    public const string MyInfoFormUnionPlaceholder = "Vælg din lokalunion";

    /// <summary>
    /// Explains that the opponent's local union is chosen before its club, and that entering a
    /// coach colleague's ID or e-mail gets that person notified once the club approves the match.
    /// </summary>
    public const string OpponentFormInfoText = "Vælg modstanderholdets lokalunion, og derefter klubben fra listen. Hvis du indtaster din trænerkollegas TALTENEXId eller e-mail, bliver vedkommende automatisk informeret, når træningskampen er godkendt af din klub.";

    public const string OpponentFormUnionPlaceholder = "Vælg modstanderholdets lokalunion";
    public const string OpponentFormClubPlaceholder = "Vælg modstanderholdets klub";
    public const string OpponentFormTeamNamePlaceholder = "Angiv modstanderholdets holdnavn";
    public const string OpponentFormGenderPlaceholder = "Vælg modstanderholdets køn";
    public const string OpponentFormDivisionPlaceholder = "Vælg modstanderholdets alder";
    public const string OpponentFormTALTENEXIdPlaceholder = "TALTENEXId på modstander";
    /// <summary>
    /// Footnote telling the user where the opponent's ID can be found.
    /// </summary>
    public const string OpponentFormTALTENEXIdFootnote = "DBUid'et fremfindes på profilsiden i Fodbold app'en eller under 'Mine oplysninger' på profil.example";
    public const string OpponentFormEmailPlaceholder = "Kontakt-email på modstander";
    public const string OpponentFormEmailFootnote = "Info sendes til denne mail ved kampgodkendelse";


    /// <summary>
    /// Level form intro, which also notes that a referee for the match can be ordered here.
    /// </summary>
    public const string LevelFormInfoText = "For at vi kan oprette træningskampen det rigtige sted, skal vi bruge nogle oplysninger om holdene. Her skal du også vælge, hvis du ønsker at bestille en dommer til kampen.";

    public const string LevelFormLevelPlaceholder = "Angiv kampens niveau";
    public const string LevelFormFieldTypePlaceholder = "Vælg banetypen";
    public const string LevelFormRefereeSettlementPlaceholder = "Vælg evt. dommertype";
    public const string LevelFormLevelHomeTeamPlaceholder = "Hold 1 - Angiv niveau";
    public const string LevelFormLevelAwayTeamPlaceholder = "Hold 2 - Angiv niveau";


    /// <summary>
    /// Match-time form intro, which states that pressing create sends the match to the user's club
    /// for approval.
    /// </summary>
    public const string MatchTimeFormGeneralInfoText = "Vælg hvornår og hvor I vil spille. Når du trykker ’Opret’, bliver kampen sendt til godkendelse i din klub.";

    /// <summary>
    /// Shown with the practice-match time slots the club has set for the user's base team, within
    /// which requests can be made.
    /// </summary>
    public const string MatchTimeFormTimeSlotsInfoText = "Din klub har oprettet følgende træningskampstidpunkter for dit stamhold, som du kan oprette træningskampsønsker indenfor.";

    public const string MatchTimeFormStadiumPlaceholder = "Angiv spillested";
    public const string MatchTimeFormFieldPlaceholder = "Vælg evt. et baneønske";
    public const string MatchTimeFormCommentPlaceholder = "Tilføj evt. en besked til klubben";
    /// <summary>
    /// Heading for the dialog where the message to the club is entered.
    /// </summary>
    public const string MatchTimeFormCommentDialogDescription = "Besked til klubben";
}
