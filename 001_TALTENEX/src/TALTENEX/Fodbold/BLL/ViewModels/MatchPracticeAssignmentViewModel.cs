/*
 * Lets a user pick a club and ask it for access to the practice-match tool. The constructor builds
 * the GetClubs and RequestAccess commands and reads the user and person IDs once. The person ID is
 * then sent with both service calls. GetClubs loads the club list, stores it in Clubs, preselects
 * a club and sets CanRequestAccess from that selection, so it is expected to run before
 * RequestAccess. RequestAccess sends the request for the selected club and shows the server's
 * message, or the exception's message, in an alert.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeAssignmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Danish help text split into paragraphs by \n; as a const, its value is copied into any
        /// assembly that reads it at build time.
        /// </summary>
        public const string InfoText = "Træningskampsportalen er et værktøj, der skal hjælpe trænere med at finde mulige modstandere til træningskampe. Dette kan gøres på 2 måder.\n\n" +
                                       "1. Du kan oprette dit eget ønske om en træningskamp, som andre så kan byde ind på.\n2. Du kan søge efter andres ønsker, og byde ind på disse." +
                                       "\n\nTræningskampene dannes automatisk i systemet, når de er godkendt af begge parter.\n\n" +
                                       "\nFor at få adgang til værktøjet kræver det blot, at du har hvervet 'træningskamp-opretter' i din klub, og at du er tilføjet som holdkontakt på et stamhold i klubben. " +
                                       "Vælg blot din klub i listen og anmod om adgang. Herefter skal klubben blot acceptere din anmodning, og du er dermed klar til at påbegynde 'match-datingen'.";

        private int userId;
        /// <summary>
        /// Filled by UserAccount.ReadUserAndPerson in the constructor and passed unchanged to
        /// GetClubList and SavePersonClubAssignmentRequest.
        /// </summary>
        private long personId;
        private bool userLoggedIn;

        /*╔═════════════════════════╗
          ║    REACTIVE COMMANDS    ║
          ╚═════════════════════════╝*/
        public ReactiveCommand<Unit, List<ClubDTO>>     GetClubs            { get; private set; }
        public ReactiveCommand<Unit, DBReturnDTO>       RequestAccess       { get; private set; }

        /*╔═════════════════════════╗
          ║    REACTIVE PROPERTIES  ║
          ╚═════════════════════════╝*/
        [Reactive] public List<ClubDTO>                 Clubs               { get; set; }
        [Reactive] public ClubDTO                       SelectedClub        { get; set; }
        [Reactive] public bool                          GettingClubs        { get; set; }
        [Reactive] public bool                          CanRequestAccess    { get; set; } = false;

        /*╔═════════════════════════╗
          ║       CONSTRUCTOR       ║
          ╚═════════════════════════╝*/
        public MatchPracticeAssignmentViewModel()
        {
            // No canExecute argument is given, so both commands can always run; RequestAccessImpl
            // therefore checks SelectedClub itself.
            GetClubs        = ReactiveCommand.CreateFromTask((_) => GetClubsImpl());
            RequestAccess   = ReactiveCommand.CreateFromTask((_) => RequestAccessImpl());

            // Runs once per instance, so the IDs read here stay fixed for the life of this view
            // model.
            UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn);
        }

        private async Task<List<ClubDTO>> GetClubsImpl()
        {
            try
            {
                // Set before the timed call so a bound loading indicator covers both the request
                // and the padding delay below.
                GettingClubs = true;

                // Request Clubs
                StopWatch stopWatch = new StopWatch();
                stopWatch.Start();
                var result = await ServiceAPI.Club.GetClubList(personId, true);
                var clubs = result.Item2;
                int eTime = stopWatch.Stop();
                // Pads an empty result to at least 1.5 seconds: if the call took 400 ms and
                // returned no clubs, delayMillisecs is 1100 and the method waits that long; a
                // non-empty list, or a call slower than 1500 ms, returns without waiting.
                int delayMillisecs = 1_500 - eTime;
                if (clubs.NullOrEmpty() && delayMillisecs > 0)
                {
                    await Task.Delay(delayMillisecs);
                }
                // Item1 acts as the success flag; a failed call or a null or empty list all leave
                // Clubs as a new empty list, never null.
                Clubs = result.Item1 && clubs.NotNullAndAny() ? clubs : new List<ClubDTO>();
                GettingClubs = false;
                if (Clubs.NotNullAndAny())
                {
                    // The preselection is random, not the first club; when Clubs is empty,
                    // SelectedClub is not assigned and keeps its earlier value.
                    SelectedClub = Clubs.PickRandom();
                }
                CanRequestAccess = SelectedClub != null;
                return Clubs;
            }
            catch
            {

                // Any exception ends the command with null instead of a list, and GettingClubs is
                // reset on this path.
                GettingClubs = false;
                return null;
            }
        }

        private async Task<DBReturnDTO> RequestAccessImpl()
        {
            try
            {
                // Without a selection the method returns null at once: IsBusy is not set and no
                // alert is shown.
                if (SelectedClub == null)
                {
                    return null;
                }

                IsBusy = true;
                // An exception thrown here is caught below and turned into a DBReturnDTO, so the
                // command returns a value instead of faulting.
                var result = await ServiceAPI.Club.SavePersonClubAssignmentRequest(SelectedClub.ID, personId, "MatchPractice");
                // IsBusy is cleared on success here and on failure in the catch path.
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog(result.Message);
                return result;
            }
            catch (Exception e)
            {
                // FromException yields the same type as the service call, so subscribers to
                // RequestAccess get one result shape for both outcomes.
                var dReturn = DBReturnDTO.FromException(e);
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog(dReturn.Message);
                return dReturn;
            }
        }

        /*╔═══════════════╗
          ║    HELPERS    ║
          ╚═══════════════╝*/
        public ValueTuple<string, string>[] InfoTextParagraphs
        {
            get
            {
                // A new array is built on every get; each tuple pairs a heading with its body, and
                // ControlChars.NewLines(2) separates paragraphs inside a body.
                return new ValueTuple<string, string>[]
                {
                    new ValueTuple<string, string>("Du mangler adgang", "Når du har ramt denne side, så er det fordi din klub endnu ikke har tildelt dig de nødvendige rettigheder til at oprette træningskampe."+
                                                                      "Læs mere - og anmod om adgang - i bunden af siden her."),
                    new ValueTuple<string, string>("Hvad kan man herinde?", "Opret træningskamp er en løsning, der giver trænere og holdledere mulighed for at udfylde de grundlæggende oplysninger om de enkeltkampe, de planlægger. Og så kan klubbens kampfordeler nøjes med at godkende og fordele kampene ud på klubbens baner." +
                                                                          ControlChars.NewLines(2) + "Efter klubben har godkendt træningskampen, kan den tilføjes til KampKlar-holdet."),
                    new ValueTuple<string, string>("Anmod din klub om adgang", "For at få adgang til værktøjet kræver det, at din klub tildeler dig enten ‘KampKlar’ eller ‘Træningskamp-opretter’-rollen." +
                                                                             ControlChars.NewLines(2) + "Vælg din klub på listen og anmod om adgang."+
                                                                             "Herefter skal klubben blot acceptere din anmodning, og herefter er du klar til at oprette din første træningskamp.")
                };
            }
        }

        public string SubmitButtonText { get { return "Anmod om adgang"; } }
    }
}
