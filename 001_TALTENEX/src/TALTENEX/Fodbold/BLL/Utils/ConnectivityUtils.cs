using Microsoft.Maui.Networking;
using System.Net;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.Utils;

public static class ConnectivityUtils
{
    public static void InitServices(bool forceLive = false)
    {
        //Define generic and reusable Taltenex idnetity and authorization objects
        var credentials = new NetworkCredential("AppService", "<service-password>");
        var authorizationHeader = new RequestHttpHeader("Authorization", "Basic <base64-credentials>");

        // The live and test services share the same credentials and header, and differ only in
        // host.
        ServiceInfo.DefaultService = new ServiceInfo("https://appservice.football-app.example" + GlobalApp.ServiceUrlPortExtension, credentials) { AuthorizationHeader = authorizationHeader };
        ServiceInfo.DefaultTestService = new ServiceInfo("https://appservicetest.football-app.example" + GlobalApp.ServiceUrlPortExtension, credentials) { AuthorizationHeader = authorizationHeader };

        var isTest = false;
        // Test mode comes from a bundle id ending in "test", ignoring case; forceLive always
        // selects live.
        if (!forceLive) isTest = Global.AppVersion.BundleIdentifier.EndsWith("test", StringComparison.OrdinalIgnoreCase);
        
        // Both flags are set from the same value so the service info and the data layer always
        // agree.
        ServiceInfo.IsTest = isTest;
        DAL.AppService.Config.Test.All = isTest;
    }

    /// <summary>
    /// Composes a consolidated user friendly message based on the current network connectivity and presents it along with a stipulated solution
    /// </summary>
    /// <param name="statement">What went wrong</param>
    /// <param name="solution">Recommended action</param>
    /// <returns></returns>
    public static string GetNetworkAwareFailureMessage(string statement, string solution)
    {
        return GetNetworkAwareFailureMessage(statement, [solution]);
    }

    /// <summary>
    /// Composes a consolidated user friendly message based on the current network connectivity and presents it along with a stipulated solution
    /// </summary>
    /// <param name="statement">What went wrong</param>
    /// <param name="solution">Recommended action(s)</param>
    /// <returns></returns>
    public static string GetNetworkAwareFailureMessage(string statement, string[] solution)
    {
        var newline = StringUtils.NewLine;
        var doublenewline = newline + newline;
        //--

        var compositeStatement = statement;
        var networkAwareStatement = "";
        // With no or limited connection, the caller's solutions are replaced by a single network
        // hint.
        switch (Connectivity.NetworkAccess)
        {
            case NetworkAccess.None:
            case NetworkAccess.Local:
                // A blank line is added only when there is visible statement text, so an empty
                // statement does not start with blank lines.
                if (compositeStatement.HasVisibleCharacters())
                    compositeStatement += doublenewline;
                networkAwareStatement = "Det ser ud til at du i øjeblikket mangler internetforbindelse.";
                compositeStatement += networkAwareStatement;
                solution = new string[1] { "Tjek venligst forbindelsen og prøv igen, eller prøv lidt senere." };
                break;
            case NetworkAccess.ConstrainedInternet:
                if (compositeStatement.HasVisibleCharacters())
                    compositeStatement += doublenewline;
                networkAwareStatement = "Det ser ud til at du i øjeblikket har begrænset internetforbindelse.";
                compositeStatement += networkAwareStatement;
                solution = new string[1] { "Tjek venligst forbindelsen og prøv igen, eller prøv lidt senere." };
                break;
            default:
                // With a connection and no solutions given, a short retry hint goes on the next
                // line instead.
                if (compositeStatement.HasVisibleCharacters() && solution.NullOrEmpty())
                    compositeStatement += newline + "Prøv igen lidt senere.";
                break;
        }

        if(solution.NotNullAndAny())
        {
            if (compositeStatement.HasVisibleCharacters())
                compositeStatement += doublenewline;
            // Each solution is separated by a blank line; a null or empty array adds nothing.
            compositeStatement += String.Join(doublenewline, solution);
        }

        return compositeStatement;
    }
}
