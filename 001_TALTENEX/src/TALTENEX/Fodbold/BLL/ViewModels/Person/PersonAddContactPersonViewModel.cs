/*
 * Collects one or more email addresses and asks ServiceAPI to send them an invitation to be linked
 * as contact persons of the target person. The constructor fills the view texts. When the target
 * is not the local person, the info text also names the player. The SendContactPersonMail command
 * can run only while EmailInput passes ValidateEmailInput. It calls SendContactPersonMailImpl,
 * which normalises the input with CleanedEmailString, sends it, and stores the returned status in
 * SendContactPersonMailResult.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels.Person
{
    public class PersonAddContactPersonViewModel : HOViewModelBase
    {
        public PersonAddContactPersonViewModel(UnifiedPerson targetPerson) : base()
        {
            Person = targetPerson;
            // Only the local person's ID is filled in; it is compared with Person.ID to choose the
            // info text.
            CreatedByPerson = new PersonDTO { ID = AuthorizationUtils.LocalPerson.ID };

            ViewTitle = "Send email";
            ViewSubtitle = "Send 'opret som kontaktperson'-" + TXT.Get("email").ToLower();
            InfoText = Person.ID == CreatedByPerson.ID ?
                "Her har du mulighed for at sende en " + TXT.Get("email").ToLower() + " til spillerens kontaktpersoner/forældre, så de kan blive koblet sammen med spilleren.\r\n\r\nIndtast " + TXT.Get("emailaddress").ToLower() + " i feltet herunder og tryk 'Send' nederst."
                : "Her har du mulighed for at sende en " + TXT.Get("email").ToLower() + " til spillerens kontaktpersoner/forældre, så de kan blive koblet sammen med spilleren.\r\n\r\nSpilleren er: " + Person.FullName + "\r\n\r\nIndtast " + TXT.Get("emailaddress").ToLower() + " i feltet herunder og tryk 'Send' nederst.";
            EmailSupplementaryText = "Du kan indtaste flere " + TXT.Get("emails").ToLower() + " ved at adskille med komma eller semikolon";
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<DBReturnStatus> SendContactPersonMailImpl()
        {
            IsBusy = true;
            var cleanInput = CleanedEmailString(emailInput);
            // Waits half a second with IsBusy already on before making the request.
            await Task.Delay(500);
            SendContactPersonMailResult = await ServiceAPI.Person.SendPersonPlayerContactInvite((decimal)Person.ID, cleanInput);
            IsBusy = false;
            return SendContactPersonMailResult;
        }

        /// <summary>
        /// Returns false for null or empty input, and also when any non-blank entry fails IsEmail.
        /// Blank entries such as the middle of "A;;B" are skipped rather than rejected.
        /// </summary>
        public bool ValidateEmailInput(string input)
        {
            if (input.NullOrEmpty())
                return false;
            var cleaned = CleanedEmailString(input);
            // Splitting on ';' alone is enough because CleanedEmailString has already turned
            // commas into semicolons.
            var emails = cleaned.Split(';');
            bool result = true;
            emails.Where(x => x.HasVisibleCharacters()).ForEach(x => { if (!x.Trim().IsEmail()) result = false; });
            return result;
        }

        private string CleanedEmailString(string dirty)
        {
            if (dirty.NullOrEmpty())
                return "";

            // Example: " A, B; " becomes "A, B;" after Trim, "A,B;" once the spaces are removed,
            // and "A,B" after the trailing ';' is trimmed. Turning the comma into a semicolon then
            // gives "A;B".
            return dirty.Trim().Replace(" ", "").TrimEnd(';').TrimEnd(',').Replace(',', ';');
        }
        #region Commands and properties
        private string emailInput;
        public string EmailInput { get => emailInput; set => this.RaiseAndSetIfChanged(ref emailInput, value); }

        public string InfoText { get; private set; }
        public string EmailSupplementaryText { get; private set; }

        public UnifiedPerson Person { get; private set; }

        public PersonDTO CreatedByPerson { get; private set; }

        private DBReturnStatus sendContactPersonMailResult;
        public DBReturnStatus SendContactPersonMailResult { get => sendContactPersonMailResult; set => this.RaiseAndSetIfChanged(ref sendContactPersonMailResult, value); }

        private ReactiveCommand<Unit, DBReturnStatus> sendContactPersonMail;
        /// <summary>
        /// Created on first access. Its can-execute signal re-runs ValidateEmailInput on every
        /// EmailInput change, so the send action stays disabled until the text validates.
        /// </summary>
        public ReactiveCommand<Unit, DBReturnStatus> SendContactPersonMail => sendContactPersonMail ?? (sendContactPersonMail = ReactiveCommand.CreateFromTask(_ => SendContactPersonMailImpl(), this.WhenAnyValue(x => x.EmailInput, x => ValidateEmailInput(x))));
        #endregion
    }
}
