// Stand-in for the phone platform: runs the app's Xamarin.Forms code on a console and prints its screen.
// This file: the platform services Xamarin.Forms asks for, and the one UI thread (queue, timers, animation ticker).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MimeZo.Host
{
    /// <summary>All output goes through here, so lines from other threads never split a screen.</summary>
    static class Out
    {
        public static readonly object Gate = new object();
        public static void Line(string s) { lock (Gate) { Console.Out.WriteLine(s); Console.Out.Flush(); } }
        public static void Error(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            Line("error: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>The UI thread: a queue of posted work, Device.StartTimer timers and the animation ticker, run by whoever pumps.</summary>
    sealed class UiLoop : SynchronizationContext
    {
        sealed class Timer { public long Due, Interval; public Func<bool> Callback; }
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        public static long Now => Clock.ElapsedMilliseconds;

        readonly object gate = new object();
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly List<Timer> timers = new List<Timer>();
        long nextTick;
        public readonly Thread Thread = Thread.CurrentThread;
        public readonly HostTicker Ticker = new HostTicker();
        public Action AfterWork;   // run after each batch of work (page appearing, layout)

        public override SynchronizationContext CreateCopy() => this;
        public override void Post(SendOrPostCallback d, object state) { lock (gate) { queue.Enqueue((d, state)); Monitor.PulseAll(gate); } }
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) { d(state); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
        public void Wake() { lock (gate) Monitor.PulseAll(gate); }
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            long ms = Math.Max(1, (long)interval.TotalMilliseconds);
            lock (gate) { timers.Add(new Timer { Interval = ms, Due = Now + ms, Callback = callback }); Monitor.PulseAll(gate); }
        }

        /// <summary>
        /// Exceptions from posted work, timers and animation ticks are printed and the loop goes
        /// on; on a phone an unhandled exception on the main thread ends the app.
        /// </summary>
        static void Run(Action a) { try { a(); } catch (Exception e) { Out.Error(e); } }

        /// <summary>Runs what is due now: the queued work (as queued at the start), due timers, one animation tick.</summary>
        bool RunDue()
        {
            bool ran = false;
            int n; lock (gate) n = queue.Count;
            for (; n > 0; n--)
            {
                (SendOrPostCallback d, object s) item; lock (gate) item = queue.Dequeue();
                Run(() => item.d(item.s)); ran = true;
            }
            List<Timer> due; lock (gate) due = timers.Where(t => t.Due <= Now).ToList();
            foreach (var t in due)
            {
                bool again = false;
                Run(() => again = t.Callback());
                lock (gate) { if (again) t.Due = Now + t.Interval; else timers.Remove(t); }
                ran = true;
            }
            if (Ticker.Enabled && Now >= nextTick) { nextTick = Now + 16; Run(Ticker.Tick); ran = true; }
            if (ran && AfterWork != null) Run(AfterWork);
            return ran;
        }

        void WaitForWork(long deadline)
        {
            lock (gate)
            {
                if (queue.Count > 0) return;
                long next = deadline;
                foreach (var t in timers) next = Math.Min(next, t.Due);
                if (Ticker.Enabled) next = Math.Min(next, nextTick);
                long wait = next - Now;
                if (wait > 0) Monitor.Wait(gate, (int)Math.Min(wait, int.MaxValue));
            }
        }

        /// <summary>Pumps until nothing ran (no work, no due timer, no animation) for idleMs, or capMs passed.</summary>
        public void Settle(int idleMs = 300, int capMs = 5000)
        {
            long start = Now, last = Now;
            if (AfterWork != null) Run(AfterWork);
            while (true)
            {
                if (RunDue() || Ticker.Enabled) last = Now;
                long now = Now;
                if (now - last >= idleMs || now - start >= capMs) return;
                WaitForWork(Math.Min(last + idleMs, start + capMs));
            }
        }

        /// <summary>Pumps for ms milliseconds of real time.</summary>
        public void RunFor(long ms) { long end = Now + ms; while (Now < end) { RunDue(); WaitForWork(end); } }

        /// <summary>Pumps until until() is true (checked whenever woken).</summary>
        public void RunUntil(Func<bool> until) { while (!until()) { RunDue(); if (until()) return; WaitForWork(Now + 1000); } }
    }

    /// <summary>Animation ticker: ticked every 16 ms by the UI loop while Xamarin.Forms has it enabled.</summary>
    sealed class HostTicker : Ticker
    {
        public bool Enabled;
        protected override void EnableTimer() => Enabled = true;
        protected override void DisableTimer() => Enabled = false;
        public void Tick() => SendSignals();
    }

    sealed class HostPlatformServices : IPlatformServices
    {
        readonly UiLoop loop;
        readonly string storeDir;
        static readonly HttpClient Http = new HttpClient();
        public HostPlatformServices(UiLoop loop, string storeDir) { this.loop = loop; this.storeDir = storeDir; }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light here; on a phone Xamarin.Forms reports the system's light or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
        public Ticker CreateTicker() => loop.Ticker;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input ?? ""))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new Store(storeDir);
        /// <summary>
        /// The URI is only printed; on a phone Device.OpenUri hands it to another app such as the
        /// browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Out.Line("open: " + uri);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);
        public void QuitApplication() => Program.Exit("app closed");

        // Android's sizes (sp).
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Body => 16, NamedSize.Header => 14, NamedSize.Title => 24, NamedSize.Subtitle => 16,
            NamedSize.Caption => 12, _ => 14,
        };

        // A rough text measure, so that layout runs and sizes are plausible.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = Screen.TextOf(view);
            double font = view.GetType().GetProperty("FontSize")?.GetValue(view) is double f && f > 0 ? f : 14;
            if (view is InputView || view is Picker || view is DatePicker || view is TimePicker || view is SearchBar)
                return new SizeRequest(new Size(Math.Min(widthConstraint, 200), font * 2.8));
            if (string.IsNullOrEmpty(text))
                return new SizeRequest(new Size(Math.Min(widthConstraint, 40), Math.Min(heightConstraint, 40)));
            // This is estimated from the character count instead of measured by a native renderer.
            // For example, "Register" at font size 14 gives 8 × 14 × 0.55 = 61.6, plus 32 for a
            // Button, so 93.6 wide; the height is 14 × 1.3 + 24 = 42.2.
            double w = text.Length * font * 0.55 + (view is Button ? 32 : 0), lines = 1;
            if (w > widthConstraint && widthConstraint > 0) { lines = Math.Ceiling(w / widthConstraint); w = widthConstraint; }
            return new SizeRequest(new Size(w, lines * font * 1.3 + (view is Button ? 24 : 0)));
        }

        sealed class Store : IIsolatedStorageFile
        {
            readonly string root;
            public Store(string root) { this.root = root; Directory.CreateDirectory(root); }
            string P(string path) => Path.Combine(root, path);
            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(P(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(P(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(P(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
        }
    }

    /// <summary>
    /// The screen is fixed at 1080 × 1920 pixels, or 360 × 640 at scale 3, in portrait. On a phone
    /// these values come from the display, and the orientation follows rotation.
    /// </summary>
    sealed class HostDeviceInfo : DeviceInfo
    {
        public HostDeviceInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>The Device.Styles the platform supplies (Title, Body ...).</summary>
    sealed class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var d = new ResourceDictionary();
            void Add(string key, double size) => d[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            Add(Device.Styles.TitleStyleKey, 24); Add(Device.Styles.SubtitleStyleKey, 16); Add(Device.Styles.BodyStyleKey, 16);
            Add(Device.Styles.CaptionStyleKey, 12); Add(Device.Styles.ListItemTextStyleKey, 16); Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return d;
        }
    }

    /// <summary>Finds the views an expression refers to (RelativeLayout/Constraint.FromExpression), as the platforms do.</summary>
    sealed class HostExpressionSearch : ExpressionVisitor, IExpressionSearch
    {
        readonly List<object> found = new List<object>();
        public List<T> FindObjects<T>(Expression expression) where T : class
        {
            found.Clear(); Visit(expression);
            return found.OfType<T>().Distinct().ToList();
        }
        protected override Expression VisitMember(MemberExpression node)
        {
            if (node.Expression is ConstantExpression c && node.Member is FieldInfo f) found.Add(f.GetValue(c.Value));
            return base.VisitMember(node);
        }
    }

    static class Platform
    {
        /// <summary>What Forms.Init does on a phone, for this console.</summary>
        public static UiLoop Init()
        {
            var loop = new UiLoop();
            SynchronizationContext.SetSynchronizationContext(loop);
            LoadReferences(Assembly.GetEntryAssembly(), new HashSet<string>());
            // A new folder per process id, so a later run does not see files an earlier one saved;
            // a phone's app storage keeps them between launches.
            string store = Path.Combine(Path.GetTempPath(), "mimezo-host-" + Environment.ProcessId);
            Device.PlatformServices = new HostPlatformServices(loop, store);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            ExpressionSearch.Default = new HostExpressionSearch();
            // Only ExportFontAttribute is passed as a handler attribute, so no renderers are
            // registered; Forms.Init on Android also passes the renderer, cell and image source
            // handler attributes.
            Registrar.RegisterAll(new[] { typeof(ExportFontAttribute) });   // effects, fonts, CSS properties, [assembly: Dependency]
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            Dialogs.Init();
            return loop;
        }

        // Load the app's assemblies up front, so that DependencyService and the Registrar see their attributes.
        static void LoadReferences(Assembly a, HashSet<string> seen)
        {
            if (a == null || !seen.Add(a.FullName)) return;
            foreach (var r in a.GetReferencedAssemblies())
            {
                if (r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                try { LoadReferences(Assembly.Load(r), seen); } catch { }
            }
        }
    }

    /// <summary>DisplayAlert / DisplayActionSheet / DisplayPromptAsync, shown as small pages above everything.</summary>
    static class Dialogs
    {
        public static readonly List<(ContentPage Page, Action Cancel)> Stack = new List<(ContentPage, Action)>();

        public static void Init()
        {
            object me = new object();
            MessagingCenter.Subscribe<Page, AlertArguments>(me, "Xamarin.SendAlert", (_, a) =>
                Show("alert", a.Title, a.Message, null, new[] { ("accept", a.Accept), ("cancel", a.Cancel) }, (id, _) => a.SetResult(id == "accept"), () => a.SetResult(false)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(me, "Xamarin.ShowActionSheet", (_, a) =>
                Show("action sheet", a.Title, null, null,
                    new[] { ("destruction", a.Destruction) }.Concat((a.Buttons ?? Enumerable.Empty<string>()).Select(b => ("button", b))).Append(("cancel", a.Cancel)),
                    (_, text) => a.SetResult(text), () => a.SetResult(a.Cancel)));
            MessagingCenter.Subscribe<Page, PromptArguments>(me, "Xamarin.SendPrompt", (_, a) =>
            {
                var entry = new Entry { StyleId = "prompt", Text = a.InitialValue, Placeholder = a.Placeholder };
                Show("prompt", a.Title, a.Message, entry, new[] { ("accept", a.Accept), ("cancel", a.Cancel) },
                    (id, _) => a.SetResult(id == "accept" ? entry.Text : null), () => a.SetResult(null));
            });
        }

        /// <summary>Shows a dialog; tapping one of its buttons closes it and calls done(id, text) of that button.</summary>
        public static void Show(string kind, string title, string message, Entry entry, IEnumerable<(string Id, string Text)> buttons, Action<string, string> done, Action cancel)
        {
            var stack = new StackLayout();
            var page = new ContentPage { Title = title, StyleId = kind, Content = stack };
            if (!string.IsNullOrEmpty(message)) stack.Children.Add(new Label { StyleId = "message", Text = message });
            if (entry != null) stack.Children.Add(entry);
            foreach (var (id, text) in buttons)
            {
                if (string.IsNullOrEmpty(text)) continue;
                var b = new Button { StyleId = id, Text = text };
                b.Clicked += (s, e) => { Stack.RemoveAll(x => x.Page == page); done(id, text); };
                stack.Children.Add(b);
            }
            // The page is only added to Stack and is never pushed or shown natively; on a phone
            // these calls open a native dialog. Cancel gives an alert false, an action sheet its
            // cancel text and a prompt null.
            Stack.Add((page, () => { Stack.RemoveAll(x => x.Page == page); cancel(); }));
        }
    }
}
