// Stand-in for the Android renderer: shows the app's current screen as numbered text lines and
// carries out a person's commands on it (tap, type, pick, back, answer). The tests use it too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZalleVia.Host
{
    public sealed class AppHost
    {
        public MainLoop Loop { get; }
        public Application App { get; private set; }
        public List<string> Messages { get; } = new List<string>();
        /// <summary>How long everything must be quiet before the screen is shown.</summary>
        public int QuietMilliseconds { get; set; } = 1300;

        readonly List<(string Text, Action<string> Act)> items = new List<(string, Action<string>)>();
        readonly ConditionalWeakTable<object, View> itemViews = new ConditionalWeakTable<object, View>();
        readonly ConditionalWeakTable<object, Tuple<Cell, DataTemplate>> itemCells = new ConditionalWeakTable<object, Tuple<Cell, DataTemplate>>();
        readonly List<Page> shown = new List<Page>();
        object dialog;
        ZalleVia.CustomControls.PaymentWebView paymentPage;
        Func<Application> create;
        string caption;
        // The first element of the popup on top, when one is open: a popup lets no touch through to what is under it.
        int firstTouchable;

        AppHost(MainLoop loop) { Loop = loop; }

        /// <summary>Starts the ZalleVia app with the screen facts the Android head would give it.</summary>
        public static AppHost StartApp() => Start(() =>
        {
            ZalleVia.App.DeviceDensity = Device.Info.ScalingFactor;
            ZalleVia.App.DeviceWidth = Device.Info.ScaledScreenSize.Width;
            ZalleVia.App.DeviceHeight = Device.Info.ScaledScreenSize.Height;
            // The package name a phone reports is the Android head's ApplicationId.
            Xamarin.Essentials.AppInfo.PackageName = "com.zallevia.droid";
            // With a receipt printer (ZALLEVIA_PRINTER) the phone is the printing terminal the app prints on, a SUNMI V1s-G.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ZALLEVIA_PRINTER")))
                (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model) = ("SUNMI", "V1s-G");
            // ZALLEVIA_TERMINAL=P2-EU makes it SUNMI's card terminal, the P2-EU (its printer is the one of ZALLEVIA_PRINTER).
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ZALLEVIA_TERMINAL")))
                (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model) = ("SUNMI", Environment.GetEnvironmentVariable("ZALLEVIA_TERMINAL"));
            return new ZalleVia.App();
        });

        /// <summary>
        /// Starts the app again as a fresh install: empty preferences and caches (a new folder), no
        /// popups, a new App. With freshInstall false the app is only closed and opened again: what
        /// it stored (preferences, caches) stays.
        /// </summary>
        public void Restart(bool freshInstall = true)
        {
            if (freshInstall) Environment.SetEnvironmentVariable("ESSENTIALS_PREFERENCES_DIR", System.IO.Directory.CreateTempSubdirectory("zallevia-").FullName);
            Loop.Invoke(() =>
            {
                // A new process has no language chosen by the app yet (it sets one after log-in).
                if (freshInstall) ZalleVia.Globalization.AppResources.Culture = null;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
                dialog = null;
                shown.Clear();
                HostServices.ApplyDeviceLanguage();
                App = create();
                Application.Current = App;
                App.SendStart();
                return 0;
            });
            Settle();
        }

        /// <summary>Sets up the platform and creates the app on the main thread.</summary>
        public static AppHost Start(Func<Application> create)
        {
            var host = new AppHost(new MainLoop()) { create = create };
            host.Loop.OnError = e => host.Messages.Add("[error] " + e.GetBaseException().Message);
            host.Loop.Invoke(() =>
            {
                Device.PlatformServices = new HostPlatformServices(host.Loop);
                Device.Info = new HostDeviceInfo();
                // The idiom is always Phone here, whatever size HostDeviceInfo reports. On
                // Android, Xamarin.Forms picks Tablet for a wide enough screen, so code that
                // branches on Device.Idiom only ever takes its phone branch.
                Device.SetIdiom(TargetIdiom.Phone);
                HostServices.Register();
                HostServices.ApplyDeviceLanguage();
                Acr.UserDialogs.UserDialogs.Shown += text => host.Messages.Add("[message] " + text);
                // The phone's browser or store: what the app opens is shown.
                Xamarin.Essentials.Launcher.Handler = uri => { host.Messages.Add("[open] " + uri); return true; };
                // The phone's share sheet: what the app shares is shown.
                Xamarin.Essentials.Share.Handler = r => host.Messages.Add("[share] " + string.Join(" | ",
                    new[] { r.Subject, r.Text, r.Uri }.Where(t => !string.IsNullOrEmpty(t)).Select(t => t.Replace(Environment.NewLine, " "))));
                MessagingCenter.Subscribe<Page, AlertArguments>(host, Page.AlertSignalName, (p, a) => host.dialog = a);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(host, Page.ActionSheetSignalName, (p, a) => host.dialog = a);
                MessagingCenter.Subscribe<Page, PromptArguments>(host, Page.PromptSignalName, (p, a) => host.dialog = a);
                host.App = create();
                Application.Current = host.App;
                host.App.SendStart();
                return 0;
            });
            host.Settle();
            return host;
        }

        /// <summary>
        /// Waits until the main loop, the thread pool and the network have been quiet for longer than
        /// the app's own short delays (it waits 1.1 s before an error popup).
        /// </summary>
        public void Settle(int maxMilliseconds = 20000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var quietSince = -1L;
            while (watch.ElapsedMilliseconds < maxMilliseconds)
            {
                if (Loop.IsIdle && HostHttpHandler.Idle && ThreadPool.PendingWorkItemCount == 0)
                {
                    if (quietSince < 0) quietSince = watch.ElapsedMilliseconds;
                    else if (watch.ElapsedMilliseconds - quietSince > QuietMilliseconds)
                    {
                        if (!Loop.Invoke(UpdateShownPages)) return;
                        quietSince = -1;
                    }
                }
                else quietSince = -1;
                Thread.Sleep(20);
            }
        }

        /// <summary>The pages from the root to the one on top; those newly shown get their Appearing.</summary>
        bool UpdateShownPages()
        {
            var now = new List<Page>();
            var main = App.MainPage;
            if (main != null)
            {
                Chain(main, now);
                var modal = main.Navigation.ModalStack.LastOrDefault();
                if (modal != null) Chain(modal, now);
            }
            foreach (var popup in Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack)
                now.Add(popup);
            var changed = false;
            foreach (var gone in shown.Except(now).Reverse().ToList())
            {
                gone.SendDisappearing();
                changed = true;
            }
            foreach (var page in now.Except(shown).ToList())
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                if (page is ContentPage { Content: ZalleVia.CustomControls.PaymentWebView web }) OpenPaymentPage(web);
                changed = true;
            }
            shown.Clear();
            shown.AddRange(now);
            return changed;
        }

        /// <summary>
        /// The payment provider's page in a PaymentWebView, played as its script would run: once shown it asks the app
        /// to read a card ("startread"); the card read is posted to the page's address, and the provider's answer
        /// ("PaymentSuccess" or "PaymentFail") goes to JavascriptBridgeInvoked. After a refusal it asks for a card again.
        /// </summary>
        void OpenPaymentPage(ZalleVia.CustomControls.PaymentWebView web)
        {
            paymentPage = web;
            ZalleVia.Utility.Event.Subscribe<ZalleVia.Modules.Debit.CompensationDto.CreditCardDto>(ZalleVia.Utility.EventType.PaymentViewCreditCardRead, card =>
            {
                if (web != paymentPage) return;
                var url = (web.Source as UrlWebViewSource)?.Url;
                System.Threading.Tasks.Task.Run(async () =>
                {
                    using var client = new System.Net.Http.HttpClient(HostHttpHandler.Create());
                    var response = await client.PostAsync(url, System.Net.Http.Json.JsonContent.Create(new { cardNumber = card.CardNumber, cardDate = card.ExpireDate, cardFullName = card.CardHolderName }));
                    var answer = response.IsSuccessStatusCode ? System.Text.Json.Nodes.JsonNode.Parse(await response.Content.ReadAsStringAsync()) : null;
                    Loop.Enqueue(() =>
                    {
                        Messages.Add("[page] " + ((string)answer?["Message"] ?? $"{url}: {(int)response.StatusCode}"));
                        web.JavascriptBridgeInvoked((string)answer?["Result"] ?? "PaymentFail");
                        if ((string)answer?["Result"] != "PaymentSuccess") web.JavascriptBridgeInvoked("startread");
                    });
                });
            });
            web.JavascriptBridgeInvoked("startread");
        }

        static void Chain(Page page, List<Page> into)
        {
            while (page != null)
            {
                into.Add(page);
                switch (page)
                {
                    case NavigationPage nav: page = nav.CurrentPage; break;
                    case TabbedPage tabs: page = tabs.CurrentPage; break;
                    case CarouselPage carousel: page = carousel.CurrentPage; break;
                    case FlyoutPage flyout: page = flyout.IsPresented ? flyout.Flyout : flyout.Detail; break;
                    default: page = null; break;
                }
            }
        }

        /// <summary>The current screen as text, one numbered line an element.</summary>
        public string Show()
        {
            Settle();
            return Loop.Invoke(Render);
        }

        /// <summary>Carries out one command and shows the screen after it.</summary>
        public string Do(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 3);
            var verb = parts[0].ToLowerInvariant();
            string arg1 = parts.Length > 1 ? parts[1] : null, rest = parts.Length > 2 ? parts[2] : null;
            Loop.Invoke(() =>
            {
                switch (verb)
                {
                    case "show": break;
                    case "back": Back(); break;
                    case "navback": BackArrow(CurrentPages())?.PopAsync(); break;
                    case "answer": Answer(command.Trim().Substring(6).Trim()); break;
                    case "tap": case "type": case "pick":
                        var n = int.Parse(arg1) - 1;
                        if (n < 0 || n >= items.Count) throw new ArgumentException("no element " + arg1);
                        if (n < firstTouchable) throw new InvalidOperationException($"#{arg1} is under the open popup and takes no touches");
                        items[n].Act(verb == "tap" ? null : rest ?? "");
                        break;
                    default:
                        if (!HostServices.Feed(verb, command.Trim().Substring(verb.Length).Trim()))
                            Messages.Add("[?] commands: show, tap N, type N text, pick N item, back, navback, answer text, " + HostServices.FeedHelp);
                        break;
                }
                return 0;
            });
            return Show();
        }

        void Back()
        {
            if (Rg.Plugins.Popup.Popup.SendBackPressed()) return;
            var main = App.MainPage;
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed()) main.Navigation.PopModalAsync();
                return;
            }
            if (!main.SendBackButtonPressed()) Messages.Add("[back] the app would close");
        }

        void Answer(string answer)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    // An answer that is neither "1" nor the accept text (compared without case)
                    // resolves the alert as false. A phone offers only the alert's buttons, but
                    // here a refusal can be given even when the alert has no cancel button.
                    var yes = answer == "1" || string.Equals(answer, alert.Accept, StringComparison.OrdinalIgnoreCase);
                    dialog = null;
                    alert.SetResult(yes);
                    break;
                case ActionSheetArguments sheet:
                    var buttons = (sheet.Buttons ?? Enumerable.Empty<string>()).ToList();
                    // An answer that is not a button number in range is passed on as the chosen
                    // text, so the sheet can return a string that is none of its buttons, which a
                    // phone's action sheet cannot. For example, with buttons [Edit, Delete], "2"
                    // gives "Delete", while "3" and "Copy" are returned as they are.
                    var chosen = int.TryParse(answer, out var i) && i >= 1 && i <= buttons.Count ? buttons[i - 1] : answer;
                    dialog = null;
                    sheet.SetResult(chosen);
                    break;
                case PromptArguments prompt:
                    dialog = null;
                    prompt.SetResult(answer);
                    break;
                default:
                    Messages.Add("[answer] no alert is open");
                    break;
            }
        }

        string Render()
        {
            items.Clear();
            firstTouchable = 0;
            var sb = new StringBuilder();
            foreach (var m in Messages) sb.AppendLine(m);
            Messages.Clear();
            if (App.MainPage == null) return sb.AppendLine("(no page)").ToString();
            var pages = CurrentPages();
            var leaf = pages.Last();
            sb.AppendLine($"== {Title(pages)} [{leaf.GetType().Name}]");
            if (BackArrow(pages) != null) Line(sb, 0, "<- the navigation bar's back arrow (navback)");
            foreach (var tabs in pages.OfType<TabbedPage>())
                foreach (var child in tabs.Children)
                    Add(sb, 0, $"Tab \"{child.Title}\"{(child == tabs.CurrentPage ? " (current)" : "")}", _ => tabs.CurrentPage = child);
            foreach (var p in pages)
                foreach (var tool in p.ToolbarItems)
                    Add(sb, 0, $"Toolbar \"{tool.Text}\"", _ => ((IMenuItemController)tool).Activate());
            Walk(leaf, sb, 0);
            foreach (var popup in Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack)
            {
                sb.AppendLine($"-- popup [{popup.GetType().Name}]");
                firstTouchable = items.Count;
                Walk(popup, sb, 0);
            }
            foreach (var progress in Acr.UserDialogs.UserDialogs.Showing)
                sb.AppendLine("-- loading " + progress.Title);
            switch (dialog)
            {
                case AlertArguments a:
                    sb.AppendLine($"-- alert: {a.Title} | {a.Message} | buttons: {a.Accept}{(a.Cancel != null ? " / " + a.Cancel : "")} (answer with a button)");
                    break;
                case ActionSheetArguments s:
                    sb.AppendLine($"-- choose: {s.Title} | " + string.Join(" / ", (s.Buttons ?? new string[0]).Select((b, i) => $"{i + 1}:{b}")) + (s.Cancel != null ? " | cancel: " + s.Cancel : ""));
                    break;
                case PromptArguments pr:
                    sb.AppendLine($"-- prompt: {pr.Title} | {pr.Message} (answer with text)");
                    break;
            }
            return sb.ToString();
        }

        /// <summary>The pages from the root (or the open modal page) to the one shown.</summary>
        List<Page> CurrentPages()
        {
            var pages = new List<Page>();
            var modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
            Chain(modal ?? App.MainPage, pages);
            return pages;
        }

        /// <summary>
        /// The navigation page whose bar shows a back arrow, as Android's renderer draws it: more than one page
        /// in it and the page on top has a bar and a back button. The arrow pops the page without asking it
        /// (OnBackButtonPressed, where a page may refuse, is the hardware back's).
        /// </summary>
        static NavigationPage BackArrow(List<Page> pages)
        {
            var nav = pages.OfType<NavigationPage>().LastOrDefault();
            return nav != null && nav.Navigation.NavigationStack.Count > 1 && NavigationPage.GetHasNavigationBar(nav.CurrentPage)
                && NavigationPage.GetHasBackButton(nav.CurrentPage) ? nav : null;
        }

        static string Title(List<Page> pages) =>
            pages.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrWhiteSpace(t)) ?? "";

        /// <summary>Lists an element to act on; an owner that is disabled, or inside a disabled parent, is marked and takes no touches, as on a phone.</summary>
        void Add(StringBuilder sb, int depth, string text, Action<string> act, Element owner = null)
        {
            var name = text;
            if (owner != null && !Enabled(owner)) text += " (disabled)";
            items.Add((text, v => { if (owner == null || Enabled(owner)) act(v); else Messages.Add($"[disabled] {name} takes no touches"); }));
            sb.Append(new string(' ', depth * 2)).Append('#').Append(items.Count).Append(' ').AppendLine(text);
        }

        static bool Enabled(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement v && !v.IsEnabled || e is Cell c && !c.IsEnabled) return false;
            return true;
        }

        static void Line(StringBuilder sb, int depth, string text) =>
            sb.Append(new string(' ', depth * 2)).Append("   ").AppendLine(text);

        void Walk(Element element, StringBuilder sb, int depth)
        {
            // An element at opacity 0.01 or less is dropped with its whole subtree, though on a
            // phone such a view still lies on the screen and still takes touches. InputTransparent
            // is not checked, so a view that Xamarin.Forms lets touches pass through is still
            // listed here and can still be tapped.
            if (element is VisualElement ve && (!ve.IsVisible || ve.Opacity <= 0.01)) return;
            var view = element as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            var presses = view?.GestureRecognizers.OfType<ZalleVia.Core.Gestures.PressedGestureRecognizer>().ToList() ?? new List<ZalleVia.Core.Gestures.PressedGestureRecognizer>();
            Action<string> tap = taps.Count + presses.Count == 0 || !(view?.IsEnabled ?? false) ? (Action<string>)null : _ =>
            {
                // A renderer gives a view the height it requests (the menu headers read their height to open).
                if (view.HeightRequest > 0 && view.Height != view.HeightRequest) view.Layout(new Rectangle(view.X, view.Y, Math.Max(view.Width, 0), view.HeightRequest));
                taps.ForEach(t => t.SendTapped(view));
                foreach (var press in presses)
                {
                    press.SendPressChanged(view, ZalleVia.Core.Gestures.PressChangedStatus.Down);
                    press.SendPressChanged(view, ZalleVia.Core.Gestures.PressChangedStatus.Up);
                }
            };
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.Spans.Count > 0 ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (string.IsNullOrWhiteSpace(text) || (tap == null && text == caption)) return;
                    if (tap != null) Add(sb, depth, $"Label \"{text}\" (tappable)", tap, label);
                    else Line(sb, depth, $"\"{text}\"");
                    // A span can be a link of its own, as Android's renderer lets a person tap it.
                    foreach (var span in label.FormattedText?.Spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) ?? Enumerable.Empty<Span>())
                        Add(sb, depth + 1, $"Link \"{span.Text}\"", _ => span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(t => t.SendTapped(label)), label);
                    return;
                case Entry entry:
                    Add(sb, depth, $"Entry \"{entry.Placeholder}\" = \"{(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)}\"", v => Type(entry, v), entry);
                    return;
                case Editor editor:
                    Add(sb, depth, $"Editor \"{editor.Placeholder}\" = \"{editor.Text}\"", v => Type(editor, v), editor);
                    return;
                case Syncfusion.SfNumericTextBox.XForms.SfNumericTextBox number:
                    Add(sb, depth, $"Number \"{number.Watermark}\" = {number.Value}", v => number.Value = decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture), number);
                    return;
                case SearchBar search:
                    // Typing into a search bar also presses its search key, which on a phone is a
                    // separate act. So SearchButtonPressed runs once for every type command on it.
                    Add(sb, depth, $"Search \"{search.Placeholder}\" = \"{search.Text}\"", v => { Type(search, v); search.OnSearchButtonPressed(); }, search);
                    return;
                case Button button:
                    Add(sb, depth, $"Button \"{button.Text}\"", _ => button.SendClicked(), button);
                    return;
                case ImageButton imageButton:
                    Add(sb, depth, $"ImageButton {Source(imageButton.Source)}", _ => imageButton.SendClicked(), imageButton);
                    return;
                case Switch sw:
                    Add(sb, depth, $"Switch = {(sw.IsToggled ? "on" : "off")}", _ => sw.IsToggled = !sw.IsToggled, sw);
                    return;
                case CheckBox box:
                    Add(sb, depth, $"CheckBox = {(box.IsChecked ? "on" : "off")}", _ => box.IsChecked = !box.IsChecked, box);
                    return;
                case RadioButton radio:
                    Add(sb, depth, $"Radio \"{radio.Content}\" = {(radio.IsChecked ? "on" : "off")}", _ => radio.IsChecked = true, radio);
                    return;
                case Picker picker:
                    var options = picker.Items.ToList();
                    Add(sb, depth, $"Picker \"{picker.Title}\" = \"{(picker.SelectedIndex >= 0 && picker.SelectedIndex < options.Count ? options[picker.SelectedIndex] : picker.SelectedItem ?? "")}\" of [{string.Join(" | ", options)}]",
                        v => picker.SelectedIndex = Choose(options, v), picker);
                    return;
                case DatePicker date:
                    // A tap sets today's date at once, where a phone would open a date dialog. A
                    // type or pick command with no text passes an empty string, which
                    // DateTime.Parse rejects.
                    Add(sb, depth, $"Date = {date.Date:yyyy-MM-dd}", v => date.Date = DateTime.Parse(v ?? DateTime.Today.ToString("yyyy-MM-dd")), date);
                    return;
                case TimePicker time:
                    Add(sb, depth, $"Time = {time.Time:hh\\:mm}", v => time.Time = TimeSpan.Parse(v ?? "00:00"), time);
                    return;
                case Image image:
                    if (tap != null) Add(sb, depth, $"Image {Source(image.Source)} (tappable)", tap, image);
                    return;
                case ListView list:
                    WalkList(list, sb, depth);
                    return;
                case ItemsView itemsView:
                    WalkItems(itemsView, sb, depth);
                    return;
                case Syncfusion.SfPdfViewer.XForms.SfPdfViewer pdf:
                    // The viewer draws nothing here: each page's text is listed instead. PdfText
                    // reads a stream once and caches the result under that stream, so a stream
                    // whose bytes change after the first render keeps showing its first text.
                    foreach (var pdfLine in PdfText(pdf.InputFileStream)) Line(sb, depth, pdfLine);
                    return;
                case Syncfusion.SfChart.XForms.SfChart chart:
                    // The chart stand-in draws nothing: each series' items are listed, as its slices or points.
                    foreach (var series in chart.Series)
                        foreach (var point in series.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                            Line(sb, depth, $"{series.GetType().Name} \"{point.GetType().GetProperty(series.XBindingPath)?.GetValue(point)}\" = {point.GetType().GetProperty(series.YBindingPath)?.GetValue(point)}");
                    return;
                case WebView web:
                    Line(sb, depth, "WebView " + (web.Source is UrlWebViewSource u ? u.Url : web.Source is HtmlWebViewSource h ? $"\"{h.Html}\"" : web.Source?.GetType().Name));
                    return;
            }
            if (tap != null)
            {
                var outer = caption;
                caption = Texts(element).FirstOrDefault();
                Add(sb, depth, caption != null ? $"Tappable \"{caption}\"" : $"Tappable {element.GetType().Name}", tap, element);
                foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                    Walk(child, sb, depth + 1);
                caption = outer;
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, sb, depth);
        }

        readonly ConditionalWeakTable<System.IO.Stream, string[]> pdfTexts = new ConditionalWeakTable<System.IO.Stream, string[]>();

        /// <summary>A loaded PDF as the viewer shows it: each page's lines of text (read with PdfPig).</summary>
        IEnumerable<string> PdfText(System.IO.Stream stream)
        {
            if (stream == null) return Enumerable.Empty<string>();
            return pdfTexts.GetValue(stream, s =>
            {
                var bytes = new System.IO.MemoryStream();
                if (s.CanSeek) s.Position = 0;
                s.CopyTo(bytes);
                try
                {
                    using (var document = UglyToad.PdfPig.PdfDocument.Open(bytes.ToArray()))
                        return document.GetPages().SelectMany(page => new[] { $"PDF page {page.Number} of {document.NumberOfPages}" }.Concat(PdfLines(page))).ToArray();
                }
                catch (Exception e)
                {
                    return new[] { "PDF could not be read: " + e.Message };
                }
            });
        }

        /// <summary>A page's lines from the top; a word far from the one before it stands at about its column on the page.</summary>
        static IEnumerable<string> PdfLines(UglyToad.PdfPig.Content.Page page)
        {
            var words = page.GetWords().ToList();
            var left = words.Select(w => w.BoundingBox.Left).DefaultIfEmpty().Min();
            foreach (var row in words.GroupBy(w => Math.Round(w.BoundingBox.Bottom)).OrderByDescending(g => g.Key))
            {
                var line = new StringBuilder();
                var right = double.MinValue;
                foreach (var word in row.OrderBy(w => w.BoundingBox.Left))
                {
                    var column = (int)Math.Round((word.BoundingBox.Left - left) / 5.5);
                    line.Append(' ', word.BoundingBox.Left - right < 6 ? 1 : Math.Max(line.Length == 0 ? 0 : 1, column - line.Length)).Append(word.Text);
                    right = word.BoundingBox.Right;
                }
                yield return line.ToString();
            }
        }

        /// <summary>The visible texts inside an element, to name a tappable area.</summary>
        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement ve && (!ve.IsVisible || ve.Opacity <= 0.01)) yield break;
            if (element is Label label && !string.IsNullOrWhiteSpace(label.Text)) yield return label.Text;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var text in Texts(child))
                    yield return text;
        }

        static string Source(ImageSource source) =>
            source is FileImageSource f ? f.File : source is UriImageSource u ? u.Uri?.ToString() : source?.GetType().Name ?? "";

        static int Choose(List<string> options, string value)
        {
            if (int.TryParse(value, out var i) && i >= 1 && i <= options.Count && !options.Contains(value)) return i - 1;
            var index = options.FindIndex(o => string.Equals(o, value, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("no such item: " + value);
            return index;
        }

        static void Type(InputView input, string value)
        {
            input.SetValue(VisualElement.IsFocusedPropertyKey, true);
            // The whole value is set in one step, so TextChanged fires once for each command,
            // where typing on a phone changes the text key by key. An Entry's Completed, which
            // Xamarin.Forms raises only when the return key is pressed, is raised here after every
            // type command.
            input.Text = value;
            input.SetValue(VisualElement.IsFocusedPropertyKey, false);
            (input as Entry)?.SendCompleted();
        }

        void WalkList(ListView list, StringBuilder sb, int depth)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.Header is Element header) Walk(header, sb, depth);
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    if (group.HeaderContent != null) WalkCell(group.HeaderContent, sb, depth, null);
                    for (var i = 0; i < group.Count; i++)
                    {
                        int gi = g, ii = i;
                        var cell = CellOf(list, group.ListProxy[i], () => group[ii]);
                        WalkCell(cell, sb, depth + 1, () => list.NotifyRowTapped(gi, ii, cell));
                    }
                }
            }
            else
            {
                for (var i = 0; i < templated.Count; i++)
                {
                    int ii = i;
                    var cell = CellOf(list, templated.ListProxy[i], () => templated[ii]);
                    WalkCell(cell, sb, depth, () => list.NotifyRowTapped(ii, cell));
                }
            }
            if (list.Footer is Element footer) Walk(footer, sb, depth);
        }

        /// <summary>
        /// A row's cell, kept while its item stays in the list with the same template, as Android keeps a row's
        /// view on screen: the list makes a new cell at each access, which would lose what the cell itself did
        /// (a validation message fading in).
        /// </summary>
        Cell CellOf(ListView list, object item, Func<Cell> create)
        {
            var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
            if (item != null && itemCells.TryGetValue(item, out var kept) && kept.Item1.Parent == list && kept.Item2 == template) return kept.Item1;
            var cell = create();
            if (item != null && !item.GetType().IsValueType) itemCells.AddOrUpdate(item, Tuple.Create(cell, template));
            return cell;
        }

        void WalkCell(Cell cell, StringBuilder sb, int depth, Action tapped)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    if (tapped != null) Add(sb, depth, "Row", _ => tapped(), cell);
                    Walk(viewCell.View, sb, depth + 1);
                    break;
                case TextCell textCell:
                    Add(sb, depth, $"Row \"{textCell.Text}\" {textCell.Detail}", _ => tapped?.Invoke(), cell);
                    break;
                default:
                    Add(sb, depth, "Row " + cell.GetType().Name, _ => tapped?.Invoke(), cell);
                    break;
            }
        }

        void WalkItems(ItemsView itemsView, StringBuilder sb, int depth)
        {
            if (itemsView is StructuredItemsView structured && structured.Header is Element header) Walk(header, sb, depth);
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // A carousel shows only the item at its position.
            if (itemsView is Xamarin.Forms.CarouselView carousel) source = source.Skip(carousel.Position).Take(1).ToList();
            if (source.Count == 0 && itemsView.EmptyView is string empty) Line(sb, depth, $"\"{empty}\"");
            else if (source.Count == 0 && itemsView.EmptyView is Element emptyView) Walk(emptyView, sb, depth);
            var grouped = itemsView is GroupableItemsView g && g.IsGrouped;
            foreach (var item in source)
            {
                if (grouped)
                {
                    var groupable = (GroupableItemsView)itemsView;
                    var headerView = ItemView(itemsView, item, groupable.GroupHeaderTemplate);
                    if (headerView != null) Walk(headerView, sb, depth);
                    foreach (var inner in ((IEnumerable)item).Cast<object>())
                        WalkItem(itemsView, inner, sb, depth + 1);
                }
                else WalkItem(itemsView, item, sb, depth);
            }
        }

        void WalkItem(ItemsView itemsView, object item, StringBuilder sb, int depth)
        {
            var view = ItemView(itemsView, item, itemsView.ItemTemplate);
            if (itemsView is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
            {
                Add(sb, depth, "Item" + (view == null ? " " + item : ""), _ =>
                {
                    if (selectable.SelectionMode == SelectionMode.Single) selectable.SelectedItem = item;
                    else if (selectable.SelectedItems.Contains(item)) selectable.SelectedItems.Remove(item);
                    else selectable.SelectedItems.Add(item);
                }, itemsView);
                depth++;
            }
            if (view != null) Walk(view, sb, depth);
            else Line(sb, depth, item?.ToString());
        }

        View ItemView(ItemsView itemsView, object item, DataTemplate template)
        {
            if (template == null || item == null) return null;
            if (itemViews.TryGetValue(item, out var cached) && cached.Parent == itemsView) return cached;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, itemsView);
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            if (view == null) return null;
            view.BindingContext = item;
            view.Parent = itemsView;
            itemViews.AddOrUpdate(item, view);
            return view;
        }
    }
}
