/*
 * Cookie store contract over System.Net cookies. It can list, query, delete per site, clear and
 * log cookies, and it can watch or stop watching named cookies at a settable interval, alongside a
 * settable ChangedCookie property.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace AlreTor.BLL.Net;

public interface ICookieStore
{
    List<Cookie> Cookies { get; }
    void DumpAllCookiesToLog();
    void DeleteAllCookiesForSite(string url);
    TimeSpan ObserveCookiesInterval { get; set; }
    void ObserveCookie(string name);
    void ForgetCookie(string name);
    void Clear();
    Cookie ChangedCookie { get; set; }
    bool HasCookie(string name);
    Cookie GetCookie(string name);
}
