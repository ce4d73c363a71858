// The stand-in phone: starts the app as a phone would and lets a user read the current page as
// text and tap, type, pick and go back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace birthData.Host
{
    public class Phone
    {
        /// <summary>
        /// Set by Start to the newest phone. Start drains the previous phone's queue and removes
        /// its dialog subscriptions before replacing it.
        /// </summary>
        public static Phone Current { get; private set; }
        /// <summary>
        /// Every line the phone prints goes through this delegate, including spoken text and app
        /// errors, so assigning another sink redirects all of it.
        /// </summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Print(string text) => Output(text);

        public MainLoop Loop { get; } = new MainLoop();
        public Application App { get; private set; }
        public bool Closed { get; private set; }

        /// <summary>
        /// Dialogs the app raised, oldest first. They are queued here instead of shown, and their
        /// awaiting tasks stay pending until Tap answers and removes them.
        /// </summary>
        private readonly List<AlertArguments> alerts = new List<AlertArguments>();
        private readonly List<ActionSheetArguments> sheets = new List<ActionSheetArguments>();
        private readonly List<PromptArguments> prompts = new List<PromptArguments>();
        /// <summary>
        /// Objects in the order Screen numbered them. A numeric key indexes this list, so a number
        /// means what the most recent Screen printed.
        /// </summary>
        private List<object> numbered = new List<object>();
        /// <summary>
        /// Text given by "type prompt TEXT". It is handed over when the prompt is accepted and
        /// cleared after any answer to it.
        /// </summary>
        private string promptText;
        /// <summary>
        /// What Settle last sent Appearing to: the base page, its current tab or carousel child (or
        /// the page itself), and the last popup laid out. Comparing against these sends Appearing
        /// and Disappearing only when something changes.
        /// </summary>
        private Page shown, shownLeaf, shownPopup;

        /// <summary>Sets up the platform and starts the app: clsConnectivity first, then App.</summary>
        public static Phone Start()
        {
            if (Current != null)
            {
                // the old phone first finishes what was posted to its main thread: Xamarin.Forms queues
                // one layout pass at a time (a static flag), and one left queued there would stop all later ones
                Current.Loop.Pump(5, 2000);
                // Without these, the old phone would keep collecting the dialogs that the new app
                // raises.
                MessagingCenter.Unsubscribe<Page, AlertArguments>(Current, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(Current, Page.ActionSheetSignalName);
                MessagingCenter.Unsubscribe<Page, PromptArguments>(Current, Page.PromptSignalName);
            }
            var phone = new Phone();
            Current = phone;
            // the app's own folders (Personal, MyDocuments) lie in the phone's app folder
            var home = Xamarin.Essentials.FileSystem.AppDataDirectory;
            Environment.SetEnvironmentVariable("HOME", home);
            Xamarin.Essentials.TextToSpeech.Output = Print;
            // Created before the app runs, so the app finds this folder already present under the
            // app data folder.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(home, "Documents"));
            // An exception from queued work is printed, and the loop carries on with the next item
            // instead of stopping.
            phone.Loop.Crashed += ex => Print("[app error] " + ex);
            var services = new PlatformServices(phone.Loop);
            services.UriOpened += uri => Print("[open] " + uri);
            // An app that asks to quit only marks the phone closed, which makes the next Do return
            // false.
            services.Quit += phone.Close;
            Device.PlatformServices = services;
            // as a new process of the app: animations tick on this phone's main loop (Xamarin.Forms keeps
            // one ticker a process), and the compass is off with nobody listening
            Ticker.SetDefault(null);
            Xamarin.Essentials.Compass.Stop();
            typeof(Xamarin.Essentials.Compass).GetField(nameof(Xamarin.Essentials.Compass.ReadingChanged), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // Reports a 360 by 640 scaled screen, the same rectangle Settle lays every page out
            // in.
            Device.Info = new HostDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            // Each concrete class in this namespace is registered for each interface it has from
            // the two app interface namespaces, so DependencyService.Get of such an interface
            // returns this host's class. The two-argument generic Register is found and closed by
            // reflection, since the types are known only at run time.
            foreach (var type in typeof(Phone).Assembly.GetTypes().Where(t => t.Namespace == typeof(Phone).Namespace && t.IsClass && !t.IsAbstract))
                foreach (var contract in type.GetInterfaces().Where(i => i.Namespace == "birthData.Interfaces" || i.Namespace == "birthData_Lordenex.Interfaces"))
                    typeof(DependencyService).GetMethods().First(m => m.Name == "Register" && m.GetGenericArguments().Length == 2)
                        .MakeGenericMethod(contract, type).Invoke(null, null);

            // Each handler only queues the dialog's arguments; nothing answers until a tap does.
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (p, a) => phone.alerts.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (p, a) => phone.sheets.Add(a));
            MessagingCenter.Subscribe<Page, PromptArguments>(phone, Page.PromptSignalName, (p, a) => phone.prompts.Add(a));

            // Invoke only queues this work. It runs when Settle pumps the loop, with the loop as
            // the thread's synchronization context.
            phone.Loop.Invoke(() =>
            {
                new clsConnectivity();
                phone.App = new App();
                // a platform drops the modal pages when the app sets a new main page
                phone.App.PropertyChanging += (s, e) =>
                {
                    // PropertyChanging fires while the old main page is still set, so it is that
                    // page's modal stack that gets emptied, one page at a time and without
                    // animation.
                    if (e.PropertyName == nameof(Application.MainPage) && phone.App.MainPage != null)
                        while (phone.App.MainPage.Navigation.ModalStack.Count > 0)
                            phone.App.MainPage.Navigation.PopModalAsync(false);
                };
                // Runs the app's OnStart.
                phone.App.SendStart();
            });
            // Runs the queued start-up work and shows the first page before Start returns.
            phone.Settle();
            return phone;
        }

        /// <summary>Lets the app work until <paramref name="condition"/> holds or the time is up.</summary>
        public bool Wait(Func<bool> condition, int timeoutMs = 20000)
        {
            // Pumps in short slices: each slice ends after 50 ms with nothing queued, or after 200
            // ms. The condition is checked between slices. With the default 20000 ms, the wait
            // gives up after about 20 s plus one slice, and returns false without settling.
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > until) return false;
                Loop.Pump(50, 200);
            }
            Settle();
            return true;
        }

        /// <summary>The page that is up and the alerts on it: what a change of the screen is told by.</summary>
        public string State() => TopPage()?.GetHashCode() + "/" + alerts.Count + "/" + sheets.Count + "/" + prompts.Count;

        /// <summary>
        /// Only sets the flag; Do then returns false, and what drives Do stops.
        /// </summary>
        public void Close()
        {
            Print("[closed]");
            Closed = true;
        }

        /// <summary>
        /// Runs the app's work until it waits for the user, and shows the page that is up. Pages
        /// appear and disappear as a phone shows them; popups over a page are the popup package's
        /// own (the page beneath stays shown).
        /// </summary>
        private void Settle()
        {
            // Each round pumps the loop and reacts to one change of page, so navigation started by
            // an Appearing handler is caught in a later round. The loop ends early once the base
            // page and the leaf both match what was last shown; 20 rounds are the limit.
            for (var i = 0; i < 20; i++)
            {
                Loop.Pump();
                var top = TopPage();
                // A new popup is enabled and laid out but gets no Appearing from here, and the
                // page beneath is not sent Disappearing.
                if (top is Rg.Plugins.Popup.Pages.PopupPage && top != shownPopup)
                {
                    shownPopup = top;
                    Loop.Invoke(() => { Enable(top); top.Layout(new Rectangle(0, 0, 360, 640)); });
                }
                var page = BasePage();
                var leaf = CurrentOf(page) ?? page;
                if (page == shown && leaf == shownLeaf) break;
                // Same base page with another leaf: only the leaf changes, and the base page keeps
                // its Appearing.
                if (page == shown)
                {
                    // the user swiped to another page of a tabbed or carousel page
                    shownLeaf?.SendDisappearing();
                    shownLeaf = leaf;
                    Loop.Invoke(() => { Enable(leaf); leaf.Layout(new Rectangle(0, 0, 360, 640)); leaf.SendAppearing(); });
                    continue;
                }
                // A new base page: the old one disappears, and the main page is enabled along with
                // the new page, so container pages around it count as shown too.
                shown?.SendDisappearing();
                shown = page;
                shownLeaf = leaf;
                // With no page at all, the state is just recorded and nothing is sent.
                if (page != null)
                    Loop.Invoke(() => { Enable(App.MainPage); Enable(page); page.Layout(new Rectangle(0, 0, 360, 640)); page.SendAppearing(); });
            }
            // views the app added meanwhile are shown and laid out too
            foreach (var visible in new[] { shownLeaf, TopPage() }.Where(p => p != null).Distinct())
                Loop.Invoke(() => { Enable(visible); visible.ForceLayout(); });
            // The layout work queued by the loop above only runs here.
            Loop.Pump();
        }

        /// <summary>The topmost page that is not a popup.</summary>
        private Page BasePage()
        {
            // Popups are skipped, so with a popup over a modal page, that modal page, or else the
            // main page, is the base. Inner then goes down through navigation and master-detail
            // pages.
            var modal = App?.MainPage?.Navigation.ModalStack.LastOrDefault(p => !(p is Rg.Plugins.Popup.Pages.PopupPage));
            return modal != null ? Inner(modal) : App?.MainPage == null ? null : Inner(App.MainPage);
        }

        /// <summary>
        /// IsPlatformEnabled has no public setter, so it is looked up once by reflection and set
        /// through this property.
        /// </summary>
        private static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>Marks a page and what it holds as shown by the platform (alerts wait for that).</summary>
        private static void Enable(Element root)
        {
            // Hidden elements are included, so views the app shows later are already enabled; only
            // elements still disabled are written.
            foreach (var element in Walk(root, all: true).OfType<VisualElement>())
                if (!(bool)PlatformEnabled.GetValue(element))
                    PlatformEnabled.SetValue(element, true);
        }

        /// <summary>The page the user sees: the top modal page (a popup too), else the current page of the main page.</summary>
        public Page TopPage() => App?.MainPage == null ? null : Inner(App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage);

        /// <summary>
        /// Follows a NavigationPage's current page, and a MasterDetailPage's Master when presented
        /// or its Detail otherwise, until it reaches another kind of page. Example: a
        /// NavigationPage holding a MasterDetailPage with IsPresented false gives that Detail page.
        /// A navigation page without a current page, or a master-detail without a Detail, is
        /// returned itself.
        /// </summary>
        private static Page Inner(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case NavigationPage nav when nav.CurrentPage != null: page = nav.CurrentPage; continue;
                    case MasterDetailPage md when md.Detail != null: page = md.IsPresented ? md.Master : md.Detail; continue;
                }
                return page;
            }
        }

        /// <summary>Carries out one command; returns false on quit.</summary>
        public bool Do(string line)
        {
            // At most three parts, so the last keeps its spaces: "type 3 hello world" gives verb
            // "type", target "3" and text "hello world". A null line counts as empty and only
            // settles.
            var parts = (line ?? "").Trim().Split(new[] { ' ' }, 3);
            var verb = parts[0].ToLowerInvariant();
            var what = parts.Length > 1 ? parts[1] : null;
            var rest = parts.Length > 2 ? parts[2] : "";
            // Every verb except quit and back needs a target; without one, the help text is
            // printed.
            if (what == null && verb != "" && verb != "quit" && verb != "back") verb = "?";
            switch (verb)
            {
                case "": break;
                case "quit": return false;
                case "back": Run(Back); break;
                // Tap rejoins target and rest, so "tap Save changes" looks for an element named or
                // labelled "Save changes".
                case "tap": Run(() => Tap(parts.Length > 2 ? what + " " + rest : what)); break;
                case "type": Run(() => Type(what, rest)); break;
                case "pick": Run(() => Pick(what, rest)); break;
                // Feeds the app a compass reading in degrees. The number is parsed with the
                // invariant culture, so "90.5" works whatever the machine's culture is.
                case "heading": Run(() => Xamarin.Essentials.Compass.OnReading(double.Parse(what, CultureInfo.InvariantCulture))); break;
                default: Print("commands: tap NAME|N, type NAME|N TEXT, pick NAME|N ITEM, back, heading DEG, quit"); break;
            }
            // Settles after every command, even an empty or unknown one, so the work the command
            // queued runs before the screen is read again.
            Settle();
            return !Closed;
        }

        /// <summary>Runs a command on the main thread; a command that names nothing says so.</summary>
        private void Run(Action command) => Loop.Invoke(() =>
        {
            // Only these exception types, the ones Find and the commands throw for bad input,
            // become "[phone]" messages. Other exceptions reach the loop's Crashed handler and
            // print as app errors. The command itself runs when Do settles.
            try { command(); }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is InvalidOperationException) { Print("[phone] " + ex.Message); }
        });

        /// <summary>
        /// A modal page that does not handle back is popped. With no modal page, an unhandled back
        /// on the main page closes the phone.
        /// </summary>
        private void Back()
        {
            var modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed()) App.MainPage.Navigation.PopModalAsync();
            }
            else if (!App.MainPage.SendBackButtonPressed())
                Close();
        }

        // ---- finding what the user means ----

        private object Find(string key)
        {
            // A number selects from the last Screen's list; any other number, negative ones
            // included, throws.
            if (int.TryParse(key, out var n))
            {
                if (n >= 0 && n < numbered.Count) return numbered[n];
                throw new ArgumentException("no item " + n);
            }
            var page = TopPage();
            var leaf = CurrentOf(page) ?? page;
            // The page itself, its title view (from the page or the current leaf), then the leaf's
            // visible elements. Names are tried first, then toolbar texts, then button texts and
            // the texts of labels under a tap recognizer, so a name wins over an equal text.
            var shownElements = new[] { page }.Concat(Walk(NavigationPage.GetTitleView(page) ?? NavigationPage.GetTitleView(leaf))).Concat(Walk(leaf)).ToList();
            foreach (var element in shownElements)
                if (NameOf(element) == key) return element;
            foreach (var item in ToolbarItems(leaf))
                if (item.Text == key) return item;
            foreach (var element in shownElements)
                if ((element as Button)?.Text == key || (element is Label label && label.Text == key && TappableHere(label))) return element;
            throw new ArgumentException("nothing named " + key);
        }

        private void Tap(string key)
        {
            // Only the oldest alert is answered: Accept gives true and Cancel gives false. An
            // alert with no Accept is dismissed by its Cancel, and the answer is false either way.
            // Dialogs come before page elements, so a covered button with the same text is not
            // reached.
            var alert = alerts.FirstOrDefault();
            if (alert != null)
            {
                if (key == alert.Accept || (alert.Accept == null && key == alert.Cancel)) { alerts.Remove(alert); alert.SetResult(alert.Accept != null); return; }
                if (key == alert.Cancel) { alerts.Remove(alert); alert.SetResult(false); return; }
            }
            var sheet = sheets.FirstOrDefault();
            // The oldest sheet answers with the text of the tapped choice itself.
            if (sheet != null && (key == sheet.Cancel || key == sheet.Destruction || sheet.Buttons.Contains(key)))
            {
                sheets.Remove(sheet);
                sheet.SetResult(key);
                return;
            }
            var prompt = prompts.FirstOrDefault();
            if (prompt != null && (key == prompt.Accept || key == prompt.Cancel))
            {
                prompts.Remove(prompt);
                // Accept gives the typed text, else the prompt's initial value, else ""; Cancel
                // gives null.
                prompt.SetResult(key == prompt.Accept ? promptText ?? prompt.InitialValue ?? "" : null);
                promptText = null;
                return;
            }

            // "outside" stands for a tap on the popup's background.
            if (key == "outside" && TopPage() is Rg.Plugins.Popup.Pages.PopupPage popup)
            {
                popup.SendBackgroundClick();
                return;
            }
            // A key such as "2/Delete", with a number before the slash, targets an element inside
            // list row 2; any other key goes through Find.
            var target = key.Contains('/') && int.TryParse(key.Split('/')[0], out _) ? InRow(key) : Find(key);
            switch (target)
            {
                // The command runs first, then Activate raises the item's Clicked.
                case ToolbarItem item: item.Command?.Execute(item.CommandParameter); ((IMenuItemController)item).Activate(); return;
                // Rows are the (list, row) pairs Screen numbered. A ListView is tapped by the
                // row's index in its ItemsSource, while a CollectionView only has the row
                // selected.
                case (ListView list, object row): list.NotifyRowTapped(IndexOf(list.ItemsSource, row), null); return;
                case (CollectionView collection, object row): collection.SelectedItem = row; return;
                case Button button: ((IButtonController)button).SendClicked(); return;
                case ImageButton imageButton: ((IButtonController)imageButton).SendClicked(); return;
                case RadioButton radio: radio.IsChecked = true; return;
                // Checkboxes and switches flip, but a radio button can only be turned on.
                case CheckBox box: box.IsChecked = !box.IsChecked; return;
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return;
            }
            // Any other view is tapped through the first tap recognizer on it or on its nearest
            // ancestor view, such as a label inside a tappable frame.
            var view = target as View;
            while (view != null)
            {
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null) { tap.SendTapped(view); return; }
                view = view.Parent as View;
            }
            throw new ArgumentException("can't tap " + key);
        }

        /// <summary>"N/TEXT": the button (or named or tappable view) TEXT in list row N.</summary>
        private object InRow(string key)
        {
            var parts = key.Split(new[] { '/' }, 2);
            View view;
            // For a ListView, the realized cell at the row's index is used. For a CollectionView,
            // a fresh view is built from the template or selector, bound to the row and parented
            // to the collection, so a tap acts on that copy.
            switch (Find(parts[0]))
            {
                case ValueTuple<ListView, object> row:
                    view = (((ITemplatedItemsView<Cell>)row.Item1).TemplatedItems[IndexOf(row.Item1.ItemsSource, row.Item2)] as ViewCell)?.View;
                    break;
                case ValueTuple<CollectionView, object> row:
                    var template = row.Item1.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(row.Item2, row.Item1) : row.Item1.ItemTemplate;
                    view = template?.CreateContent() as View;
                    if (view != null) { view.BindingContext = row.Item2; view.Parent = row.Item1; }
                    break;
                default: throw new ArgumentException(parts[0] + " is not a list row");
            }
            // Matches a button text, a name, a StyleId, the text of a tappable label, or an image
            // button whose file name starts with the key: "1/delete" finds "delete.png". A row
            // without a view walks nothing and throws.
            foreach (var element in Walk(view))
                if ((element as Button)?.Text == parts[1] || NameOf(element) == parts[1] || element.StyleId == parts[1]
                    || (element is Label label && label.Text == parts[1] && TappableHere(label))
                    || (element is ImageButton image && image.Source is FileImageSource file && file.File.StartsWith(parts[1])))
                    return element;
            throw new ArgumentException("nothing named " + parts[1] + " in row " + parts[0]);
        }

        private void Type(string key, string text)
        {
            // "prompt" means the pending prompt only while one exists; otherwise it is looked up
            // like any name.
            if (prompts.Count > 0 && key == "prompt") { promptText = text; return; }
            switch (Find(key))
            {
                // A search bar gets its text and then a press of its search button.
                case SearchBar search: search.Text = text; ((ISearchBarController)search).OnSearchButtonPressed(); return;
                case InputView input:
                    // Focusing before and unfocusing after the change lets focus handlers run
                    // around it, as when a user types. An Entry then also gets Completed.
                    Focus(input, true);
                    input.Text = text;
                    Focus(input, false);
                    (input as Entry)?.SendCompleted();
                    return;
                default: throw new ArgumentException("can't type into " + key);
            }
        }

        private static void Focus(VisualElement element, bool focused)
        {
            // IsFocused is read-only to the app, so it is set through its key, as a renderer would
            // set it.
            element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        private void Pick(string key, string item)
        {
            var target = Find(key);
            switch (target)
            {
                case Picker picker:
                    var labels = PickerItems(picker);
                    var index = labels.FindIndex(l => l == item);
                    // An exact label wins; otherwise the first label starting with the item,
                    // ignoring case. With no exact "feb", "pick 2 feb" selects "February".
                    if (index < 0) index = labels.FindIndex(l => l.StartsWith(item, StringComparison.OrdinalIgnoreCase));
                    if (index < 0) throw new ArgumentException(item + " is not in " + key);
                    picker.SelectedIndex = index;
                    return;
                // Accepts day/month/year with or without leading zeros, or year-month-day;
                // anything else throws FormatException.
                case DatePicker date: date.Date = DateTime.ParseExact(item, new[] { "dd/MM/yyyy", "d/M/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None); return;
                // Parsed with the invariant culture, as in "14:30".
                case TimePicker time: time.Time = TimeSpan.Parse(item, CultureInfo.InvariantCulture); return;
                // A tabbed or carousel page switches to the first child with that title; carousel
                // children are cast to ContentPage.
                case Page multi when PagesOf(multi) != null:
                    var child = PagesOf(multi).FirstOrDefault(c => c.Title == item) ?? throw new ArgumentException(item + " is not a page of " + key);
                    if (multi is TabbedPage tabbed) tabbed.CurrentPage = child; else ((CarouselPage)multi).CurrentPage = (ContentPage)child;
                    return;
                // The item is the position index; a non-number throws FormatException.
                case CarouselView carousel: carousel.Position = int.Parse(item); return;
                default: throw new ArgumentException("can't pick in " + key);
            }
        }

        // ---- showing the page ----

        /// <summary>The current page as text: title, then its parts in order, the ones a user can use numbered.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            // Numbering restarts on each call, so numbers from an earlier screen may now mean
            // something else.
            numbered = new List<object>();
            var page = TopPage();
            if (page == null) return "(no page)";
            var pages = PagesOf(page);
            sb.AppendLine($"== {page.Title ?? page.GetType().Name} ({page.GetType().Name}) ==");
            if (pages != null)
            {
                var current = CurrentOf(page);
                // The tabbed or carousel page gets a number of its own, so "pick N TITLE" can
                // switch pages. The current child is bracketed.
                sb.AppendLine($"  [{Number(page)}] pages: " + string.Join(" | ", pages.Select(c => c == current ? "[" + (c.Title ?? c.GetType().Name) + "]" : c.Title ?? c.GetType().Name)));
            }
            var leaf = CurrentOf(page) ?? page;
            foreach (var item in ToolbarItems(leaf))
                sb.AppendLine($"  [{Number(item)}] toolbar: {item.Text}");
            var title = NavigationPage.GetTitleView(page) ?? NavigationPage.GetTitleView(leaf);
            // Title-view elements come first, then the leaf's visible elements in tree order.
            foreach (var element in Walk(title).Concat(Walk(leaf)))
            {
                var line = Describe(element, sb);
                if (line != null) sb.AppendLine("  " + line);
            }
            // Pending dialogs are listed after the page, each kind oldest first.
            foreach (var a in alerts) sb.AppendLine($"!! alert: {a.Title}: {a.Message} [{a.Accept}] [{a.Cancel}]");
            foreach (var s in sheets) sb.AppendLine($"!! choose: {s.Title}: " + string.Join(" | ", new[] { s.Destruction }.Concat(s.Buttons).Concat(new[] { s.Cancel }).Where(b => b != null)));
            foreach (var p in prompts) sb.AppendLine($"!! prompt: {p.Title}: {p.Message} (type prompt TEXT) [{p.Accept}] [{p.Cancel}]");
            return sb.ToString();
        }

        private int Number(object item)
        {
            // The number printed is the item's index in numbered.
            numbered.Add(item);
            return numbered.Count - 1;
        }

        private string Describe(Element element, StringBuilder sb)
        {
            var name = NameOf(element);
            var tag = name == null ? "" : " " + name;
            switch (element)
            {
                case Label label:
                    // Formatted text is the concatenation of its spans, and blank labels are left
                    // out. A label is numbered only when it has its own tap recognizer, though
                    // Find also accepts labels under a tappable ancestor.
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (string.IsNullOrWhiteSpace(text)) return null;
                    return (Tappable(label) ? $"[{Number(label)}] " : "") + $"label{tag}: {text}";
                case Button button: return $"[{Number(button)}] button{tag}: {button.Text}";
                case ImageButton image: return $"[{Number(image)}] button{tag}: {image.Source}";
                case Entry entry: return $"[{Number(entry)}] entry{tag}: \"{entry.Text}\"" + (string.IsNullOrEmpty(entry.Placeholder) ? "" : $" ({entry.Placeholder})");
                case Editor editor: return $"[{Number(editor)}] editor{tag}: \"{editor.Text}\"";
                case SearchBar search: return $"[{Number(search)}] search{tag}: \"{search.Text}\"";
                // Shows the selected label or "-", the count, and the first 12 labels: with 15
                // items, 12 are listed and then ", ...".
                case Picker picker: return $"[{Number(picker)}] picker{tag}: {picker.Title} = {(picker.SelectedIndex >= 0 && picker.SelectedIndex < PickerItems(picker).Count ? PickerItems(picker)[picker.SelectedIndex] : "-")} of {PickerItems(picker).Count} ({string.Join(", ", PickerItems(picker).Take(12))}{(PickerItems(picker).Count > 12 ? ", ..." : "")})";
                case DatePicker date: return $"[{Number(date)}] date{tag}: {date.Date:dd/MM/yyyy}";
                case TimePicker time: return $"[{Number(time)}] time{tag}: {time.Time}";
                case CheckBox box: return $"[{Number(box)}] checkbox{tag}: {(box.IsChecked ? "[x]" : "[ ]")}";
                case RadioButton radio: return $"[{Number(radio)}] radio{tag}: {(radio.IsChecked ? "(o)" : "( )")} {radio.Content}";
                case Switch toggle: return $"[{Number(toggle)}] switch{tag}: {(toggle.IsToggled ? "on" : "off")}";
                case ListView list:
                    // A list writes its own lines and returns null. Each row is numbered as a
                    // (list, row) pair that Tap and InRow recognize. Walk does not go into lists,
                    // so rows appear only here.
                    sb.AppendLine($"  list{tag}:");
                    foreach (var row in Items(list.ItemsSource))
                        sb.AppendLine($"    [{Number((list, row))}] {RowText(list.ItemTemplate, row)}");
                    return null;
                case CollectionView collection:
                    sb.AppendLine($"  list{tag}:");
                    foreach (var row in Items(collection.ItemsSource))
                        sb.AppendLine($"    [{Number((collection, row))}] {RowText(collection.ItemTemplate, row)}");
                    return null;
                // Images and named layouts are listed only when they carry a tap recognizer
                // themselves.
                case Image image when Tappable(image): return $"[{Number(image)}] image{tag}: {image.Source}";
                case Layout layout when name != null && Tappable(layout): return $"[{Number(layout)}] tappable{tag}";
            }
            return null;
        }

        /// <summary>The pages of a tabbed or carousel page (null for other pages), and the one shown.</summary>
        private static IList<Page> PagesOf(Page page) =>
            page is TabbedPage tabbed ? tabbed.Children.Cast<Page>().ToList() : page is CarouselPage carousel ? carousel.Children.Cast<Page>().ToList() : null;

        /// <summary>
        /// Null for other pages; callers then use the page itself as the leaf.
        /// </summary>
        private static Page CurrentOf(Page page) =>
            page is TabbedPage tabbed ? tabbed.CurrentPage : page is CarouselPage carousel ? carousel.CurrentPage : null;

        /// <summary>
        /// True when the view or any ancestor view has a tap recognizer.
        /// </summary>
        private static bool TappableHere(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (Tappable(v)) return true;
            return false;
        }

        private static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>
        /// Builds a throwaway cell or view from the template and binds it to the row. A TextCell
        /// gives "text - detail"; a view gives its non-blank label texts joined by " | ". Anything
        /// else, no labels or an exception falls back to the row's ToString. A selector is asked
        /// with no container.
        /// </summary>
        private static string RowText(DataTemplate template, object row)
        {
            if (template != null)
            {
                try
                {
                    var content = template is DataTemplateSelector selector ? selector.SelectTemplate(row, null).CreateContent() : template.CreateContent();
                    var view = content is ViewCell cell ? cell.View : content as View;
                    if (content is TextCell textCell) { textCell.BindingContext = row; return textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " - " + textCell.Detail); }
                    if (view != null)
                    {
                        view.BindingContext = row;
                        var texts = Walk(view).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
                        if (texts.Count > 0) return string.Join(" | ", texts);
                    }
                }
                catch (Exception) { }
            }
            return row?.ToString();
        }

        /// <summary>
        /// Without an ItemsSource, the picker's Items are used. Otherwise the display binding's
        /// Path is read as one property name by reflection, and the item's ToString is used when
        /// there is no such property or it is null.
        /// </summary>
        private static List<string> PickerItems(Picker picker)
        {
            if (picker.ItemsSource == null) return picker.Items.ToList();
            var items = new List<string>();
            foreach (var item in picker.ItemsSource)
            {
                if (picker.ItemDisplayBinding is Binding binding && item != null)
                {
                    var property = item.GetType().GetProperty(binding.Path);
                    items.Add(property?.GetValue(item)?.ToString() ?? item.ToString());
                }
                else items.Add(item?.ToString());
            }
            return items;
        }

        /// <summary>
        /// A snapshot list; a null source yields no rows.
        /// </summary>
        private static IEnumerable<object> Items(IEnumerable source) => source == null ? Enumerable.Empty<object>() : source.Cast<object>().ToList();

        /// <summary>
        /// Matches by Equals; -1 when the row is no longer in the source.
        /// </summary>
        private static int IndexOf(IEnumerable source, object row) => Items(source).ToList().IndexOf(row);

        /// <summary>
        /// Collects the toolbar items of the page and of every enclosing page, such as the
        /// NavigationPage and TabbedPage around it, without duplicates.
        /// </summary>
        private static IEnumerable<ToolbarItem> ToolbarItems(Page page)
        {
            var items = new List<ToolbarItem>();
            for (Element e = page; e != null; e = e.Parent)
                if (e is Page p) items.AddRange(p.ToolbarItems);
            return items.Distinct();
        }

        /// <summary>The visible elements of a page or view, in order.</summary>
        private static IEnumerable<Element> Walk(Element root, bool all = false)
        {
            // A hidden element hides its whole subtree unless all is set. List views and
            // collection views are yielded but not entered.
            if (root == null) yield break;
            if (root is VisualElement ve && !ve.IsVisible && !all) yield break;
            yield return root;
            IEnumerable<Element> children;
            switch (root)
            {
                case ListView _: case CollectionView _: children = Enumerable.Empty<Element>(); break;
                case ScrollView scroll: children = new[] { scroll.Content }; break;
                case ContentPage page: children = new[] { page.Content }; break;
                case ContentView view: children = new[] { view.Content }; break;
                case Layout layout: children = layout.Children.OfType<Element>(); break;
                default: children = ((IElementController)root).LogicalChildren; break;
            }
            // With all, logical children are added before the content ones, so elements outside
            // the content are enabled too.
            if (all && root is IElementController controller) children = controller.LogicalChildren.Concat(children).Distinct();
            // Children are copied first, so the tree can change while the caller is iterating.
            foreach (var child in children.Where(c => c != null).ToList())
                foreach (var e in Walk(child, all))
                    yield return e;
        }

        /// <summary>An element's x:Name (or the name of the field that holds it).</summary>
        private static string NameOf(Element element)
        {
            // Searches each enclosing page or content view, nearest first. It reads the XAML name
            // scope's private dictionary, then the scope's fields that hold the element. Failing
            // both, it uses AutomationId, then StyleId.
            for (Element scope = element.Parent; scope != null; scope = scope.Parent)
            {
                if (scope is Page || scope is ContentView)
                {
                    if (NameScope.GetNameScope(scope) is NameScope names)
                    {
                        var dict = (IDictionary<string, object>)typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(names);
                        var hit = dict?.FirstOrDefault(kv => kv.Value == element).Key;
                        if (hit != null) return hit;
                    }
                    foreach (var field in scope.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                        if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(scope) == element) return field.Name;
                }
            }
            return element.AutomationId ?? element.StyleId;
        }
    }
}
