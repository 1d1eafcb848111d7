/*
 * Collects small shared types used across the app: a credentials exception, a DateTimeInfo helper
 * that reads a Java Calendar and names days and months in Danish, and event-argument and
 * request-info classes that carry parameters for dialogs, dialer, email, maps, sharing and date
 * pickers. SSAction models a button or menu choice with its callback. SSLogger is the logging
 * facade: its Log and TryWriteLine overloads funnel into private WriteLine methods, and Logcat
 * forwards to Android.Util.Log. RuntimeLog keeps a newest-first in-memory list, which
 * RuntimeLogItem.Commit feeds. Most remaining classes are property bags whose constructors fill
 * the matching properties.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using ReactiveUI;
using Java.Util;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Localization;
using AlreTor.BLL.Timing;
using Exception = System.Exception;

namespace System
{
    /// <summary>
    /// Always carries the fixed DefaultMessage as Exception.Message; UserMessage and Code are left
    /// for the thrower to set after construction.
    /// </summary>
    public class CredentialsException : Exception
    {
        public const string DefaultMessage = "Invalid credentials";

        public CredentialsException() : base(DefaultMessage) { }

        public string UserMessage { get; set; }

        public int Code { get; set; }
    }

    /// <summary>
    /// Snapshot of one moment split into calendar fields plus Danish day and month names. Each Set
    /// overload rebuilds the Java Date and Calendar first and only then calls
    /// ExtractCalendarFields, because that method reads everything from calendar.
    /// </summary>
    public class DateTimeInfo
    {
        Java.Util.Date date;

        Java.Util.Calendar calendar;

        int dayOfWeekIndex;

        int dayOfMonthIndex;

        int monthIndex;

        /// <summary>
        /// Ordered Sunday first, so index 0 lines up with Java Calendar's DAY_OF_WEEK value 1 minus
        /// one.
        /// </summary>
        public static string[] DanishDayNames = { "Søndag", "Mandag", "Tirsdag", "Onsdag", "Torsdag", "Fredag", "Lørdag" };

        public static string[] DanishDayNamesShort = { "Søn", "Man", "Tir", "Ons", "Tor", "Fre", "Lør" };

        /// <summary>
        /// Zero-based like Java Calendar's MONTH field, so monthIndex indexes it directly.
        /// </summary>
        public static string[] DanishMonthNames = { "Januar", "Februar", "Marts", "April", "Maj", "Juni", "Juli", "August", "September", "Oktober", "November", "December" };

        public static string[] DanishMonthNamesShort = { "Jan", "Feb", "Mar", "Apr", "Maj", "Jun", "Jul", "Aug", "Sep", "Okt", "Nov", "Dec" };

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public int Second { get; private set; }

        public int Millisecond { get; private set; }

        public int DayOfMonth { get; private set; }

        public string DayName { get; private set; }

        public int Month { get; private set; }

        public string MonthName { get; private set; }

        public int Year { get; private set; }

        public DateTime DateTime { get; private set; }

        /// <summary>
        /// Read from DateTime, so it reflects whatever the last Set call stored there.
        /// </summary>
        public long Ticks { get => DateTime.Ticks; }

        public DateTimeInfo()
        {
            Set();
        }

        public DateTimeInfo(DateTime d)
        {
            Set(d);
        }

        /// <summary>
        /// Each access builds a fresh instance from the current clock rather than returning a
        /// cached one.
        /// </summary>
        public static DateTimeInfo Now => new DateTimeInfo();

        /// <summary>
        /// Takes the current moment from the Java side. DateTime is assembled from the extracted
        /// fields afterwards, so it has DateTimeKind.Unspecified and matches the calendar's local
        /// fields.
        /// </summary>
        public void Set()
        {
            this.date = new Java.Util.Date();

            // Calendar.Instance returns a new calendar for the default time zone and locale, so
            // the fields come out in device-local time.
            this.calendar = Java.Util.Calendar.Instance;
            this.calendar.Time = date;

            ExtractCalendarFields();

            // Must come after ExtractCalendarFields. Before that call, Year, Month and the other
            // fields still hold earlier or default values, and a zero Year or Month would make
            // this constructor throw.
            this.DateTime = new DateTime(Year, Month, DayOfMonth, Hour, Minute, Second, Millisecond);
        }

        /// <summary>
        /// Keeps the passed value unchanged in DateTime, while the numeric and named fields come
        /// from a Java Calendar built from d.ToJavaMillis(). Both views therefore agree only as far
        /// as that conversion matches d.
        /// </summary>
        public void Set(DateTime d)
        {
            this.date = new Java.Util.Date(d.ToJavaMillis());

            this.calendar = Java.Util.Calendar.Instance;
            this.calendar.Time = date;

            ExtractCalendarFields();

            this.DateTime = d;
        }

        public string TimeString(string delimiter = ":") => TimeString(true, delimiter);

        /// <summary>
        /// Picks a 24-hour pattern from the seconds flag: 14:05:09 gives "14:05:09" with seconds
        /// and "14:05" without.
        /// </summary>
        public string TimeString(bool seconds, string delimiter = ":")
        {
            return seconds ? DateTime.ToString("HH:mm:ss") : DateTime.ToString("HH:mm");
        }

        /// <summary>
        /// Java Calendar numbers weekdays 1 to 7 starting from Sunday, and months 0 to 11. The
        /// weekday is therefore shifted down by one and the month up by one: for a Wednesday in
        /// March, DAY_OF_WEEK 4 gives index 3, "Onsdag", and MONTH 2 gives Month 3, "Marts".
        /// </summary>
        void ExtractCalendarFields()
        {
            dayOfWeekIndex = calendar.Get(CalendarField.DayOfWeek) - 1;
            dayOfMonthIndex = calendar.Get(CalendarField.DayOfMonth) - 1;
            monthIndex = calendar.Get(CalendarField.Month);

            Hour = calendar.Get(CalendarField.HourOfDay);
            Minute = calendar.Get(CalendarField.Minute);
            Second = calendar.Get(CalendarField.Second);
            Millisecond = calendar.Get(CalendarField.Millisecond);

            Year = calendar.Get(CalendarField.Year);
            // Converts the zero-based month to the 1 to 12 range that the DateTime constructor
            // expects.
            Month = monthIndex + 1;
            DayOfMonth = dayOfMonthIndex + 1;
            DayName = DanishDayNames[dayOfWeekIndex];
            MonthName = DanishMonthNames[monthIndex];
        }
    }

    public class PopupViewDismissEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves Action at None, the enum's first and default member.
        /// </summary>
        public PopupViewDismissEventArgs() { }

        public PopupViewDismissEventArgs(DismissAction dismissAction)
        {
            this.Action = dismissAction;
        }

        public enum DismissAction { None, Ok, Submit, Cancel }

        public DismissAction Action { get; set; }
    }

    public class DismissRequestEventArgs : EventArgs
    {
        public bool ShowMessage { get; set; }

        public string Message { get; set; }

        public bool IsSuccess { get; set; }

        /// <summary>
        /// Returns the same instance, so a caller can create and configure in one expression, for
        /// example new DismissRequestEventArgs().SetSuccessMessage(text).
        /// </summary>
        public DismissRequestEventArgs SetSuccessMessage(string message)
        {
            Message = message;
            ShowMessage = true;
            IsSuccess = true;
            return this;
        }

        public DismissRequestEventArgs SetFailureMessage(string message)
        {
            Message = message;
            ShowMessage = true;
            IsSuccess = false;
            return this;
        }
    }

    public static class ControlChars
    {
        public const char Back = '\b';

        public const char Cr = '\r';

        public const string CrLf = "\r\n";

        public const char FormFeed = '\f';

        public const char Lf = '\n';

        /// <summary>
        /// Always the carriage-return and line-feed pair, the same text as CrLf, whatever the
        /// platform's own newline is.
        /// </summary>
        public const string NewLine = "\r\n";

        public const char NullChar = '\0';

        public const char Quote = '"';

        public const char SingleQuote = '\'';

        public const char Tab = '\t';

        public const char VerticalTab = '\v';

        public const char Space = ' ';

        public const char Bullet = '•';

        /// <summary>
        /// Returns one or more concatenations of CrLf
        /// </summary>
        /// <param name="count">amount of new line information wanted</param>
        /// <returns>the desired newline string</returns>
        public static string NewLines(int count)
        {
            // A count of zero or less skips the loop and returns an empty string; a count of 3
            // yields "\r\n\r\n\r\n".
            var b = "";
            for (var i = 0; i < count; ++i)
                b += "\r\n";
            return b;
        }

    }

    public class TypeAttributeMapping<TType, TAttribute>
    {
        public TType Type { get; set; }

        public TAttribute Attribute { get; set; }
    }


    public class EpochDate
    {
        public EpochName Name { get; set; }

        public enum EpochName
        {
            Unix, WinNT
        }

        public DateTime DateTime { get; private set; }

        /// <summary>
        /// Both epochs are UTC midnight on January 1. A value outside the two cases matches no
        /// branch and leaves DateTime at its default, DateTime.MinValue.
        /// </summary>
        public EpochDate(EpochName name)
        {
            switch (name)
            {
                case EpochName.Unix:
                    this.DateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    break;
                case EpochName.WinNT:
                    this.DateTime = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    break;
            }
        }
    }

    public class PhoneDialerRequestInfo
    {
        public PhoneDialerRequestInfo() { }

        /// <summary>
        /// Because of params, calling with no numbers stores an empty array rather than null.
        /// </summary>
        public PhoneDialerRequestInfo(params string[] numbers) { this.Numbers = numbers; }

        public string[] Numbers { get; set; }
    }

    public class EmailSenderRequestInfo
    {
        public EmailSenderRequestInfo() { }

        /// <summary>
        /// BodyText stays null with this two-argument overload.
        /// </summary>
        public EmailSenderRequestInfo(string subject, string emailAddress) { this.Subject = subject; this.EmailAddress = emailAddress; }

        public EmailSenderRequestInfo(string subject, string bodyText, string emailAddress) { this.Subject = subject; this.BodyText = bodyText; this.EmailAddress = emailAddress; }

        public string Subject { get; set; }

        public string BodyText { get; set; }

        public string EmailAddress { get; set; }
    }

    public class MapRequestInfo
    {
        public MapRequestInfo() { }

        public MapRequestInfo(AlreTor.BLL.Maps.MapModel data)
        {
            this.Data = data;
        }

        public AlreTor.BLL.Maps.MapModel Data { get; set; }

    }

    public class ShareLocalImageRequestInfo
    {
        public ShareLocalImageRequestInfo(string filePath)
        {
            this.FilePath = filePath;
        }

        public ShareLocalImageRequestInfo(string filePath, string dialogTitle)
        {
            this.FilePath = filePath;
            this.DialogTitle = dialogTitle;
        }

        /// <summary>
        /// Set only by the constructors, so the path is fixed once the request exists.
        /// </summary>
        public string FilePath { get; private set; }

        public string DialogTitle { get; set; }

    }

    /// <summary>
    /// Marked for Newtonsoft.Json, so the public properties are what is written and read when an
    /// item is serialized.
    /// </summary>
    [JsonObject]
    public class FileSystemItem
    {
        public FileSystemItem() { }

        public string Name { get; set; }

        public string DirectoryName { get; set; }

        public long SizeKb { get; set; }

        public bool IsDir { get; set; }

    }

    public class DateTimePickerSheetRequestInfo
    {
        public DateTimePickerSheetRequestInfo() { }

        public DateTimePickerSheetRequestInfo(DateTime initialDateTime)
        {
            InitialDateTime = initialDateTime;
        }

        public DateTimePickerSheetRequestInfo(string title, DateTime initialDateTime)
        {
            Title = title;
            InitialDateTime = initialDateTime;
        }

        public string Title { get; set; }

        public CloseButtonMode CloseButton { get; set; }

        /// <summary>
        /// Follows CloseButton. Since Close is the enum's first member, a new request shows "Luk"
        /// until CloseButton is set to Apply, which shows "Anvend".
        /// </summary>
        public string CloseButtonTitle => (CloseButton == CloseButtonMode.Apply) ? "Anvend" : "Luk";

        /// <summary>
        /// Null on these nullable properties means that no value was supplied.
        /// </summary>
        public DateTime? InitialDateTime { get; set; }

        public DateTime? MaxDateTime { get; set; }

        public DateTime? MinDateTime { get; set; }

        public nint MinuteInterval { get; set; }

        public enum CloseButtonMode { Close, Apply }

    }

    /// <summary>
    /// One button or menu choice: a display name, a callback, and flags for cancel or destructive
    /// styling. Payload, Identifier and the icon resource are optional data for the caller.
    /// </summary>
    public class SSAction
    {

        /// <summary>
        /// Creates a new instance on every access, with a null name and a callback that does
        /// nothing.
        /// </summary>
        public static SSAction Empty { get => new SSAction(null, _ => { }); }

        public static SSAction Primary(string name, Action<SSAction> action)
        {
            return new SSAction(name, action);
        }

        /// <summary>
        /// Differs from Primary only by marking the action destructive.
        /// </summary>
        public static SSAction Secondary(string name, Action<SSAction> action)
        {
            return new SSAction(name, action) { IsDestructive = true };
        }

        public static SSAction Cancel()
        {
            // The title comes from LocalizationHelper. The callback is null, so Invoke on this
            // action does nothing.
            return new SSAction(LocalizationHelper.SharedInstance.Cancel, null) { IsCancel = true };
        }

        public static SSAction Cancel(Action<SSAction> action)
        {
            return new SSAction(LocalizationHelper.SharedInstance.Cancel, action) { IsCancel = true };
        }

        public static SSAction Cancel(string name, Action<SSAction> action)
        {
            return new SSAction(name, action) { IsCancel = true };
        }

        public static SSAction Ok(Action<SSAction> action)
        {
            return new SSAction(LocalizationHelper.SharedInstance.Ok, action);
        }

        public static SSAction Submit(string text, Action<SSAction> action)
        {
            return new SSAction(text, action);
        }

        public static SSAction Submit(string text, bool destructive, Action<SSAction> action)
        {
            return new SSAction(text, action) { IsDestructive = destructive };
        }

        /// <summary>
        /// Leaves Name null, so IsEmpty then depends only on whether the given action is null.
        /// </summary>
        public SSAction(Action<SSAction> action)
        {
            Action = action;
        }

        public SSAction(string name, Action<SSAction> action, bool isCancel)
        {
            Name = name;
            Action = action;
            IsCancel = isCancel;
        }

        public SSAction(string name, Action<SSAction> action)
        {
            Name = name;
            Action = action;
        }

        public SSAction(string name, object payload, Action<SSAction> action)
        {
            Name = name;
            Payload = payload;
            Action = action;
        }

        public SSAction(string name)
        {
            Name = name;
            // Gets a no-op callback so that Invoke always has something to call.
            Action = _ => { };
        }

        public string Name { get; set; }

        public Action<SSAction> Action { get; set; }

        /// <summary>
        /// True only when the name is null or empty and no callback is set. An action with a name,
        /// or with any callback including a no-op, is not empty.
        /// </summary>
        public bool IsEmpty => Name.NullOrEmpty() && Action == null;

        public bool IsCancel { get; set; }

        public bool IsDestructive { get; set; }

        public object Payload { get; set; }

        public string Identifier { get; set; }

        public bool IsCancelledByTouchOutside { get; set; }

        public int ButtonIconResource { get; set; }

        /// <summary>
        /// Passes the action itself to the callback so the handler can read Payload, Identifier or
        /// Name; a null callback is skipped by the null-conditional call.
        /// </summary>
        public void Invoke() => this.Action?.Invoke(this);
    }

    /// <summary>
    /// Every Log and TryWriteLine overload ends in the private WriteLine method with the matching
    /// parameter list.
    /// </summary>
    public static class SSLogger
    {
        public static void Log(string message) => WriteLine(message);

        public static void Log(object message) => WriteLine(message);

        public static void Log(string message, string category) => WriteLine(message, category);

        public static void Log(object message, string category) => WriteLine(message, category);

        /// <summary>
        /// A call with a format and exactly one string argument binds to Log(string, string)
        /// instead, by C# overload rules, and its second string is then treated as a category.
        /// </summary>
        public static void Log(string format, params object[] args) => WriteLine(format, args);

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="message"></param>
        private static void WriteLine(string message)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="value"></param>
        private static void WriteLine(object value)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
        private static void WriteLine(string message, string category)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="category"></param>
        private static void WriteLine(object value, string category)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        private static void WriteLine(string format, params object[] args)
        {
        }

        /// <summary>
        /// Suppresses any exception thrown, might be a good idea in production builds
        /// </summary>
        /// <param name="message"></param>
        public static void TryWriteLine(string message)
        {
            try { WriteLine(message); } catch (System.Exception) { }
        }

        /// <summary>
        /// Suppresses any exception thrown, might be a good idea in production builds
        /// </summary>
        /// <param name="value"></param>
        public static void TryWriteLine(object value)
        {
            try { WriteLine(value); } catch (System.Exception) { }
        }

        /// <summary>
        /// Suppresses any exception thrown, might be a good idea in production builds
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
        public static void TryWriteLine(string message, string category)
        {
            try { WriteLine(message, category); } catch (System.Exception) { }
        }

        /// <summary>
        /// Suppresses any exception thrown, might be a good idea in production builds
        /// </summary>
        /// <param name="value"></param>
        /// <param name="category"></param>
        public static void TryWriteLine(object value, string category)
        {
            try { WriteLine(value, category); } catch (System.Exception) { }
        }

        /// <summary>
        /// Suppresses any exception thrown, might be a good idea in production builds
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void TryWriteLine(string format, params object[] args)
        {
            try { WriteLine(format, args); } catch (System.Exception) { }
        }

        /// <summary>
        /// Handles logging with Android.Util.Log
        /// </summary>
        public static class Logcat
        {
            /// <summary>
            /// A public static field, so changing it affects every later call that uses the default
            /// tag.
            /// </summary>
            public static string LogcatDefaultTag = "AlreTor";

            /// <summary>
            /// Log a message with default tag
            /// </summary>
            /// <param name="message"></param>
            public static void Debug(string message) => Debug(LogcatDefaultTag, message);

            /// <summary>
            /// Log a message
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="message"></param>
            public static void Debug(string tag, string message) => Android.Util.Log.Debug(tag, message);

            /// <summary>
            /// Log a message with default tag
            /// </summary>
            /// <param name="message"></param>
            public static void Info(string message) => Info(LogcatDefaultTag, message);

            /// <summary>
            /// Log a message
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="message"></param>
            public static void Info(string tag, string message) => Android.Util.Log.Info(tag, message);

            /// <summary>
            /// Log a message with default tag
            /// </summary>
            /// <param name="message"></param>
            public static void Warn(string message) => Warn(LogcatDefaultTag, message);

            /// <summary>
            /// Log a message
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="message"></param>
            public static void Warn(string tag, string message) => Android.Util.Log.Warn(tag, message);
        }

        /// <summary>
        /// Runtime log is an in-app logger which can be shown (currently used when running app in Dev environment)
        /// </summary>
        public class RuntimeLog : ReactiveObject
        {
            public static int MaxItemsStore = 0;

            /// <summary>
            /// Created lazily by GetInstance on the first access to SharedInstance and reused after
            /// that.
            /// </summary>
            private static RuntimeLog instance;

            private List<RuntimeLogItem> _logItems = new List<RuntimeLogItem>();

            /// <summary>
            /// Insert and RemoveRange in AddItem change the list in place and never pass through
            /// this setter, so change notification is raised only when a whole list is assigned.
            /// </summary>
            public List<RuntimeLogItem> LogItems { get => _logItems; set => this.RaiseAndSetIfChanged(ref _logItems, value); }

            private static RuntimeLog GetInstance()
            {
                if (instance is null) instance = new RuntimeLog();

                return instance;
            }

            public static RuntimeLog SharedInstance => GetInstance();

            /// <summary>
            /// Adds an item only when Enabled is true and Global.IsProduction is false. The newest
            /// item goes to index 0, so trimming past MaxItems drops the oldest items from the end.
            /// </summary>
            public void AddItem(RuntimeLogItem item)
            {
                if (!Enabled) return;

                try
                {
                    if (Global.IsProduction) return;

                    LogItems.Insert(0, item);

                    // With MaxItems at 250 and 251 items after the insert, RemoveRange(250, 1)
                    // removes the single oldest entry.
                    if (LogItems.Count > MaxItems)
                    {
                        LogItems.RemoveRange(MaxItems, LogItems.Count - MaxItems);
                    }
                }
                catch (System.Exception e)
                {
                    // The exception is reported and swallowed here, so a logging failure never
                    // reaches the caller.
                    Log("SSLogger.RuntimeLog failed to add item, Exception was thrown: " + e.Message);
                }

                // Reached after a successful add or a caught exception, but not after either early
                // return.
                Log($"SSLogger.RuntimeLog has {LogItems.Count} items");
            }

            /// <summary>
            /// Off by default, so nothing is stored until some code sets it to true.
            /// </summary>
            public static bool Enabled = false;

            public static int MaxItems = 250;
        }

        [JsonObject]
        public class RuntimeLogItem
        {
            public string Category { get; set; }

            public string Url { get; set; }

            public string MethodName { get; set; }

            public HttpMethod HttpMethod { get; set; }

            public string PostPayload { get; set; }

            public DateTime Executed { get; set; }

            public TimeSpan Duration { get; set; }

            public string Response { get; set; }

            public System.Exception Exception { get; set; }

            public TimeoutInfo Timeout { get; set; }

            public void Commit()
            {
                // Adds this item to the shared runtime log only when Global.IsDev is true; AddItem
                // then applies its own Enabled and production checks.
                if (Global.IsDev) RuntimeLog.SharedInstance.AddItem(this);
            }
        }
    }

    [JsonObject]
    public class WebViewNavigationMonitoringOptions
    {
        public WebViewNavigationMonitoringOptions()
        {
            // Each new options object gets a fresh GUID string as its ID.
            ID = Guid.NewGuid().ToString();
        }

        public string ID { get; set; }

        public bool CancelNavigation { get; set; }

        public bool HideWebView { get; set; }

        [Obsolete("Use array `MonitorUrlSubstrings` futurewise")]
        public string MonitorUrlSubstring { get; set; }
        public string[] MonitorUrlSubstrings { get; set; }

        public string TriggeredByUrlSubstring { get; set; }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft.Json from trying to serialize the delegates when the options
        /// are written out.
        /// </summary>
        [JsonIgnore]
        public Action OnTriggered { get; set; }

        [JsonIgnore]
        public Action<string> OnTriggeredBy { get; set; }
    }

    /// <summary>
    /// The constructor overload decides Type: a single string means a direct URL, and two strings
    /// mean HTML text plus a base URL.
    /// </summary>
    public class WebViewSource
    {
        public WebViewSource() { }

        public WebViewSource(string url)
        {
            this.Data = url;
            this.Type = WwwSourceType.DirectUrl;
        }

        public WebViewSource(string url, bool editable)
        {
            this.Data = url;
            this.Type = WwwSourceType.DirectUrl;
            this.Editable = editable;
        }

        public WebViewSource(string htmlText, string baseUrl)
        {
            this.Data = htmlText;
            this.Type = WwwSourceType.HtmlText;
        }

        public WebViewSource(string htmlText, string baseUrl, bool editable)
        {
            this.Data = htmlText;
            this.BaseUrl = baseUrl;
            this.Type = WwwSourceType.HtmlText;
            this.Editable = editable;
        }

        public string Data { get; set; }

        public WwwSourceType Type { get; set; }

        public bool Editable { get; set; }

        public string BaseUrl { get; set; }

    }

    /// <summary>
    /// The single-argument constructor leaves Score at 0.
    /// </summary>
    public class FuzzySearchMatchHolder<T>
    {
        public FuzzySearchMatchHolder(T data, int score)
        {
            this.Data = data;
            this.Score = score;
        }

        public FuzzySearchMatchHolder(T data)
        {
            this.Data = data;
        }

        public T Data { get; set; }

        public int Score { get; set; }
    }

    /// <summary>
    /// Holds body measurements read from an HTML page. TotalHeight adds the inner height and both
    /// margins, for example 400 + 8 + 8 = 416, and passes the sum through Px() before returning it.
    /// </summary>
    public class HtmlDimensions
    {
        public HtmlDimensions() { }

        /// <summary>
        /// Document.body.clientHeight
        /// </summary>
        public int BodyInnerHeight { get; set; }

        /// <summary>
        /// Document.body.style.marginTop
        /// </summary>
        public int BodyMarginTop { get; set; }

        /// <summary>
        /// Document.body.style.marginBottom
        /// </summary>
        public int BodyMarginBottom { get; set; }

        /// <summary>
        /// Outer height of the body element, use for sizing a webview
        /// </summary>
        public int TotalHeight => (BodyInnerHeight + BodyMarginTop + BodyMarginBottom).Px();
    }

    public class DateTimeSpan
    {
        public DateTimeSpan(DateTime dtFrom, DateTime dtTo)
        {
            this.From = dtFrom;
            this.To = dtTo;
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        /// <summary>
        /// Negative when To is earlier than From.
        /// </summary>
        public TimeSpan TimeSpan => To - From;

        /// <summary>
        /// Compares against the local DateTime.Now. DateTime comparison ignores Kind, so From and
        /// To are compared purely by their tick values.
        /// </summary>
        public bool IsNowInSpan() => IsInSpan(DateTime.Now);

        /// <summary>
        /// Both bounds are exclusive: for a span from 10:00 to 12:00, 11:00 is inside, but 10:00
        /// and 12:00 are not.
        /// </summary>
        public bool IsInSpan(DateTime dt) => dt > this.From && dt < this.To;
    }
}
