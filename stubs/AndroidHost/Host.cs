// The host example (stubs/): plays the phone's part. It creates the app, calls OnCreate, starts the
// launcher activity the app declares, runs the queued UI work and prints the screen as text; each
// step given on the command line (or one per line on stdin with "-") is done and the screen printed:
//   tap:<text>   tap the view showing the text (as printed)   type:<hint or text>=<new text>   type into a field
//   back         the back button                     link:<url>   open a link (the app's link activity)
//   push:<key=value&...>   a push message to the app's messaging service
//   notification:<title, text or action>   tap a posted notification or one of its action buttons
using System.Reflection;
using System.Text;
using Android.Content;
using Android.Views;

namespace AndroidHost
{
    public static class Host
    {
        public static int Main(string[] args)
        {
            var app = Start();
            Console.WriteLine(Screen());
            var steps = args.Length == 1 && args[0] == "-" ? ReadLines() : args;
            foreach (var step in steps)
            {
                Console.WriteLine("> " + step);
                Console.WriteLine(Do(app, step) ? Screen() : "(no such view)");
            }
            return 0;
        }

        static IEnumerable<string> ReadLines()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                if (line.Trim().Length > 0)
                    yield return line.Trim();
        }

        /// <summary>Creates the app as the device does, starts its launcher and runs the UI work.</summary>
        public static Android.App.Application Start()
        {
            // The device's main thread: its looper, and ReactiveUI's main-thread scheduler on it (as
            // ReactiveUI's Android build registers it).
            Android.OS.Looper.PrepareMainLooper();
            ReactiveUI.RxApp.MainThreadScheduler = new System.Reactive.Concurrency.SynchronizationContextScheduler(SynchronizationContext.Current);
            var widgets = new WidgetObservables();
            Splat.Locator.CurrentMutable.Register(() => widgets, typeof(ReactiveUI.ICreatesObservableForProperty));
            // The device's documents folder (the app's files folder on a phone) is always there.
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            var app = new TALTENEX.Fodbold.Droid.App(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            app.OnCreate();
            var launcher = typeof(TALTENEX.Fodbold.Droid.App).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(app, launcher);
            intent.SetAction(Intent.ActionMain);
            intent.AddFlags(ActivityFlags.NewTask);
            app.StartActivity(intent);
            // The launcher keeps its splash for a few seconds with nothing queued meanwhile.
            Settle(4000);
            return app;
        }

        /// <summary>Runs the queued UI work until none has come for a while (replies from the backend included), or for at most 6 s (a running clock posts every second).</summary>
        public static void Settle(int quietMillis = 1500)
        {
            var quietSince = Environment.TickCount64;
            var until = quietSince + Math.Max(6000, quietMillis * 2);
            while (Environment.TickCount64 - quietSince < quietMillis && Environment.TickCount64 < until)
            {
                if (Android.OS.Looper.MainLooper.RunQueued() > 0)
                {
                    LayoutPass();
                    quietSince = Environment.TickCount64;
                }
                else
                    Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The device lays the screen out after its UI work: the top activity's content is measured at
        /// the screen's size and laid out, and so is each dialog's content at its window's size (at
        /// most the screen's when the window wraps). A list lays out the rows its adapter has then.
        /// </summary>
        static void LayoutPass()
        {
            var top = Android.App.ActivityStack.Top;
            var screen = Android.Content.Res.Resources.System.DisplayMetrics;
            int Spec(int size, int screenSize) => size >= 0 ? View.MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly)
                : View.MeasureSpec.MakeMeasureSpec(screenSize, size == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
            void Lay(View root, int width, int height)
            {
                if (root == null)
                    return;
                root.Measure(Spec(width, screen.WidthPixels), Spec(height, screen.HeightPixels));
                root.Layout(0, 0, root.MeasuredWidth, root.MeasuredHeight);
            }
            if (top != null)
                Lay(top.ContentParent, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            foreach (var dialog in Dialogs(top))
                foreach (var view in dialog.AddedContentViews.Prepend(dialog.ContentView))
                    Lay(view, dialog.Window.LayoutWidth, dialog.Window.LayoutHeight);
        }

        public static bool Do(Android.App.Application app, string step)
        {
            var top = Android.App.ActivityStack.Top;
            lock (Android.Widget.Toast.Shown)
                toastsBefore = Android.Widget.Toast.Shown.ToList();
            var (verb, arg) = step.Contains(':') ? (step[..step.IndexOf(':')], step[(step.IndexOf(':') + 1)..]) : (step, "");
            switch (verb)
            {
                case "tap":
                    // The first view with the text that takes the tap (a dialog's title may repeat its button's text);
                    // a view shown (as printed) before one in a hidden layer (another tile's hidden layer).
                    var views = Front(top).Where(v => v.Visibility == ViewStates.Visible && TextOf(v)?.Replace("\r\n", "\n").Replace("\n", " ") == arg).OrderBy(v => !Shown(v)).ToList();
                    if (views.Count == 0)
                        return false;
                    foreach (var match in views)
                    {
                        var view = match;
                        while (view != null && !view.PerformClick() && !TapOverlay(view))
                            view = view.Parent as View;
                        if (view != null)
                            break;
                    }
                    break;
                case "press":
                    // A view without text (an icon button): press:<type name>:<n> clicks the n-th (from 1) shown view of that type.
                    var spec = arg.Split(':', 2);
                    if (Front(top).Where(v => v.Visibility == ViewStates.Visible && v.GetType().Name == spec[0]).ElementAtOrDefault(int.Parse(spec[1]) - 1) is not { } pressed)
                        return false;
                    pressed.PerformClick();
                    break;
                case "type":
                    var parts = arg.Split('=', 2);
                    if (Front(top).OfType<Android.Widget.EditText>().FirstOrDefault(e => e.Hint == parts[0] || e.Text == parts[0]) is not { } field)
                        return false;
                    field.Text = parts[1];
                    break;
                case "back":
                    if (Dialogs(top).LastOrDefault() is { } dialog)
                        dialog.OnBackPressed();
                    else
                        top?.OnBackPressed();
                    break;
                case "link":
                    var link = new Intent(Intent.ActionView, Android.Net.Uri.Parse(arg));
                    link.SetComponent(new ComponentName(app, typeof(TALTENEX.Fodbold.Droid.AppUI.Root.AppLinkInterceptionActivity)));
                    app.StartActivity(link);
                    break;
                case "push":
                    // As the device's messaging does: the service the app declares gets the data message.
                    var data = arg.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                        .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
                    var service = new TALTENEX.Fodbold.Droid.AppLogic.UserNotification.FCMService();
                    service.OnCreate();
                    service.OnMessageReceived(new Firebase.Messaging.RemoteMessage(data));
                    break;
                case "notification":
                    var manager = (Android.App.NotificationManager)app.GetSystemService(Context.NotificationService);
                    var posted = Notifications(manager).LastOrDefault(n => n.Value.Title == arg || n.Value.Text == arg || n.Value.Actions.Any(a => a.Title == arg));
                    if (posted.Value == null)
                        return false;
                    if (posted.Value.AutoCancel)
                        manager.Cancel(posted.Key);
                    (posted.Value.Actions.FirstOrDefault(a => a.Title == arg).Intent ?? posted.Value.ContentIntent)?.Send();
                    break;
                case "grant":
                    // The device's user allows a permission (as in the phone's settings), e.g. grant:android.permission.CAMERA.
                    AndroidX.Core.Content.ContextCompat.Granted.Add(arg);
                    break;
                case "editor":
                    // The rich text editor's page (no script engine here) answers the app's last request for its content with this HTML.
                    var asked = Front(top).OfType<Android.Webkit.WebView>().SelectMany(w => w.EvaluatedScripts).LastOrDefault(x => x.Script.Contains("RE.getHtml()"));
                    if (asked.Callback == null)
                        return false;
                    asked.Callback.OnReceiveValue(new Java.Lang.String("\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""));
                    break;
                case "scan":
                    // The camera sees a QR code of the text: each shown scanner view gets the preview frame (NV21).
                    var cameras = Front(top).OfType<ZXing.Mobile.ZXingSurfaceView>().ToList();
                    if (cameras.Count == 0)
                        return false;
                    var code = new ZXing.BarcodeWriterPixelData { Format = ZXing.BarcodeFormat.QR_CODE, Options = new ZXing.Common.EncodingOptions { Width = 240, Height = 240 } }.Write(arg);
                    var frame = new byte[code.Width * code.Height * 3 / 2];
                    for (int i = 0; i < code.Width * code.Height; i++)
                        frame[i] = code.Pixels[i * 4];
                    cameras.ForEach(c => c.OnPreviewFrame(frame, code.Width, code.Height));
                    break;
                default:
                    return false;
            }
            Settle();
            return true;
        }

        /// <summary>The top activity's view tree: each shown view's type, id name and text, indented by depth; then each showing dialog's, the posted notifications and the toasts shown since the last step began.</summary>
        public static string Screen()
        {
            var top = Android.App.ActivityStack.Top;
            var text = new StringBuilder($"[{top?.GetType().Name ?? "no activity"}]\n");
            Print(top?.ContentParent, 0, text);
            foreach (var dialog in Dialogs(top))
            {
                text.Append($"[{dialog.GetType().Name}]\n");
                Print(dialog.ContentView, 0, text);
                foreach (var added in dialog.AddedContentViews)
                    Print(added, 0, text);
            }
            foreach (var (_, n) in Notifications((Android.App.NotificationManager)Android.App.Application.Context?.GetSystemService(Context.NotificationService)))
                text.Append("(notification) \"").Append(n.Title).Append("\" \"").Append(n.Text).Append('"')
                    .Append(string.Concat(n.Actions.Select(a => " [" + a.Title + "]"))).Append('\n');
            lock (Android.Widget.Toast.Shown)
                foreach (var toast in Android.Widget.Toast.Shown.Except(toastsBefore))
                    text.Append("(toast) \"").Append(toast.Text).Append("\"\n");
            return text.ToString();
        }

        /// <summary>The toasts shown before the last step began.</summary>
        static List<Android.Widget.Toast> toastsBefore = new();

        static List<KeyValuePair<int, Android.App.Notification>> Notifications(Android.App.NotificationManager manager)
        {
            if (manager == null)
                return new();
            lock (manager.Posted)
                return manager.Posted.ToList();
        }

        /// <summary>The dialogs showing over the top activity, the topmost last.</summary>
        static IEnumerable<Android.App.Dialog> Dialogs(Android.App.Activity top)
            => Android.App.Dialog.Showing.Where(d => d.Context is not Android.App.Activity a || a == top).ToList();

        /// <summary>What takes input: the topmost dialog's views, else the top activity's content.</summary>
        static IEnumerable<View> Front(Android.App.Activity top)
            => Dialogs(top).LastOrDefault() is { } dialog ? dialog.AddedContentViews.Prepend(dialog.ContentView).SelectMany(Views) : Views(top?.ContentParent);

        static void Print(View view, int depth, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            text.Append(' ', depth * 2).Append(view.GetType().Name);
            if (IdName(view.Id) is { } id)
                text.Append(" #").Append(id);
            if (TextOf(view) is { Length: > 0 } t)
                text.Append(" \"").Append(t.Replace("\r\n", "\n").Replace("\n", " ")).Append('"');
            text.Append('\n');
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    Print(group.GetChildAt(i), depth + 1, text);
        }

        // A later sibling with nothing in it (an overlay) is drawn above the view and takes its tap on a device.
        static bool TapOverlay(View view)
        {
            if (view.Parent is not ViewGroup parent)
                return false;
            for (var i = parent.IndexOfChild(view) + 1; i < parent.ChildCount; i++)
                if (parent.GetChildAt(i) is { Visibility: ViewStates.Visible } over && over is not Android.Widget.TextView && !(over is ViewGroup g && g.ChildCount > 0) && over.PerformClick())
                    return true;
            return false;
        }

        /// <summary>The view and each view it is in are visible (as printed).</summary>
        static bool Shown(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.Visibility != ViewStates.Visible)
                    return false;
            return true;
        }

        static string TextOf(View view) => view is Android.Widget.TextView tv ? (tv.Text ?? tv.Hint) : null;

        /// <summary>The view and all views under it, depth first.</summary>
        public static IEnumerable<View> Views(View root)
        {
            if (root == null)
                yield break;
            yield return root;
            if (root is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var v in Views(group.GetChildAt(i)))
                        yield return v;
        }

        static Dictionary<int, string> idNames;

        static string IdName(int id)
        {
            idNames ??= typeof(TALTENEX.Fodbold.Droid.Resource).BaseType.GetNestedTypes().FirstOrDefault(t => t.Name == "Id")?
                .GetFields().Where(f => f.IsLiteral).GroupBy(f => (int)f.GetRawConstantValue()).ToDictionary(g => g.Key, g => g.First().Name)
                ?? new Dictionary<int, string>();
            return id > 0 && idNames.TryGetValue(id, out var name) ? name : null;
        }
    }
}
