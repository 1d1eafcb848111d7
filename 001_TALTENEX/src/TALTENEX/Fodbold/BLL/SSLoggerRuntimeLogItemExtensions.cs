/*
 * Labels a runtime log entry with the backend service its request URL points at.
 */
using static System.SSLogger;

namespace TALTENEX.Fodbold.BLL;

public static class SSLoggerRuntimeLogItemExtensions
{
    public static string ServiceName(this RuntimeLogItem logItem)
    {
        // Null or empty URLs give null rather than a label.
        if (logItem.Url is null || logItem.Url.Length == 0) return null;
        // Matching is ordinal and case-sensitive, and this test runs first, so a URL holding both
        // markers is labelled AppService.
        if (logItem.Url.Contains("appservice", StringComparison.Ordinal)) return "AppService";
        if (logItem.Url.Contains("dbuappwebapi", StringComparison.Ordinal)) return "WebApi";
        return null;
    }
}
