// Stand-in for the phone platform: runs the app's Xamarin.Forms code on a console and prints its screen.
// This file: what is on the screen (the visible elements, with x:Name, type and text), printing it, finding and tapping in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MimeZo.Host
{
    /// <summary>One thing on the screen. Depth &lt; 0: not printed (an unnamed layout), but kept as an ancestor for taps.</summary>
    sealed class Node
    {
        public Node Parent;
        public object Target;
        public string Name, Text, Line;
        public int Depth = -1;
        public bool Findable;
        public Action Tap;                         // rows, flow items, tabs, toolbar items
        public readonly List<Node> Children = new List<Node>();
        public readonly List<Node> Rows = new List<Node>();
    }

    static class Screen
    {
        /// <summary>
        /// At most 30 rows or items of a list are captured, printed, findable or pickable, however
        /// tall they are and wherever the list is scrolled. A phone's list shows whichever rows fit
        /// in its visible area. The row count printed on the list still counts every row.
        /// </summary>
        const int MaxRows = 30;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly FieldInfo NameScopeValues = typeof(NameScope).GetField("_values", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly ConditionalWeakTable<Element, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<Element, Dictionary<object, View>>();
        static readonly Dictionary<Type, (PropertyInfo Text, PropertyInfo IsChecked)> Props = new Dictionary<Type, (PropertyInfo, PropertyInfo)>();

        static Dictionary<object, string> names;
        static List<Node> nodes;
        static string header;

        // ---- what is shown ----

        /// <summary>The page on top: a dialog, else the top popup, else the top modal page, else the main page.</summary>
        public static (Page Page, string Kind) Top()
        {
            if (Dialogs.Stack.Count > 0) return (Dialogs.Stack[^1].Page, Dialogs.Stack[^1].Page.StyleId);
            var popups = Program.Popups();
            if (popups.Count > 0) return (popups[^1], "popup");
            var main = Application.Current?.MainPage;
            var modal = main?.Navigation.ModalStack;
            if (modal != null && modal.Count > 0) return (modal[^1], "modal");
            return (main, "screen");
        }

        /// <summary>The pages a page shows: itself, then the current page of a navigation/tabbed/carousel page, a flyout page's detail (and flyout when presented).</summary>
        public static void Chain(Page p, List<Page> into)
        {
            if (p == null) return;
            into.Add(p);
            switch (p)
            {
                case NavigationPage np: Chain(np.CurrentPage, into); break;
                case IPageContainer<Page> mp: Chain(mp.CurrentPage, into); break;   // TabbedPage, CarouselPage
                case FlyoutPage fp: if (fp.IsPresented) Chain(fp.Flyout, into); Chain(fp.Detail, into); break;
            }
        }

        public static List<Node> Capture()
        {
            names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            nodes = new List<Node>();
            var (top, kind) = Top();
            Page inner = top == null ? null : AddPage(top, null, 0);
            header = Dialogs.Stack.Count > 0 ? $"== {kind}: \"{Esc(top.Title)}\" =="
                : $"== {kind}: {(inner == null ? "(none)" : TypeName(inner))} \"{Esc(inner?.Title)}\" ==";
            return nodes;
        }

        public static void Print()
        {
            var list = Capture();
            lock (Out.Gate)
            {
                var w = Console.Out;
                w.WriteLine(header);
                foreach (var n in list.Where(n => n.Depth >= 0))
                    w.WriteLine(new string(' ', 2 * n.Depth) + (n.Line ?? ((n.Name ?? "-") + " " + TypeName(n.Target) + (string.IsNullOrEmpty(n.Text) ? "" : " " + Esc(n.Text))))
                        + (n.Target is VisualElement { IsEnabled: false } ? " (disabled)" : ""));
                w.WriteLine("== end ==");
                w.Flush();
            }
        }

        static Node Add(Node parent, object target, int depth, string name, string text, bool printed = true)
        {
            var n = new Node { Parent = parent, Target = target, Name = name, Text = text, Depth = printed ? depth : -1, Findable = printed };
            parent?.Children.Add(n);
            nodes.Add(n);
            return n;
        }

        static Page AddPage(Page p, Node parent, int depth)
        {
            if (p == null) return null;
            Register(p);
            switch (p)
            {
                case NavigationPage np:
                    return AddPage(np.CurrentPage, parent, depth);
                case IPageContainer<Page> mp:
                    var pages = Pages(p);
                    var bar = Add(parent, p, depth, NameOf(p), null);
                    bar.Line = (p is TabbedPage ? "tabs: " : "pages: ") + string.Join(" | ", pages.Select(c => c == mp.CurrentPage ? $"[{c.Title}]" : c.Title));
                    foreach (var child in pages)
                        Add(bar, child, -1, null, child.Title, false).Tap = () => SetCurrent(p, child);
                    foreach (var t in bar.Children) t.Findable = true;
                    return AddPage(mp.CurrentPage, parent, depth);
                case FlyoutPage fp:
                    if (fp.IsPresented) { var f = Add(parent, fp.Flyout, depth, NameOf(fp.Flyout), null); f.Line = $"flyout: \"{fp.Flyout?.Title}\""; AddPage(fp.Flyout, f, depth + 1); }
                    return AddPage(fp.Detail, parent, depth);
            }
            foreach (var t in p.ToolbarItems)
                Add(parent, t, depth, NameOf(t), t.Text).Tap = () => ((IMenuItemController)t).Activate();
            foreach (var c in p.LogicalChildren.OfType<VisualElement>().ToList()) AddElement(c, parent, depth);
            return p;
        }

        static void AddElement(VisualElement e, Node parent, int depth)
        {
            if (!e.IsVisible || e.Opacity <= 0 || e is ActivityIndicator { IsRunning: false }) return;
            Register(e);
            string name = NameOf(e), text = TextOf(e);
            bool printed = name != null || text != null || e is ListView || e is ItemsView;
            var n = Add(parent, e, depth, name, text, printed);
            int d = printed ? depth + 1 : depth;
            if (e is ListView lv) AddListRows(lv, n, d);
            else if (e is ItemsView iv) AddItems(iv, n, d);
            else if (e is TableView) { }
            else foreach (var c in e.LogicalChildren.OfType<VisualElement>().ToList()) AddElement(c, n, d);
        }

        static void AddListRows(ListView lv, Node list, int d)
        {
            var flow = lv.GetType().GetProperty("FlowItemsSource");
            if (flow != null)
            {   // a flow list: its items laid out in columns, each from FlowColumnTemplate
                var items = (flow.GetValue(lv) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                var template = lv.GetType().GetProperty("FlowColumnTemplate")?.GetValue(lv) as DataTemplate;
                list.Text = $"{items.Count} items";
                for (int i = 0; i < items.Count && i < MaxRows; i++)
                {
                    var item = items[i];
                    var r = Add(list, item, d, null, null); r.Line = $"item {i}:";
                    r.Tap = () => lv.GetType().GetMethod("SendFlowItemTapped")?.Invoke(lv, new[] { item });
                    list.Rows.Add(r);
                    AddElement(ItemView(lv, template, item), r, d + 1);
                }
                return;
            }
            ITemplatedItemsList<Cell> til = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            int k = 0;
            for (int g = 0; g < (lv.IsGroupingEnabled ? til.Count : 1); g++)
            {
                var group = lv.IsGroupingEnabled ? til.GetGroup(g) : til;
                if (lv.IsGroupingEnabled && group.HeaderContent != null && k < MaxRows) AddCell(list, group.HeaderContent, d, $"group {g}:", null);
                for (int j = 0; j < group.Count; j++, k++)
                {
                    if (k >= MaxRows) continue;
                    int gi = g, ji = j; var cell = group[j];
                    list.Rows.Add(AddCell(list, cell, d, $"row {k}:", () => lv.NotifyRowTapped(gi, ji, cell)));
                }
            }
            list.Text = $"{k} rows";
        }

        static Node AddCell(Node list, Cell cell, int d, string label, Action tap)
        {
            Register(cell);
            var r = Add(list, cell, d, null, null);
            r.Tap = tap;
            switch (cell)
            {
                case TextCell tc: r.Text = tc.Text; r.Line = $"{label} {Esc(tc.Text)}{(string.IsNullOrEmpty(tc.Detail) ? "" : " | " + Esc(tc.Detail))}"; break;
                case SwitchCell sc: r.Text = sc.Text; r.Line = $"{label} {Esc(sc.Text)} {(sc.On ? "on" : "off")}"; break;
                case EntryCell ec: r.Text = ec.Text; r.Line = $"{label} {Esc(ec.Label)}: {Esc(ec.Text)}"; break;
                default: r.Line = label; break;
            }
            if (cell is ViewCell vc && vc.View != null) AddElement(vc.View, r, d + 1);
            return r;
        }

        static void AddItems(ItemsView iv, Node list, int d)
        {
            var items = iv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (iv is GroupableItemsView { IsGrouped: true })
                items = items.SelectMany(g => (g as IEnumerable)?.Cast<object>() ?? new[] { g }).ToList();
            list.Text = $"{items.Count} rows";
            for (int i = 0; i < items.Count && i < MaxRows; i++)
            {
                var item = items[i];
                var r = Add(list, item, d, null, null); r.Line = $"row {i}:";
                r.Tap = () =>
                {
                    if (iv is SelectableItemsView s && s.SelectionMode == SelectionMode.Single) s.SelectedItem = item;
                    else if (iv is SelectableItemsView m && m.SelectionMode == SelectionMode.Multiple)
                    { var sel = m.SelectedItems.ToList(); if (!sel.Remove(item)) sel.Add(item); m.SelectedItems = sel; }
                };
                list.Rows.Add(r);
                AddElement(ItemView(iv, iv.ItemTemplate, item), r, d + 1);
            }
        }

        /// <summary>The view drawn for an item of a CollectionView or flow list, made once per item from its template.</summary>
        static View ItemView(Element owner, DataTemplate template, object item)
        {
            // Each item keeps the one view made for it for as long as its owner lives, so state
            // set on that view stays with the item. On a phone, a CollectionView's renderer
            // recycles item views as items scroll in and out of sight.
            var cache = ItemViews.GetOrCreateValue(owner);
            if (item != null && cache.TryGetValue(item, out var v)) return v;
            var t = template is DataTemplateSelector sel ? sel.SelectTemplate(item, owner) : template;
            var content = t?.CreateContent();
            v = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            v.BindingContext = item;
            v.Parent = owner;
            if (item != null) cache[item] = v;
            return v;
        }

        // ---- names and texts ----

        /// <summary>Learns x:Names: the fields of the app's own classes (pages, custom controls, cells) and the XAML name scopes.</summary>
        static void Register(object o)
        {
            for (var t = o.GetType(); t != null && !IsFramework(t.Assembly); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (typeof(Element).IsAssignableFrom(f.FieldType) && f.GetValue(o) is Element v && v != o)
                        names.TryAdd(v, f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name);
            if (o is BindableObject b && NameScope.GetNameScope(b) is NameScope ns && NameScopeValues?.GetValue(ns) is Dictionary<object, string> scoped)
                foreach (var kv in scoped) names.TryAdd(kv.Key, kv.Value);
        }

        static bool IsFramework(Assembly a)
        {
            var n = a.GetName().Name;
            return a == typeof(Element).Assembly || n.StartsWith("Xamarin.Forms") || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard";
        }

        static string NameOf(object o) =>
            o != null && names.TryGetValue(o, out var n) ? n : o is Element { StyleId: { Length: > 0 } id } ? id : null;

        static string TypeName(object o)
        {
            var n = o?.GetType().Name ?? "-";
            int i = n.IndexOf('`');
            return i > 0 ? n.Substring(0, i) : n;
        }

        static string Esc(string s) => s?.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

        static string Src(ImageSource s) => s switch
        {
            null => null,
            FileImageSource f => f.File,
            UriImageSource u => u.Uri?.ToString(),
            FontImageSource fi => "font:" + fi.Glyph,
            _ => "stream",
        };

        static string Num(double d) => d.ToString(CultureInfo.InvariantCulture);

        /// <summary>A page that posts a form prints as the address it posts to and its fields' names; else "html".</summary>
        static string PostedForm(string html)
        {
            var form = System.Text.RegularExpressions.Regex.Match(html ?? "", "<form method=\"post\" action=\"([^\"]*)\"");
            return form.Success ? "POST " + form.Groups[1].Value + " (" + string.Join(", ", System.Text.RegularExpressions.Regex.Matches(html, "name=\"([^\"]*)\"").Select(m => m.Groups[1].Value)) + ")" : "html";
        }

        /// <summary>The text an element shows, or null if it shows none of its own (layouts).</summary>
        public static string TextOf(object e)
        {
            switch (e)
            {
                case Label l: return l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text ?? "";
                case Button b: return !string.IsNullOrEmpty(b.Text) ? b.Text : Src(b.ImageSource) ?? "";
                case ImageButton ib: return Src(ib.Source) ?? "";
                case Entry { IsPassword: true } pw: return string.IsNullOrEmpty(pw.Text) ? $"[{pw.Placeholder}]" : "****";
                case InputView iv: return string.IsNullOrEmpty(iv.Text) ? $"[{iv.Placeholder}]" : iv.Text;
                case Image im: return Src(im.Source) ?? "";
                case Switch sw: return sw.IsToggled ? "on" : "off";
                case CheckBox cb: return cb.IsChecked ? "on" : "off";
                case Picker p: return (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : $"[{p.Title}]") + $" ({p.Items.Count} items)";
                case DatePicker dp: return dp.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case TimePicker tp: return tp.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
                case Slider s: return Num(s.Value);
                case Stepper st: return Num(st.Value);
                case ProgressBar pb: return Num(pb.Progress);
                case ActivityIndicator: return "running";
                case WebView wv: return wv.Source is UrlWebViewSource u ? u.Url : wv.Source is HtmlWebViewSource h ? PostedForm(h.Html) : "";
                case ListView: case ItemsView: case null: return null;
            }
            var t = e.GetType();
            if (!Props.TryGetValue(t, out var props))
            {
                PropertyInfo Find(string n, Type type) { var pi = t.GetProperty(n, BindingFlags.Public | BindingFlags.Instance); return pi?.PropertyType == type && pi.GetIndexParameters().Length == 0 ? pi : null; }
                Props[t] = props = (Find("Text", typeof(string)) ?? Find("LabelText", typeof(string)) ?? Find("CheckText", typeof(string)), Find("IsChecked", typeof(bool)));
            }
            if (props.Text == null && props.IsChecked == null) return null;
            string text = props.Text?.GetValue(e) as string ?? "";
            if (props.IsChecked != null) text = (text + " " + ((bool)props.IsChecked.GetValue(e) ? "on" : "off")).Trim();
            return text;
        }

        // ---- finding and tapping ----

        /// <summary>The first element on the screen whose name is key, else whose text is key, else whose text contains it (any case).</summary>
        public static Node Find(string key)
        {
            var list = Capture().Where(n => n.Findable).OrderBy(n => n.Depth < 0 ? 1 : 0).ToList();   // tabs last
            return list.FirstOrDefault(n => n.Name == key)
                ?? (key == "tab" ? list.FirstOrDefault(n => n.Target is IPageContainer<Page> && !(n.Target is NavigationPage)) : null)
                ?? list.FirstOrDefault(n => n.Text == key)
                ?? list.FirstOrDefault(n => key.Length > 0 && n.Text != null && n.Text.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>Taps a node as a finger would: the first thing from it upwards that takes a tap.</summary>
        public static bool Tap(Node node)
        {
            // A finger hits what lies on top: a later sibling that takes taps and covers the element's centre.
            if (node.Target is View tapped && tapped.Parent is Layout<View> layout)
            {
                var cover = layout.Children.SkipWhile(x => x != tapped).Skip(1)
                    .LastOrDefault(x => x.IsVisible && x.Bounds.Contains(tapped.Bounds.Center) && (Taps(x).Any() || Toucher(x) != null));
                if (cover != null) return Tap(new Node { Target = cover });
            }
            for (var n = node; n != null; n = n.Parent)
            {
                if (n.Tap != null) { n.Tap(); return true; }
                if (!(n.Target is VisualElement e)) continue;
                if (!e.IsEnabled && (e is Button || e is ImageButton || e is CheckBox || e is Switch || Toucher(e) != null || Taps(e).Any()))
                { Out.Line("disabled: " + (n.Name ?? n.Text ?? TypeName(e))); return true; }
                switch (e)
                {
                    case Button b: b.SendPressed(); b.SendReleased(); b.SendClicked(); return true;
                    case ImageButton ib: ib.SendPressed(); ib.SendReleased(); ib.SendClicked(); return true;
                    case CheckBox: case Switch: return Toggle(e);
                }
                var touch = Toucher(e);
                if (touch != null) { touch.Invoke(e, touch.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray()); return true; }
                var taps = Taps(e).ToList();
                if (taps.Count > 0 && e is View v) { foreach (var t in taps) t.SendTapped(v); return true; }
                // What is drawn over it takes the finger: a later sibling with a tap covering its centre.
                if (e is View ev && ev.Parent is Layout<View> pl
                    && pl.Children.Skip(pl.Children.IndexOf(ev) + 1).LastOrDefault(o => o.IsVisible && o.IsEnabled && Taps(o).Any() && o.Bounds.Contains(ev.Bounds.Center)) is View over)
                { foreach (var t in Taps(over).ToList()) t.SendTapped(over); return true; }
            }
            return false;
        }

        /// <summary>The pages of a tabbed or carousel page.</summary>
        public static List<Page> Pages(Page multi) => multi.LogicalChildren.OfType<Page>().ToList();
        public static void SetCurrent(Page multi, Page child) => multi.GetType().GetProperty("CurrentPage").SetValue(multi, child);

        static IEnumerable<TapGestureRecognizer> Taps(VisualElement e) => (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>() ?? Enumerable.Empty<TapGestureRecognizer>();

        /// <summary>A touch view's SendCompleted(), or a gesture view's public Send...Tap...() (MR.Gestures-like).</summary>
        static MethodInfo Toucher(object e) =>
            IsFramework(e.GetType().Assembly) ? null
            : e.GetType().GetMethod("SendCompleted", Type.EmptyTypes)
              ?? e.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name.StartsWith("Send") && m.Name.Contains("Tap") && !IsFramework(m.DeclaringType.Assembly));

        /// <summary>Flips a CheckBox, a Switch, or any element's bool IsChecked.</summary>
        public static bool Toggle(object e)
        {
            switch (e)
            {
                case CheckBox cb: ((IElementController)cb).SetValueFromRenderer(CheckBox.IsCheckedProperty, !cb.IsChecked); return true;
                case Switch sw: ((IElementController)sw).SetValueFromRenderer(Switch.IsToggledProperty, !sw.IsToggled); return true;
            }
            var p = e?.GetType().GetProperty("IsChecked", BindingFlags.Public | BindingFlags.Instance);
            if (p == null || p.PropertyType != typeof(bool) || !p.CanWrite) return false;
            p.SetValue(e, !(bool)p.GetValue(e));
            return true;
        }
    }
}
