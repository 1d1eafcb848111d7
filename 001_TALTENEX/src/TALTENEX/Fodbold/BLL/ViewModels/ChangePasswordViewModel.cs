// View model of the change-password and forgot-login pages (UserAccount screens).
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>What the page's top bar shows.</summary>
    public enum TopBarMode
    {
        Normal,
        Forgot
    }

    /// <summary>Why the password page is shown.</summary>
    public enum ChangePasswordIsWhen
    {
        ChangePassword,
        ResetLoginDetails
    }

    public class ChangePasswordViewModel : ViewModelBase
    {
        private string _oldPassword;
        private string _newPassword;
        private string _newPasswordRepeat;
        private string _email;
        private bool _matchingPasswords;
        private string _successMessage;

        public TopBarMode TopBar { get; }
        public ChangePasswordIsWhen IsWhen { get; }

        public string OldPassword { get => _oldPassword; set => this.RaiseAndSetIfChanged(ref _oldPassword, value); }
        public string NewPassword { get => _newPassword; set => this.RaiseAndSetIfChanged(ref _newPassword, value); }
        public string NewPasswordRepeat { get => _newPasswordRepeat; set => this.RaiseAndSetIfChanged(ref _newPasswordRepeat, value); }
        public string Email { get => _email; set => this.RaiseAndSetIfChanged(ref _email, value); }

        /// <summary>True when the old password is given and both new passwords are given and equal.</summary>
        public bool MatchingPasswords { get => _matchingPasswords; set => this.RaiseAndSetIfChanged(ref _matchingPasswords, value); }

        /// <summary>Set when the service accepted the change or the reset.</summary>
        public string SuccessMessage { get => _successMessage; set => this.RaiseAndSetIfChanged(ref _successMessage, value); }

        /// <summary>Gets an error code: 1 the service refused or failed, 2 no logged-in user.</summary>
        public Action<int> ErrorAction { get; set; }

        public ReactiveCommand<Unit, DBReturnStatus> Submit { get; }
        public ReactiveCommand<Unit, DBReturnStatus> ResetEmail { get; }

        /// <summary>
        /// Change-password use: the caller chooses the top bar, and the purpose is always
        /// ChangePassword.
        /// </summary>
        public ChangePasswordViewModel(TopBarMode mode) : this(mode, ChangePasswordIsWhen.ChangePassword) { }

        /// <summary>
        /// Forgot-login use: the top bar is always Forgot, and the caller chooses the purpose.
        /// </summary>
        public ChangePasswordViewModel(ChangePasswordIsWhen login) : this(TopBarMode.Forgot, login) { }

        private ChangePasswordViewModel(TopBarMode mode, ChangePasswordIsWhen login)
        {
            TopBar = mode;
            IsWhen = login;

            // The value is recomputed whenever any of the three fields changes, and the
            // subscription is kept in valueObservables. Example: old "a", new "x1" and repeat "x1"
            // give true; repeat "x2", or a blank old password, gives false.
            valueObservables.Add(this.WhenAnyValue(x => x.OldPassword, x => x.NewPassword, x => x.NewPasswordRepeat,
                    (o, n, r) => o.HasVisibleCharacters() && n.HasVisibleCharacters() && n == r)
                .Subscribe(x => MatchingPasswords = x));

            Submit = ReactiveCommand.CreateFromTask(SubmitImpl);
            // ResetEmail can only execute while Email has visible characters, so a blank field
            // keeps the reset disabled.
            ResetEmail = ReactiveCommand.CreateFromTask(ResetEmailImpl,
                this.WhenAnyValue(x => x.Email, e => e.HasVisibleCharacters()));
        }

        /// <summary>
        /// A logged-in user is required: a user id of zero or less reports error 2 and returns null
        /// without calling the service. Otherwise the service result decides. Success sets
        /// SuccessMessage to the service's text, or to a default Danish confirmation when that text
        /// is blank. A null or failed result reports error 1.
        /// </summary>
        private async Task<DBReturnStatus> SubmitImpl()
        {
            UserAccount.ReadUserAndPerson(out int userId, out _);
            if (userId <= 0)
            {
                ErrorAction?.Invoke(2);
                return null;
            }

            var result = await ServiceAPI.User.UpdateUserPassword(userId, OldPassword, NewPassword);
            if (result != null && result.IsSuccess)
                SuccessMessage = result.MessageText.HasVisibleCharacters() ? result.MessageText : "Din adgangskode er opdateret.";
            else
                ErrorAction?.Invoke(1);
            // The status is returned on failure too, and it may be null, so subscribers to Submit
            // see exactly what the service gave back.
            return result;
        }

        private async Task<DBReturnStatus> ResetEmailImpl()
        {
            // Surrounding spaces are trimmed before the address is sent. Success and error
            // handling match SubmitImpl, with a default message about the e-mailed login link.
            var result = await ServiceAPI.User.ResetUserPassword(Email.Trim());
            if (result != null && result.IsSuccess)
                SuccessMessage = result.MessageText.HasVisibleCharacters() ? result.MessageText : "Vi har sendt dig en e-mail med et link, så du kan logge ind.";
            else
                ErrorAction?.Invoke(1);
            return result;
        }
    }
}
