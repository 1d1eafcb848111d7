/*
 * A view model where the user types one or more e-mail addresses to send a contact-person
 * invitation for a given player. The constructor reads the logged-in person ID and uses it as the
 * sender. It also builds the info texts, naming the player only when the player is not the
 * logged-in person. Each change to EmailInput runs ValidateEmailInput, which enables or disables
 * SendContactPersonMail. Running the command normalizes the input with CleanedEmailString, calls
 * the HO service and stores the reply in SendContactPersonMailResult, with IsBusy raised while it
 * runs.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    /// <summary>
    /// Bruges når en spiller skal have 'opret som kontaktperson'-email sendt vedkommende
    /// </summary>
    public class HOSendCreateContactPersonEmailViewModel : HOViewModelBase
    {
        #region PROPERTIES

        public string InfoText { get; private set; }
        public string EmailSupplementaryText { get; private set; }

        public PersonDTO Person { get; private set; }
        public PersonDTO CreatedByPerson { get; private set; }

        /// <summary>
        /// Both are filled by ReadUserAndPerson in the constructor, and personId becomes
        /// CreatedByPerson.ID.
        /// </summary>
        private int userId;
        private long personId;

        #endregion PROPERTIES

        #region VISUAL PROPERTIES

        private string emailInput;

        public string EmailInput
        {
            get { return emailInput; }
            set { this.RaiseAndSetIfChanged (ref emailInput, value); }
        }

        private DBReturnDTO sendContactPersonMailResult;

        public DBReturnDTO SendContactPersonMailResult
        {
            get { return sendContactPersonMailResult; }
            // Set by SendContactPersonMailImpl after the service call, so a view can react to the
            // reply through change notification as well as through the command's own result.
            set { this.RaiseAndSetIfChanged (ref sendContactPersonMailResult, value); }
        }

        /// <summary>
        /// Kommando-property der bruges når der skal sendes kontaktpersonmail
        /// </summary>
        private ReactiveCommand<Unit, DBReturnDTO> sendContactPersonMail;

        public ReactiveCommand<Unit, DBReturnDTO> SendContactPersonMail
        {
            get
            {
                // The command is built on the first get and kept. It can run only while
                // ValidateEmailInput returns true, and that is re-checked on every change to
                // EmailInput.
                return sendContactPersonMail ?? (sendContactPersonMail = ReactiveCommand.CreateFromTask (_ => SendContactPersonMailImpl (), this.WhenAnyValue (x => x.EmailInput, x => ValidateEmailInput (x))));
            }
        }

        #endregion VISUAL PROPERTIES

        /// <summary>
        /// Skal have PersonDTO i ctor-params
        /// </summary>
        /// <param name="targetPerson">Den person som skal opretattil at have kontaktpersoner</param>
        public HOSendCreateContactPersonEmailViewModel (PersonDTO targetPerson)
        {
            UserAccount.ReadUserAndPerson (out userId, out personId);
            Person = targetPerson;
            // Only the ID is set. The sender object carries no name or other person data.
            CreatedByPerson = new PersonDTO { ID = personId };
            ViewTitle = "Send email";
            ViewSubtitle = $"Send 'opret som kontaktperson'-{TXT.Get ("email").ToLower ()}";
            // Equal IDs mean the logged-in person is the player. Only in the other case does the
            // text include the player's name.
            InfoText = Person.ID == CreatedByPerson.ID ? $"Her har du mulighed for at sende en {TXT.Get ("email").ToLower ()} til spillerens kontaktpersoner/forældre, så de kan blive koblet sammen med spilleren.\r\n\r\nIndtast {TXT.Get ("emailaddress").ToLower ()} i feltet herunder og tryk 'Send' nederst."
                : $"Her har du mulighed for at sende en {TXT.Get ("email").ToLower ()} til spillerens kontaktpersoner/forældre, så de kan blive koblet sammen med spilleren.\r\n\r\nSpilleren er: {Person.FullName}\r\n\r\nIndtast {TXT.Get ("emailaddress").ToLower ()} i feltet herunder og tryk 'Send' nederst.";
            EmailSupplementaryText = $"Du kan indtaste flere {TXT.Get ("emails").ToLower ()} ved at adskille med komma eller semikolon";
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<DBReturnDTO> SendContactPersonMailImpl ()
        {
            IsBusy = true;
            var cleaned = CleanedEmailString (emailInput);
            // The wait runs after IsBusy is set and before the request, so the busy state lasts at
            // least half a second.
            await Task.Delay (500);
            // Sends the player ID, the cleaned semicolon-separated address list and the sender's
            // person ID.
            SendContactPersonMailResult = await ServiceAPI.HO.SendContactPersonMail (Person.ID, cleaned, CreatedByPerson.ID);
            IsBusy = false;
            return SendContactPersonMailResult;
        }

        public bool ValidateEmailInput (string input)
        {
            // Null or empty input keeps the command disabled.
            if (input.NullOrEmpty ())
                return false;

            var strings = CleanedEmailString (input).Split (';');

            var valid = true;
            strings.Where (x => x.HasVisibleCharacters ()).ForEach (x =>
            {
                // One bad address makes the whole input invalid. Input made only of separators,
                // such as ";", cleans to an empty string, leaves no pieces to check and so counts
                // as valid.
                if (!x.Trim ().IsEmail ())
                    valid = false;
            });
            return valid;
        }

        private string CleanedEmailString (string dirty)
        {
            if (dirty.NullOrEmpty ())
                return "";
            return dirty.Trim ().Replace (" ", "").TrimEnd (';').TrimEnd (',').Replace (',', ';');
        }
    }
}
