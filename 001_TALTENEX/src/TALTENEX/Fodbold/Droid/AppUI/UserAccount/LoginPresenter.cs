// Shows the login page as a dialog and, by how it was closed, runs the caller's action or opens the next account page.
using System;
using Android.App;
using AndroidX.AppCompat.App;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    public static class LoginPresenter
    {
        public static void Present(Activity activity) => Present(activity, (Action)null, null);

        public static void Present(Activity activity, Action loggedInAction) => Present(activity, loggedInAction, null);

        /// <summary>The rationale tells the user why the page they chose needs a login.</summary>
        public static void Present(Activity activity, string rationale, Action loggedInAction)
        {
            Present(activity, loggedInAction, null);
            if (rationale.HasVisibleCharacters())
                DialogUtils.Toast.Show(rationale);
        }

        /// <summary>
        /// loggedInAction runs after a successful login; destroyedAction when the page is closed
        /// without any choice (for example by back).
        /// </summary>
        public static void Present(Activity activity, Action loggedInAction, Action destroyedAction)
        {
            var login = new LoginFragment();
            login.OnDialogDismiss += (_, _) =>
            {
                switch (login.DismissState)
                {
                    case LoginFragment.DismissStates.LoggedIn:
                        loggedInAction?.Invoke();
                        break;
                    case LoginFragment.DismissStates.CreateAccount:
                        new CreateTALTENEXAccountMenuFragment().Push();
                        break;
                    case LoginFragment.DismissStates.ForgotCredentials:
                        new ForgotPasswordFragment().Present();
                        break;
                    case LoginFragment.DismissStates.None:
                        // A single sign-on login sets only the view model's state.
                        if (login.ViewModel?.DismissState == LoginViewModel.DismissStates.LoggedIn)
                            loggedInAction?.Invoke();
                        break;
                }
            };
            login.OnDialogDestroyed += (_, _) => destroyedAction?.Invoke();

            if (activity is AppCompatActivity host && host != SSApplication.CurrentActivity)
            {
                login.IsPresented = true;
                login.Show(host.SupportFragmentManager, nameof(LoginFragment) + "_Tag");
            }
            else
            {
                login.Present();
            }
        }
    }
}
