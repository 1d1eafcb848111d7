/*
 * Drives a login screen with three ways in: username and password, and Facebook or Apple sign-in
 * results that arrive as message-bus events. The credential command and the SSO handler both look
 * up a remote user through AuthorizationUtils, store the login on the device, then finalize the
 * login. When an SSO lookup finds no user, or one with status code -1, a linking dialog opens; in
 * it the user can give existing credentials to attach the SSO ID, or skip to create an account.
 * LoginTypeProgressing is shared state: each flow sets it first, and later steps read it to pick
 * the provider and the stored login type. RemoteUser, LogInSuccess and DismissState carry the
 * outcome to the view.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.Auth;
using AlreTor.BLL.Timing;
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        #region Nested Types

        /// <summary>
        /// In this class only CreateAccount, LoggedIn and IncompleteUser are assigned, all from the
        /// SSO linking dialog.
        /// </summary>
        public enum DismissStates
        {
            None,
            CreateAccount,
            LoggedIn,
            ForgotCredentials,
            ResetPassword,
            IncompleteUser
        }

        /// <summary>
        /// Page request that carries callbacks for a completed login and for teardown; with the
        /// one-argument constructor, DestroyedAction stays null.
        /// </summary>
        public class LoginPageRequest : AppPageManager.PageRequest
        {
            public Action LoggedInAction { get; private set; }
            public Action DestroyedAction { get; private set; }

            public LoginPageRequest(Action loggedInAction)
                : base((string)null)
            {
                LoggedInAction = loggedInAction;
            }

            public LoginPageRequest(Action loggedInAction, Action destroyedAction)
                : base((string)null)
            {
                DestroyedAction = destroyedAction;
                LoggedInAction = loggedInAction;
            }
        }

        /// <summary>
        /// Dialog state for linking an SSO identity to an existing account: the view model fills
        /// InfoText, SSO and Provider, and the Save handler reads Username, Password and Skipped
        /// back from it.
        /// </summary>
        public class ConnectUserToSsoViewInteraction : FootballDialogViewInteraction
        {
            public string InfoText { get; set; }
            public SsoInfo SSO { get; set; }
            public SingleSignOnProvider Provider { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public bool Skipped { get; set; }
        }

        #endregion

        #region View Text

        public string TALTENEXLoginInfoTextL1 => "Indtast dit TALTENEX-login her";
        public string TALTENEXLoginInfoTextL2 => "- det samme som du anvender på Mit TALTENEX (login på TALTENEX's/lokalunionernes hjemmesider)";

        #endregion

        #region Values

        private string _username;
        private string _password;

        public string Username
        {
            get => _username;
            set => this.RaiseAndSetIfChanged(ref _username, value);
        }

        public string Password
        {
            get => _password;
            set => this.RaiseAndSetIfChanged(ref _password, value);
        }

        private bool _logInProgressing;
        private bool _logOutProgressing;
        private TaltenexUser _remoteUser;
        private bool _gettingRemoteUser;
        /// <summary>
        /// Null while an attempt runs, then true or false once it ends, so the view can tell
        /// pending from failed.
        /// </summary>
        private bool? _logInSuccess;
        private bool? _logOutSuccess;
        private ConnectUserToSsoViewInteraction _connectUserToSsoViewInteraction;

        public bool LogInProgressing
        {
            get => _logInProgressing;
            set => this.RaiseAndSetIfChanged(ref _logInProgressing, value);
        }

        public bool LogOutProgressing
        {
            get => _logOutProgressing;
            set => this.RaiseAndSetIfChanged(ref _logOutProgressing, value);
        }

        public TaltenexUser RemoteUser
        {
            get => _remoteUser;
            set => this.RaiseAndSetIfChanged(ref _remoteUser, value);
        }

        public bool GettingRemoteUser
        {
            get => _gettingRemoteUser;
            set => this.RaiseAndSetIfChanged(ref _gettingRemoteUser, value);
        }

        public bool? LogInSuccess
        {
            get => _logInSuccess;
            set => this.RaiseAndSetIfChanged(ref _logInSuccess, value);
        }

        public bool? LogOutSuccess
        {
            get => _logOutSuccess;
            set => this.RaiseAndSetIfChanged(ref _logOutSuccess, value);
        }

        public DismissStates DismissState { get; set; }
        public int LoginTypeProgressing { get; set; }

        /// <summary>
        /// The values of LoginTypeProgressing: 1 username and password, 2 Facebook, 3 Apple.
        /// </summary>
        public static class LoginTypes
        {
            public const int TALTENEXLogin = 1;
            public const int FacebookLogin = 2;
            public const int AppleLogin = 3;
        }
        /// <summary>
        /// Result of user.Validate() after an SSO login or account link; the credential path does
        /// not set it.
        /// </summary>
        public bool IsTaltenexUserValid { get; set; }
        /// <summary>
        /// Most recent SSO info received, set at the start of HandleSsoInfo.
        /// </summary>
        public SsoInfo SSO { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// The expression body builds a new command on every read. It can run only when both fields
        /// hold visible characters and no login is in progress.
        /// </summary>
        public ReactiveCommand<Unit, bool> LogInByCredentials => ReactiveCommand.CreateFromTask<Unit, bool>(
            _ => LogInByCredentialsImpl(),
            this.WhenAnyValue(
                x => x.Username,
                x => x.Password,
                x => x.LogInProgressing,
                (un, pw, lp) =>
                    un.HasVisibleCharacters() &&
                    pw.HasVisibleCharacters() &&
                    !lp));

        /// <summary>
        /// No can-execute condition, so logout stays enabled even while a logout is running.
        /// </summary>
        public ReactiveCommand<Unit, bool> LogOut => ReactiveCommand.CreateFromTask<bool>(
            _ => LogOutImpl());

        #endregion

        #region Initialization

        public LoginViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.US;
            // Prefills the username from the first stored account, if there is one.
            var userAccount = UserAccount.GetFirst();
            if (userAccount != null)
                Username = userAccount.Username;

            valueObservables.Add(RxMessageBus.Listen<SsoInfo>("FacebookUserInfoReceived").Subscribe(sso =>
            {
                // The login type must be set before HandleSsoInfo, which derives the provider from
                // it.
                LoginTypeProgressing = LoginTypes.FacebookLogin;

                HandleSsoInfo(sso);
            }));

            valueObservables.Add(RxMessageBus.Listen<SsoInfo>("AppleSignInUserInfoReceived").Subscribe(sso =>
            {
                LoginTypeProgressing = LoginTypes.AppleLogin;

                HandleSsoInfo(sso);
            }));
        }

        #endregion

        async Task<bool> LogInByCredentialsImpl()
        {
            // Clearing LogInSuccess first lets the view tell this attempt apart from a previous
            // result.
            LogInSuccess = null;
            LogInProgressing = true;
            LoginTypeProgressing = LoginTypes.TALTENEXLogin;

            await Task.Delay(250);

            var user = await AuthorizationUtils.GetUser(Username, Password, LoginTypeProgressing);

            RemoteUser = user;

            // Cleared before FinalizeLogin runs, so the command's can-execute turns true again
            // while finalization is still awaited.
            LogInProgressing = false;

            var success = user != null;

            if (success)
            {
                // Credentials are stored as soon as the lookup returns a user, before
                // FinalizeLogin, so they stay stored even if finalization returns false.
                RequestWriteLoginInfoToDeviceStorage(Username, Password, LoginTypeProgressing);

                success = await AuthorizationUtils.FinalizeLogin(user, LoginTypeProgressing, true);
            }

            LogInSuccess = success;

            // Value is safe here because LogInSuccess was just set to a non-null bool.
            return LogInSuccess.Value;
        }

        async Task<bool> LogOutImpl()
        {
            LogOutSuccess = null;
            LogOutProgressing = true;

            var success = await AuthorizationUtils.LogOutUser();

            // The result is published before the progress flag clears, so observers of
            // LogOutProgressing already see the outcome.
            LogOutSuccess = success;

            LogOutProgressing = false;

            return LogOutSuccess.Value;
        }

        /// <summary>
        /// Started fire-and-forget from the message-bus subscriptions, so callers do not await it
        /// and cannot see its result.
        /// </summary>
        async void HandleSsoInfo(SsoInfo sso)
        {
            SSO = sso;

            // Subtracting one turns the login type into a provider value, for example AppleLogin 3
            // becomes 2 cast to SingleSignOnProvider. This only works if LoginTypeProgressing was
            // set by one of the constructor subscriptions.
            var ssoProvider = (SingleSignOnProvider)(LoginTypeProgressing - 1);
            
            var user = await AuthorizationUtils.GetUserBySSO(sso, ssoProvider);
            if (user != null)
            {
                RemoteUser = user;

                LogInProgressing = false;

                var success = user != null;

                if (success)
                {
                    // The SSO email and provider ID are copied onto the user only when the SSO
                    // info has an email, so with a null email the ID is not set here either.
                    if (sso.Email != null)
                    {
                        user.Email = sso.Email;

                        if (ssoProvider == SingleSignOnProvider.Facebook)
                            user.FacebookId = sso.ID;

                        if (ssoProvider == SingleSignOnProvider.Apple)
                            user.AppleId = sso.ID;
                    }

                    // A status code of -1 sends the user to the same linking dialog as a missing
                    // user, instead of finishing the login.
                    if (user.StatusCode == -1)
                    {
                        BeginConnectUserToSSO(sso, ssoProvider);
                    }
                    else
                    {
                        // The SSO ID is stored in the slot where the credential flow stores the
                        // password, paired with the SSO login type.
                        RequestWriteLoginInfoToDeviceStorage(user.Username, sso.ID, LoginTypeProgressing);

                        if (ssoProvider == SingleSignOnProvider.Facebook)
                            user.MergeWithFacebookId(sso.Email, sso.FullName, sso.ID);

                        if (ssoProvider == SingleSignOnProvider.Apple)
                            user.MergeWithAppleId(sso.Email, sso.FullName, sso.ID);

                        IsTaltenexUserValid = user.Validate();

                        success = await AuthorizationUtils.FinalizeLogin(user, LoginTypeProgressing, true);

                        LogInSuccess = success;
                    }
                }
            }
            else
            {
                BeginConnectUserToSSO(sso, ssoProvider);
            }
        }

        /// <summary>
        /// Builds the provider-specific prompt and opens the linking dialog. Facebook text shows
        /// the email and Apple text shows the full name; any other provider gets an empty string.
        /// </summary>
        void BeginConnectUserToSSO(SsoInfo sso, SingleSignOnProvider provider)
        {
            var newLine = "\r\n";

            var infoText = provider switch
            {
                SingleSignOnProvider.Facebook =>
                    $"Du er logget på Facebook som{newLine}{sso.Email}." +
                    $"{newLine}{newLine}Der blev ikke fundet en TALTENEX bruger som matcher denne Facebook bruger." +
                    $"{newLine}{newLine}Indtast brugernavn/adgangskode hvis du har en eksisterende TALTENEX bruger som skal kædes sammen med Facebook brugeren, eller spring over for at oprette en ny TALTENEX bruger.",
                SingleSignOnProvider.Apple =>
                    $"Du er logget på med Apple SignIn som{newLine}{sso.FullName}." +
                    $"{newLine}{newLine}Der blev ikke fundet en TALTENEX bruger som matcher dette Apple ID." +
                    $"{newLine}{newLine}Indtast brugernavn/adgangskode hvis du har en eksisterende TALTENEX bruger som skal kædes sammen med Apple ID'et, eller spring over for at oprette en ny TALTENEX bruger.",
                _ =>
                    ""
            };

            // Kept in a field because the Save closure reads the values the view has entered into
            // this same instance.
            _connectUserToSsoViewInteraction = new ConnectUserToSsoViewInteraction
            {
                InfoText = infoText,
                SSO = sso,
                Provider = provider,
                Save = async () =>
                {
                    // Skipping makes no remote call: it records CreateAccount and closes the
                    // dialog.
                    if (_connectUserToSsoViewInteraction.Skipped)
                    {
                        DismissState = DismissStates.CreateAccount;

                        _connectUserToSsoViewInteraction.Exit();
                    }
                    else
                    {
                        ShowHudSpinner();

                        // Started before the lookup and awaited after it, so the 750 given here
                        // spans the GetUser call.
                        var throttle = Throttle.Initialize(750);

                        // The 1 is LoginTypes.TALTENEXLogin: linking always checks plain
                        // credentials, whatever the SSO provider is.
                        var user = await AuthorizationUtils.GetUser(
                            _connectUserToSsoViewInteraction.Username,
                            _connectUserToSsoViewInteraction.Password,
                            1);

                        RemoteUser = user;

                        await throttle.Finalize();

                        // Exit is not called on this branch, so the dialog stays open and the user
                        // can enter credentials again.
                        if (RemoteUser == null)
                        {
                            DismissHud();

                            await AwaitAlertDialog(
                                "Vi fandt desværre ikke en TALTENEX bruger med de indtastede login oplysninger.",
                                TXT.Info);
                        }
                        else
                        {
                            // Stores the linked username with the SSO ID and the SSO login type,
                            // the same pairing HandleSsoInfo stores for a direct SSO login.
                            RequestWriteLoginInfoToDeviceStorage(
                                _connectUserToSsoViewInteraction.Username,
                                sso.ID,
                                LoginTypeProgressing);

                            switch (provider)
                            {
                                case SingleSignOnProvider.Facebook:
                                {
                                    RemoteUser.FacebookId = sso.ID;

                                    break;
                                }
                                case SingleSignOnProvider.Apple:
                                {
                                    RemoteUser.AppleId = sso.ID;

                                    break;
                                }
                            }

                            // Passes false as the third argument, where the other two login paths
                            // pass true.
                            var success = await AuthorizationUtils.FinalizeLogin(RemoteUser, LoginTypeProgressing, false);

                            // A failed finalization still closes the dialog, but DismissState
                            // reports IncompleteUser instead of LoggedIn.
                            DismissState = success ? DismissStates.LoggedIn : DismissStates.IncompleteUser;

                            // The SSO ID is sent to the server whatever the finalization result
                            // was, using AuthorizationUtils.LocalUser rather than RemoteUser.
                            await ServiceAPI.User.UpdateSsoID(AuthorizationUtils.LocalUser, provider, sso.ID);

                            DismissHud();

                            _connectUserToSsoViewInteraction.Exit();

                            IsTaltenexUserValid = RemoteUser.Validate();

                            await Task.Delay(250);

                            // On this path LogInSuccess is set to true whatever FinalizeLogin
                            // returned; DismissState carries that outcome instead.
                            LogInSuccess = true;
                        }
                    }
                }
            };

            StartViewInteraction(_connectUserToSsoViewInteraction);
        }
    }
}
