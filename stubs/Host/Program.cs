// Stand-in for the phone platform: runs the app's Xamarin.Forms code on a console and prints its screen.
// This file: the start, the app wiring (one marked section) and the commands read from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MimeZo.Host
{
    static class Program
    {
        // ======================= App wiring: the only app-specific part of the host =======================

        /// <summary>What the phone's platform project sets up before the app starts: the server, settings, services.</summary>
        static void ConfigureApp()
        {
            var server = MimeZo.Server.GameServer.Start(Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.Log += line => Out.Line("server: " + line);
            Out.Line($"server: listening at {server.BaseUrl}, socket port {server.SocketPort}");
            MimeZo.UtilityClasses.ModCommon.BaseURL = server.BaseUrl;
            MimeZo.UtilityClasses.ModCommon.UpdateURL = server.BaseUrl + "/download";
            MimeZo.UtilityClasses.ModCommon.IOSDownloadLink = server.BaseUrl + "/download/ios";
            MimeZo.UtilityClasses.ModCommon.SocketHost = "127.0.0.1";
            MimeZo.UtilityClasses.ModCommon.SocketPort = server.SocketPort;
            DependencyService.Register<MimeZo.Models.ICloseApplication, CloseApplication>();
            DependencyService.Register<MimeZo.Models.IDownloader, Downloader>();
            DependencyService.Register<MimeZo.Models.ILocationService, LocationService>();
            DependencyService.Register<MimeZo.NativeControls.ImageCropper.IPictureSource, PictureSource>();
        }

        static Application CreateApp()
        {
            return new MimeZo.App();
        }

        /// <summary>The open popups, bottom to top (Rg.Plugins.Popup).</summary>
        public static IReadOnlyList<Page> Popups()
        {
            return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;
        }

        static Task PopPopup()
        {
            return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        sealed class CloseApplication : MimeZo.Models.ICloseApplication
        {
            public void closeApplication() => Exit("app closed");
        }

        /// <summary>The phone's download manager: nothing is downloaded here, so it reports nothing.</summary>
        sealed class Downloader : MimeZo.Models.IDownloader
        {
            public event EventHandler<MimeZo.Models.DownloadEventArgs> OnFileDownloaded { add { } remove { } }
            public event EventHandler<MimeZo.Models.ProgressEventArgs> OnProgressValueChanged { add { } remove { } }
        }

        /// <summary>The device's location service: off while a file "location-off" is in $MIMEZO_HOME.</summary>
        sealed class LocationService : MimeZo.Models.ILocationService
        {
            public bool IsLocationServiceEnabled() => !File.Exists(Path.Combine(Environment.GetEnvironmentVariable("MIMEZO_HOME") ?? ".", "location-off"));
            public void OpenLocationSettings() => Out.Line("open: location settings");
        }

        /// <summary>The camera and the gallery: each hands a small picture file, kept in $MIMEZO_HOME.</summary>
        sealed class PictureSource : MimeZo.NativeControls.ImageCropper.IPictureSource
        {
            public Task<string> TakePicture(bool camera)
            {
                string file = Path.Combine(Environment.GetEnvironmentVariable("MIMEZO_HOME") ?? Path.GetTempPath(), "picture-" + Guid.NewGuid().ToString("N") + ".png");
                File.WriteAllBytes(file, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
                Out.Line("picture: " + file);
                return Task.FromResult(file);
            }
        }
        // ==================================== end of app wiring ====================================

        static UiLoop loop;
        static List<Page> shown = new List<Page>();
        /// <summary>
        /// A fixed 360 by 640 screen serves every run and never changes, so pages are never laid
        /// out again for a rotation. On a phone, the renderers lay the root pages out at the
        /// device's own display size.
        /// </summary>
        static readonly Rectangle ScreenRect = new Rectangle(0, 0, 360, 640);

        static int Main()
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => { if (e.ExceptionObject is Exception ex) Out.Error(ex); };
            loop = Platform.Init();
            loop.AfterWork = Sync;
            Application app;
            // Only the start of the app's lifecycle is sent here: nothing in this host calls
            // SendSleep or SendResume. On a phone, Xamarin.Forms sends those as the app goes to
            // the background and comes back.
            try { ConfigureApp(); app = CreateApp(); app.SendStart(); }
            catch (Exception e) { Out.Error(e); return 1; }
            Sync();
            loop.Settle();
            Screen.Print();

            var lines = new ConcurrentQueue<string>();
            bool eof = false;
            var reader = new Thread(() =>
            {
                string l;
                while ((l = Console.In.ReadLine()) != null) { lines.Enqueue(l); loop.Wake(); }
                eof = true; loop.Wake();
            }) { IsBackground = true };
            reader.Start();

            while (true)
            {
                string line = null;
                loop.RunUntil(() => line != null || lines.TryDequeue(out line) || (eof && lines.IsEmpty));
                if (line == null) Exit(null);
                if (line.Trim().Length == 0) continue;
                Out.Line("> " + line);
                try { Command(line.Trim()); }
                catch (Exception e) { Out.Error(e); }
                loop.Settle();
                Screen.Print();
            }
        }

        public static void Exit(string message)
        {
            if (message != null) Out.Line(message);
            Console.Out.Flush();
            Environment.Exit(0);
        }

        static void Command(string line)
        {
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1);
            switch (verb)
            {
                case "show": return;
                case "quit": Exit(null); return;
                case "wait": loop.RunFor(long.Parse(rest.Trim())); return;
                case "back": Back(); return;
                case "rotate":   // a two-finger rotation on the screen's gesture layout
                case "pull":     // pull to refresh on a list
                    {
                        var m = verb == "rotate" ? "SendRotated" : "SendRefreshing";
                        var n = Screen.Capture().FirstOrDefault(x => x.Target != null && (verb == "pull" ? x.Name == rest && x.Target is ListView : x.Target.GetType().GetMethod(m) != null));
                        if (n == null) Out.Line("nothing to " + verb);
                        else n.Target.GetType().GetMethod(m, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.Invoke(n.Target, null);
                        return;
                    }
                case "tap":
                    {
                        var n = Screen.Find(rest);
                        if (n == null) Out.Line("no such element: " + rest);
                        else if (!Screen.Tap(n)) Out.Line("not tappable: " + rest);
                        return;
                    }
                case "type":
                    {
                        int split = rest.IndexOf(' ');
                        string name = split < 0 ? rest : rest.Substring(0, split), text = split < 0 ? "" : rest.Substring(split + 1);
                        var n = Screen.Find(name);
                        if (n == null) { Out.Line("no such element: " + name); return; }
                        var prop = n.Target?.GetType().GetField("TextProperty", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)?.GetValue(null) as BindableProperty;
                        if (n.Target is InputView iv && prop != null) ((IElementController)iv).SetValueFromRenderer(prop, text);
                        else Out.Line("cannot type into: " + name);
                        return;
                    }
                case "check":
                    {
                        var n = Screen.Find(rest);
                        if (n == null) Out.Line("no such element: " + rest);
                        else if (n.Target is VisualElement { IsEnabled: false }) Out.Line("disabled: " + rest);
                        else if (!Screen.Toggle(n.Target)) Out.Line("cannot check: " + rest);
                        return;
                    }
                case "pick":
                    {
                        int split = rest.LastIndexOf(' ');
                        if (split < 0 || !int.TryParse(rest.Substring(split + 1), out int i)) { Out.Line("usage: pick NAME N"); return; }
                        string name = rest.Substring(0, split);
                        var n = Screen.Find(name);
                        if (n == null) { Out.Line("no such element: " + name); return; }
                        switch (n.Target)
                        {
                            case Picker p when i >= 0 && i < p.Items.Count: ((IElementController)p).SetValueFromRenderer(Picker.SelectedIndexProperty, i); return;
                            case Page mp when !(mp is NavigationPage) && mp is IPageContainer<Page> && i >= 0 && i < Screen.Pages(mp).Count: Screen.SetCurrent(mp, Screen.Pages(mp)[i]); return;
                            case ListView or ItemsView when i >= 0 && i < n.Rows.Count:
                                Screen.Tap(n.Rows[i].Children.FirstOrDefault() ?? n.Rows[i]); return;
                        }
                        Out.Line($"no such item: {name} {i}");
                        return;
                    }
                default: Out.Line("unknown command: " + line); return;
            }
        }

        /// <summary>The phone's back button: a dialog, else the top popup, else the top modal or main page.</summary>
        static void Back()
        {
            if (Dialogs.Stack.Count > 0) { Dialogs.Stack[^1].Cancel(); return; }
            var popups = Popups();
            if (popups.Count > 0) { if (!popups[^1].SendBackButtonPressed()) Observe(PopPopup()); return; }
            var main = Application.Current?.MainPage;
            var modal = main?.Navigation.ModalStack;
            var top = modal?.Count > 0 ? modal[^1] : main;
            if (top == null || top.SendBackButtonPressed()) return;
            if (modal?.Count > 0) Observe(main.Navigation.PopModalAsync());
            else Out.Line("back: not handled (the app would go to the background)");
        }

        static void Observe(Task t) => t.ContinueWith(x => Out.Error(x.Exception), TaskContinuationOptions.OnlyOnFaulted);

        /// <summary>After each batch of UI work: what a phone's renderers do for the pages on screen —
        /// mark them platform-enabled, lay them out at screen size, send Appearing/Disappearing as they come and go.</summary>
        static void Sync()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return;
            var modal = main.Navigation.ModalStack;
            var roots = new List<Page> { main };
            roots.AddRange(modal);
            roots.AddRange(Popups());
            var now = new List<Page>();
            Screen.Chain(modal.Count > 0 ? modal[^1] : main, now);
            foreach (var p in Popups()) Screen.Chain(p, now);
            foreach (var r in roots) Enable(r);
            foreach (var r in roots) if (r.Bounds != ScreenRect) r.Layout(ScreenRect);
            foreach (var p in now) if (p.Width <= 0 || p.Height <= 0) p.Layout(ScreenRect);
            var old = shown;
            shown = now;
            foreach (var p in Enumerable.Reverse(old)) if (!now.Contains(p)) p.SendDisappearing();
            foreach (var p in now) if (!old.Contains(p)) p.SendAppearing();
        }

        static void Enable(Element e)
        {
            if (e is VisualElement ve && !ve.IsPlatformEnabled) ((IVisualElementController)ve).IsPlatformEnabled = true;
            foreach (var c in e.LogicalChildren.ToList()) Enable(c);
        }
    }
}
