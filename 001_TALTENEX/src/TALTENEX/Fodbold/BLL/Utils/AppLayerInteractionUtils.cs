namespace TALTENEX.Fodbold.BLL.Utils;

using AlreTor.BLL;

/// <summary>
/// <para>The purpose of this utility class is to map views and view models when interaction between the android and ios project becomes necessary when accessing assets issued by the app layer.</para>
/// </summary>
public static class AppLayerInteractionUtils
{
    public static string GetUIClassPath(string subPath)
    {
        // Android maps to "Droid"; other platforms use the enum name, e.g.
        // "TALTENEX.Fodbold.Droid.Views.X" for subPath "Views.X".
        var platformReference = Global.AppPlatform == Platform.Android ? "Droid" : Global.AppPlatform.ToString();
        return string.Concat("TALTENEX.Fodbold.", $"{platformReference}", ".", subPath);
    }
}
