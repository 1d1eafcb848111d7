/*
 * Gives the secure storage keys for saved login and biometric credentials; development builds get
 * separate test keys, so they read and write different entries than release builds.
 */
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class KeyUtils
    {
        public static string GetLoginCredentialsStorageKey() => Global.AppVersion.IsDevelopment ? "dk_taltenex_Fodbold20_credentials_test" : "dk_taltenex_Fodbold20_credentials";
        public static string GetBiometricCredentialsStorageKey() => Global.AppVersion.IsDevelopment ? "dk_taltenex_Fodbold_user_test" : "dk_taltenex_Fodbold_user";
    }
}
