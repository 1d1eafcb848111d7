using System;
using System.Collections.Generic;

namespace AlreTor.BLL.Notification;

/// <summary>
/// A deep link url (e.g. "app://open?page=match&amp;matchId=1&amp;subpath=tab:Players") with the
/// state of its handling.
/// </summary>
public class SSDeepLink
{
    public enum State
    {
        Pending,
        Invoking,
        Finished
    }

    private readonly Dictionary<string, string> _queryParameters = new(StringComparer.OrdinalIgnoreCase);

    public string Url { get; }

    public State CurrentState { get; set; } = State.Pending;

    public SSDeepLink(string url)
    {
        Url = url;
        int queryStart = url?.IndexOf('?') ?? -1;
        if (queryStart < 0)
        {
            return;
        }
        string query = url.Substring(queryStart + 1);
        int fragmentStart = query.IndexOf('#');
        if (fragmentStart >= 0)
        {
            query = query.Substring(0, fragmentStart);
        }
        foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = pair.IndexOf('=');
            string name = Uri.UnescapeDataString((equals < 0 ? pair : pair.Substring(0, equals)).Replace('+', ' '));
            string value = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            _queryParameters.TryAdd(name, value);
        }
    }

    /// <summary>
    /// The value of the named query parameter (first occurrence), or null when the link has none.
    /// </summary>
    public string GetQueryParameterValue(string name)
    {
        return name != null && _queryParameters.TryGetValue(name, out string value) ? value : null;
    }

    /// <summary>
    /// The tab named by the "subpath" parameter: the last "tab:" entry, else a plain first entry.
    /// </summary>
    public string GetSubPathTabValue()
    {
        string subpath = GetQueryParameterValue("subpath");
        if (string.IsNullOrWhiteSpace(subpath))
        {
            return null;
        }
        string tab = null;
        string[] parts = subpath.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].StartsWith("tab:"))
            {
                tab = parts[i].Split(':')[1].Trim();
            }
            else if (i == 0 && !parts[i].StartsWith("seg:"))
            {
                tab = parts[i];
            }
        }
        return tab;
    }

    public override string ToString() => Url;
}
