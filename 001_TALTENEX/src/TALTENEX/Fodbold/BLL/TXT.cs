/*
 * Static catalogue of UI strings used across the app. Most properties look up translations through
 * TranslationManager: either a single key via Get(string), or several keys joined by
 * TranslationManager.GetCombined via the params overload. Other properties return fixed Danish
 * literals that bypass translation. Every property is a getter that computes its text on each
 * access rather than caching it, so the result reflects whatever TranslationManager returns at
 * that moment.
 */
using System;
using TALTENEX.Fodbold.BLL.Localization;

namespace TALTENEX.Fodbold.BLL
{
	public static class TXT
	{
		/// <summary>
		/// Placeholder texts passed straight through from TranslationManager properties, not looked
		/// up by key.
		/// </summary>
		public static string LoremIpsum { get { return TranslationManager.LoremIpsum; } }
		public static string LoremIpsumExtended { get { return TranslationManager.LoremIpsumExtended; } }
		public static string LoremIpsumShort { get { return TranslationManager.LoremIpsumShort; } }
		public static string HodorIpsum { get { return TranslationManager.HodorIpsum; } }
		public static string PirateIpsum { get { return TranslationManager.PirateIpsum; } }


		/// <summary>
		/// Fixed Danish literals like these are returned as written and never go through
		/// TranslationManager, so they stay the same whatever translation data is loaded.
		/// </summary>
		public static string Development { get { return "Udvikling"; } }
		public static string DevelopmentOnGoing { get { return "Der udvikles"; } }

		/// <summary>
		/// A carriage return plus line feed on every platform; NL below is a shorter alias for the
		/// same value.
		/// </summary>
		public static string NewLine { get { return "\r\n"; } }
		public static string NL { get { return NewLine; } }
		public static string Empty { get { return string.Empty; } }

		/// <summary>
		/// Product names and the passport title come from keys; Questionnaire below is a literal.
		/// </summary>
		public static string TALTENEX_ShortName { get { return Get("taltenex_short"); } }
		public static string TALTENEX_Name { get { return Get("taltenex_long"); } }
		public static string PassportTitle { get { return Get("passport_title"); } }
		public static string Questionnaire { get { return "Spørgeskema"; } }

		/// <summary>
		/// Single-key lookups bind to Get(string) rather than the params overload, because C#
		/// prefers a candidate that applies in its normal form over one that needs params
		/// expansion.
		/// </summary>
		public static string Ok { get { return Get("ok"); } }
		public static string Cancel { get { return Get("cancel"); } }
		public static string Yes { get { return Get("yes"); } }
		public static string No { get { return Get("no"); } }
		public static string Confirm { get { return Get("confirm"); } }
		public static string Edit { get { return Get("edit"); } }
		public static string Delete { get { return Get("delete"); } }
		public static string Remove { get { return Get("remove"); } }
		public static string Perform { get { return Get("perform"); } }
		/// <summary>
		/// Navigation and status words such as Back, Next and Saving are literals mixed into the
		/// keyed list; only the keyed entries follow translation changes.
		/// </summary>
		public static string Back { get { return "Tilbage"; } }
		public static string Next { get { return "Næste"; } }
		public static string Unfortunately { get { return "Desværre"; } }
		public static string Reset { get { return Get("reset"); } }
		public static string Info { get { return Get("info"); } }
		public static string Error { get { return Get("error"); } }
		public static string Close { get { return Get("close"); } }
		public static string Save { get { return Get("save"); } }
		public static string Changes { get { return Get("changes"); } }
		/// <summary>
		/// Two keys go to the params overload and are joined by TranslationManager.GetCombined,
		/// which decides how they are combined.
		/// </summary>
		public static string SaveChanges { get { return Get("save", "changes"); } }
		public static string Saving { get { return "Gemmer"; } }
		public static string CloseNoSave { get { return "Luk uden at gemme"; } }
		public static string SaveAndClose { get { return "Gem og luk"; } }
		public static string SaveAndExit { get { return "Gem og afslut"; } }
		public static string Send { get { return Get("send"); } }
		public static string SendTo { get { return Get("send", "to"); } }
		public static string Submitted { get { return Get("submitted"); } }
		public static string Fetch { get { return Get("fetch"); } }
		public static string Title { get { return Get("title"); } }
		public static string Headline { get { return Get("headline"); } }
		public static string Subheading { get { return Get("subheading"); } }
		public static string Comment { get { return Get("comment"); } }
		public static string Subject { get { return Get("subject"); } }
		public static string Message { get { return Get("message"); } }
		public static string Create { get { return Get("create"); } }
		public static string Continue { get { return Get("continue"); } }
		public static string Proceed { get { return Get("proceed"); } }
		public static string Approve { get { return Get("approve"); } }
		public static string Approved { get { return Get("approved"); } }
		public static string Thanks { get { return Get("thanks"); } }
		/// <summary>
		/// Built from Thanks, so it follows that translation and only appends an exclamation mark.
		/// </summary>
		public static string ThanksEx { get { return Thanks + "!"; } }
		public static string NotChosen { get { return Get("not_chosen"); } }
		public static string Pick { get { return Get("pick"); } }
		/// <summary>
		/// Each Pick* property combines the shared 'pick' key with a noun key, so changing the
		/// 'pick' translation alters all of them at once.
		/// </summary>
		public static string PickGender { get { return Get("pick", "gender"); } }
		public static string PickCategory { get { return Get("pick", "category"); } }
		public static string PickCountry { get { return Get("pick", "country"); } }
		public static string PickSeason { get { return Get("pick", "season"); } }
		public static string PickDate { get { return Get("pick", "date"); } }
		/// <summary>
		/// Uses the 'time_clock' key for the noun rather than a plain 'time' key.
		/// </summary>
		public static string PickTime { get { return Get("pick", "time_clock"); } }
		public static string PickImage { get { return Get("pick", "image"); } }
		public static string PickVenue { get { return Get("pick", "venue"); } }
		public static string PickClub { get { return Get("pick", "club"); } }
		public static string PickTeam { get { return Get("pick", "team"); } }
		public static string PickRow { get { return Get("pick", "row"); } }
		public static string PickAge { get { return Get("pick", "age"); } }
		public static string PickUnion { get { return Get("pick", "union"); } }
		public static string PickLevel { get { return Get("pick", "level"); } }
		public static string NoOptionsAvailable { get { return "Ingen tilgængelige valgmuligheder"; } }

		public static string MatchProgram { get { return Get("matchprogram"); } }
		public static string HOTitle { get { return Get("ho_title"); } }

		/// <summary>
		/// This group mixes literals and keys; only the Get calls follow translation changes.
		/// </summary>
		public static string MyFootball { get { return "Min Fodbold"; } }
		public static string MyFootballShortcuts { get { return "Mine Fodboldgenveje"; } }
		public static string FootballShortcuts { get { return "Fodboldgenveje"; } }
		public static string Search { get { return Get("search"); } }
		public static string Report { get { return Get("report"); } }
		public static string Settings { get { return Get("settings"); } }
		public static string Visibility { get { return Get("visibility"); } }
		public static string Help { get { return Get("help"); } }
		public static string Status { get { return Get("status"); } }
		public static string Apply { get { return Get("apply"); } }
		/// <summary>
		/// Another combined lookup, with 'choose' as the verb key instead of 'pick'.
		/// </summary>
		public static string ChooseTemplate { get { return Get("choose", "template"); } }
		public static string Username { get { return Get("username"); } }
		public static string Password { get { return Get("password"); } }
		public static string Email { get { return Get("email"); } }
		public static string SendEmail { get { return Get("send", "email"); } }
		public static string Reply { get { return Get("reply"); } }
		public static string Update { get { return Get("update"); } }
		/// <summary>
		/// Club registration wording is literal, while the request actions below combine a verb key
		/// with 'request'.
		/// </summary>
		public static string ClubRegistration { get { return "Indmeldelse"; } }
		public static string ClubDeregistration { get { return "Udmeldelse"; } }
		public static string All { get { return Get("all"); } }
		public static string Reject { get { return Get("reject"); } }
		public static string Rejected { get { return Get("rejected"); } }
		public static string SendRequest { get { return Get("send", "request"); } }
		public static string RejectRequest { get { return Get("reject", "request"); } }
		public static string ApproveRequest { get { return Get("approve", "request"); } }
		public static string Accept { get { return Get("accept"); } }
		public static string RequestIsProcessed { get { return "Anmodningen er behandlet"; } }
		public static string Remark { get { return Get("remark"); } }
		/// <summary>
		/// Noun, plural and imperative forms are separate literals.
		/// </summary>
		public static string Filter { get { return "Filter"; } }
		public static string Filters { get { return "Filtre"; } }
		public static string FilterImperative { get { return "Filtrér"; } }
		public static string Unknown { get { return Get("unknown"); } }
		public static string Club { get { return Get("club"); } }
		public static string Member { get { return "Medlem"; } }
		public static string Gender { get { return Get("gender"); } }
		public static string Age { get { return Get("age"); } }
		public static string AgeGroup { get { return Get("age_group"); } }
		public static string Birthdate { get { return "Fødselsdato"; } }
		public static string Birthday { get { return "Fødselsdag"; } }
		public static string PrimaryTeam { get { return Get("primary_team"); } }
		public static string Team { get { return Get("team"); } }
		/// <summary>
		/// Concatenates two separate lookups instead of using GetCombined. The 'team' text is
		/// followed directly by the 'name' text lowercased with the current culture, and no
		/// separator is added. If the translations were 'Hold' and 'Navn', the result would be
		/// 'Holdnavn'.
		/// </summary>
		public static string TeamName { get { return Get("team") + Get("name").ToLower(); } }
		public static string Player { get { return Get("player"); } }
		public static string Union { get { return Get("union"); } }
		public static string Referee { get { return Get("referee"); } }
		public static string RefereeSettlement { get { return Get("referee_settlement"); } }
		/// <summary>
		/// The three referee-settlement options are literals, while their heading RefereeSettlement
		/// is a key lookup.
		/// </summary>
		public static string RefereeSettlement_None { get { return "Ingen (vi sørger selv for dommer)"; } }
		public static string RefereeSettlement_FromLU { get { return "Dommer (påsættes af lokalunionen)"; } }
		public static string RefereeSettlement_TrioFromLU { get { return "Dommertrio (påsættes af lokalunionen)"; } }
		public static string Settlement { get { return Get("settlement"); } }
		public static string FieldType { get { return Get("field_type"); } }
		public static string Level { get { return Get("level"); } }
		public static string Venue { get { return Get("venue"); } }
		public static string Place { get { return Get("place"); } }
		/// <summary>
		/// Singular and plural share the 'lacking' key and differ only in the second key.
		/// </summary>
		public static string LackingInformation { get { return Get("lacking", "information"); } }
		public static string LackingInformationPlural { get { return Get("lacking", "information2"); } }
		public static string Please { get { return Get("please"); } }
		/// <summary>
		/// Numbered variants map to the separate keys 'please2' and 'please3'.
		/// </summary>
		public static string Please2 { get { return Get("please2"); } }
		public static string Please3 { get { return Get("please3"); } }
		/// <summary>
		/// Role texts are literal; PickTeamAssignment is spelled out rather than combined from
		/// 'pick' like the Pick* entries.
		/// </summary>
		public static string RoleAssignment { get { return "Hverv"; } }
		public static string TeamAssignment { get { return "Holdhverv"; } }
		public static string PickTeamAssignment { get { return "Vælg holdhverv"; } }
		public static string Misdemeanor { get { return Get("misdemeanor"); } }
		public static string AddToFavorites { get { return Get("add_to_favorites"); } }
		public static string RemoveFromFavorites { get { return Get("remove_from_favorites"); } }
		public static string Unsubscribe { get { return "Afmeld"; } }
		public static string Unsubscribe2 { get { return "Frameld"; } }
		/// <summary>
		/// Fee and price labels are literals with no translation key.
		/// </summary>
		public static string AdministrationFee { get { return "Administrationsgebyr"; } }
		public static string RegistrationPrice { get { return "Tilmeldingspris"; } }
		public static string TotalPrice { get { return "Pris i alt"; } }

		public static string NoPlayersAvailable { get { return Get("no_players_available"); } }
		public static string NoOfficialsAvailable { get { return Get("no_players_available"); } }
		public static string NoPlayersOrOfficialsAvailable { get { return "Der er ingen spillere eller officials tilgængelige"; } }

		/// <summary>
		/// Each keyed error message has its own key; the messages further down about picked images,
		/// page creation and missing input are literals.
		/// </summary>
		public static string DefaultErrorMessage { get { return Get("error_message"); } }
		public static string ErrorRetryLaterMessage { get { return Get("error_message_retry_later"); } }
		public static string DataTransferErrorMessage { get { return Get("data_transfer_error_message"); } }
		public static string DataTransferErrorMessageShort { get { return Get("data_transfer_error_message_short"); } }
		public static string UpdateErrorMessage { get { return Get("update_error_message"); } }
		public static string UpdateErrorRetryLaterMessage { get { return Get("update_error_retry_later_message"); } }
		public static string ServerCommunicationErrorMessage { get { return Get("server_communication_error_message"); } }
		public static string DeleteErrorMessage { get { return Get("delete_error_message"); } }
		public static string InsertErrorMessage { get { return Get("insert_error_message"); } }
		public static string PickedImageErrorMessage { get { return "Der synes at være et problem med det valgte billede - prøv igen eller prøv med et andet"; } }
		public static string PageCreationErrorMessage { get { return "Der skete en fejl ved oprettelse af siden"; } }
		/// <summary>
		/// Interpolated literal: ControlChars.NewLines(2) separates the two sentences, and each '"'
		/// char literal inserts a double quote around the button label.
		/// </summary>
		public static string NoFavoriteTeamsMessage { get { return $"Du har ingen favorithold endnu.{System.ControlChars.NewLines(2)}Klik på {'"'}Tilføj favoritter{'"'} for at komme i gang."; } }
		public static string MissingInputDataForUIErrorMessage { get { return "Siden kan ikke vises da der mangler input"; } }

		/// <summary>
		/// Screen-reader labels for the floating menu buttons, given as literals, with separate
		/// labels for opening and closing the main menu.
		/// </summary>
		public static string Accessibility_FloatingMenu_Home { get { return "Knap, gå til forsiden"; } }
		public static string Accessibility_FloatingMenu_ActivityList { get { return "Knap, gå til aktivitetslisten"; } }
		public static string Accessibility_FloatingMenu_MyFootball { get { return "Knap, gå til min fodbold"; } }
		public static string Accessibility_FloatingMenu_MainMenu_Open { get { return "Knap, åben hoved menu"; } }
		public static string Accessibility_FloatingMenu_MainMenu_Close { get { return "Knap, luk hoved menu"; } }

		public static string Button { get { return Get("button"); } }
		public static string PassportConditions { get { return "Privatlivspolitik"; } }

		/// <summary>
		/// KlubOffice texts and the access-check message are fixed literals.
		/// </summary>
		public static string KlubOfficeTitle { get { return "KlubOffice GO"; } }
		public static string KlubOfficeSubtitle { get { return "De vigtigste funktioner med på farten"; } }
		public static string HOAccessCheck { get { return "Tjekker adgang til aktivitet"; } }

		/// <summary>
		/// Singular and plural use separate keys rather than a combined lookup.
		/// </summary>
		public static string Opponent { get { return Get("opponent"); } }
		public static string Opponents { get { return Get("opponents"); } }

		/// <summary>
		/// Match statistic labels, each a single key.
		/// </summary>
		public static string Goal { get { return Get("goal"); } }
		public static string Goals { get { return Get("goals"); } }
		public static string Assists { get { return Get("assists"); } }

		/// <summary>
		/// The All* entries combine 'all' with a plural noun key such as 'seasons', rather than the
		/// singular 'season' used above.
		/// </summary>
		public static string Season { get { return Get("season"); } }
		public static string AllSeasons { get { return Get("all", "seasons"); } }
		public static string AllRows { get { return Get("all", "rows"); } }
		public static string AllTeams { get { return Get("all", "teams"); } }

		/// <summary>
		/// Single-key lookup that forwards straight to TranslationManager.Get.
		/// </summary>
		public static string Get(string key) { return TranslationManager.Get(key); }
		/// <summary>
		/// Params overload for two or more keys; a call with one key still resolves to Get(string)
		/// above.
		/// </summary>
		public static string Get(params string[] keys) { return TranslationManager.GetCombined(keys); }

	}
}
